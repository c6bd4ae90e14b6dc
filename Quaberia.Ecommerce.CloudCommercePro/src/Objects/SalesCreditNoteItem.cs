/*
 * Represents one line of a sales credit note and converts it both ways with the service's
 * PaymentItem, whose XML type name it shares. Both conversions copy the same ten scalar fields and
 * then map custom fields through SerializeHelper. Product is created empty by the constructor and
 * is not filled by either conversion. ShouldSerializeProduct writes it only once its ID is above
 * zero.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Interfaces = Quaberia.Ecommerce.CloudCommercePro.Interfaces;
using SL = Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService;
using Quaberia.Ecommerce.CloudCommercePro.Helpers;

namespace Quaberia.Ecommerce.CloudCommercePro.Objects
{
    [XmlType("PaymentItem")]
    public class SalesCreditNoteItem : Interfaces.IHasCustomFieldCollection
    {
        #region Constructor
        /// <summary>
        /// Starting with an empty custom-field list and Product keeps both non-null for callers,
        /// while the ShouldSerialize methods leave them out of output until they hold data.
        /// </summary>
        public SalesCreditNoteItem()
        {
            this.CustomFields = new List<CustomField>();
            this.Product = new Product();
        }
        #endregion

        #region Properties

        public int ID { get; set; }
        public int PaymentID { get; set; }
        public int ProductID { get; set; }
        public int VatRateID { get; set; }
        public int CustomerOrderID { get; set; }
        public int SageInvoiceItemID { get; set; }
        public string Description { get; set; }
        public int Quantity { get; set; }
        public decimal Amount { get; set; }
        public decimal VATAmount { get; set; }
        public List<CustomField> CustomFields { get; set; }
        public Product Product { get; set; }

        #endregion

        #region Serialization Helpers
        public bool ShouldSerializeCustomFields()
        {
            return ((this.CustomFields != null) && (this.CustomFields.Count > 0));
        }

        /// <summary>
        /// Example: the default Product from the constructor has ID 0 and is skipped; a product
        /// with ID 7 is written.
        /// </summary>
        public bool ShouldSerializeProduct()
        {
            return (this.Product != null && this.Product.ID > 0);
        }
        #endregion

        #region Conversion Operators

        /// <summary>
        /// Custom fields are mapped after the scalar copy, from the service item into the new
        /// SalesCreditNoteItem.
        /// </summary>
        public static implicit operator SalesCreditNoteItem(SL.PaymentItem apiItem)
        {
            var item = new SalesCreditNoteItem();

            item.ID = apiItem.ID;
            item.PaymentID = apiItem.PaymentID;
            item.ProductID = apiItem.ProductID;
            item.VatRateID = apiItem.VatRateID;
            item.CustomerOrderID = apiItem.CustomerOrderID;
            item.SageInvoiceItemID = apiItem.SageInvoiceItemID;
            item.Description = apiItem.Description;
            item.Quantity = apiItem.Quantity;
            item.Amount = apiItem.Amount;
            item.VATAmount = apiItem.VATAmount;

            SerializeHelper<SalesCreditNoteItem>.MapCustomFieldsFromCloudCommercePro(apiItem, item);

            return item;
        }

        /// <summary>
        /// Quantity, Amount and VATAmount are copied unchanged; no total is worked out from them on
        /// the way back to the service.
        /// </summary>
        public static implicit operator SL.PaymentItem(SalesCreditNoteItem item)
        {
            var apiItem = new SL.PaymentItem();

            apiItem.ID = item.ID;
            apiItem.PaymentID = item.PaymentID;
            apiItem.ProductID = item.ProductID;
            apiItem.VatRateID = item.VatRateID;
            apiItem.CustomerOrderID = item.CustomerOrderID;
            apiItem.SageInvoiceItemID = item.SageInvoiceItemID;
            apiItem.Description = item.Description;
            apiItem.Quantity = item.Quantity;
            apiItem.Amount = item.Amount;
            apiItem.VATAmount = item.VATAmount;

            SerializeHelper<SalesCreditNoteItem>.MapCustomFieldsToCloudCommercePro(item, apiItem);

            return apiItem;
        }

        #endregion
    }
}
