/*
 * Holds one sales invoice line as a local object that mirrors the service's SageInvoiceItem,
 * including paired native and GBP amounts for unit cost, item values and discounts, and row totals
 * before and after discounts. Two implicit operators copy every shared value field in each
 * direction and then pass both objects to SerializeHelper for custom fields, so callers convert
 * with a plain assignment. The ShouldSerialize methods let XmlSerializer leave out an empty
 * custom-field list and a Product whose ID is not positive. Neither operator touches Product, so
 * after conversion it is whatever the constructor created.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService;
using Quaberia.Ecommerce.CloudCommercePro.Helpers;
using Quaberia.Ecommerce.CloudCommercePro.Interfaces;
using Quaberia.Ecommerce.CloudCommercePro.Objects;

namespace Quaberia.Ecommerce.CloudCommercePro.Objects
{
    /// <summary>
    /// XmlType makes XmlSerializer write this class under the type name SageInvoiceItem, which is
    /// the name of the service class it converts to and from, rather than its own class name.
    /// </summary>
    [XmlType("SageInvoiceItem")]
    public class SalesInvoiceItem : IHasCustomFieldCollection
    {
        /// <summary>
        /// Both collections are created up front, so a new line item never has a null CustomFields
        /// or Product. The inbound operator relies on this because the custom-field helper runs
        /// against an object built here.
        /// </summary>
        public SalesInvoiceItem()
        {
            CustomFields = new List<CustomField>();
            Product = new Product();
        }

        #region Protected Members

        /// <summary>
        /// Unit Cost of Item
        /// </summary>
        public decimal UnitCost { get; set; }

        /// <summary>
        /// Unit Cost of Item in GBP
        /// </summary>
        public decimal UnitCostGBP { get; set; }

        /// <summary>
        /// Line item discount and/or order discount net value
        /// </summary>
        public decimal ItemDiscountNet { get; set; }

        /// <summary>
        /// Line item discount and/or order discount net value in GBP
        /// </summary>
        public decimal ItemDiscountNetGBP { get; set; }

        /// <summary>
        /// Line item discount and/or order discount VAT value
        /// </summary>
        public decimal ItemDiscountVat { get; set; }

        /// <summary>
        /// Line item discount and/or order discount VAT value in GBP
        /// </summary>
        public decimal ItemDiscountVatGBP { get; set; }

        /// <summary>
        /// Line item discount and/or order discount gross value
        /// </summary>
        public decimal ItemDiscountGross { get; set; }

        /// <summary>
        /// Line item discount and/or order discount gross value in GBP
        /// </summary>
        public decimal ItemDiscountGrossGBP { get; set; }

        /// <summary>
        /// Line item net value
        /// </summary>
        public decimal ItemNet { get; set; }

        /// <summary>
        /// Line item net value in GBP
        /// </summary>
        public decimal ItemNetGBP { get; set; }

        /// <summary>
        /// Line item VAT value
        /// </summary>
        public decimal ItemVat { get; set; }

        /// <summary>
        /// Line item VAT value in GBP
        /// </summary>
        public decimal ItemVatGBP { get; set; }

        /// <summary>
        /// Line item gross value
        /// </summary>
        public decimal ItemGross { get; set; }

        /// <summary>
        /// Line item gross value in GBP
        /// </summary>
        public decimal ItemGrossGBP { get; set; }

        /// <summary>
        /// Row discount net value
        /// </summary>
        public decimal DiscountNet { get; set; }

        /// <summary>
        /// Row discount net value in GBP
        /// </summary>
        public decimal DiscountNetGBP { get; set; }

        /// <summary>
        /// Row discount VAT value
        /// </summary>
        public decimal DiscountVAT { get; set; }

        /// <summary>
        /// Row discount VAT value in GBP
        /// </summary>
        public decimal DiscountVATGBP { get; set; }

        /// <summary>
        /// Discount value not including VAT
        /// </summary>
        public decimal Discount { get; set; }

        /// <summary>
        /// Discount value not including VAT
        /// </summary>
        public decimal DiscountGBP { get; set; }


        #region Value without discounts

        /// <summary>
        /// The before-discount net, VAT and gross values are stored as given. Nothing in this class
        /// checks that gross equals net plus VAT, or derives one value from the others; the
        /// operators copy all three unchanged.
        /// </summary>
        public decimal RowNetBeforeDiscount { get; set; }

        public decimal RowVatBeforeDiscount { get; set; }

        public decimal RowGrossBeforeDiscount { get; set; }

        #endregion

        #region Discounts

        #region ItemLevelDiscounts

        /// <summary>
        /// Item-level discount totals for the row are kept separate from the order-level ones
        /// below. Neither set is added into RowDiscountNet/Vat/Gross by this class; each value is
        /// set or copied on its own.
        /// </summary>
        public decimal RowItemDiscountNet { get; set; }

        public decimal RowItemDiscountVat { get; set; }

        public decimal RowItemDiscountGross { get; set; }

        #endregion

        #region OrderLevelDiscounts

        /// <summary>
        /// Order-level discount share for the row, held independently of the item-level values
        /// above and of the combined RowDiscount fields.
        /// </summary>
        public decimal RowOrderDiscountNet { get; set; }

        public decimal RowOrderDiscountVat { get; set; }

        public decimal RowOrderDiscountGross { get; set; }

        #endregion

        #endregion

        /// <summary>
        /// VATRate holds the rate value and VATRateID holds its identifier. The two are not
        /// cross-checked here, so a change to one does not update the other.
        /// </summary>
        public decimal VATRate { get; set; }
        public string GroupingIdentifier { get; set; }
        public decimal Price { get; set; }
        /// <summary>
        /// The combined row discount and row VAT values, each with a GBP counterpart, are stored
        /// independently of the native-currency amounts. No conversion rate is applied inside this
        /// class; both figures must be supplied.
        /// </summary>
        public decimal RowDiscountGross { get; set; }
        public decimal RowDiscountGrossGBP { get; set; }
        public decimal RowDiscountNet { get; set; }
        public decimal RowDiscountNetGBP { get; set; }
        public decimal RowDiscountVAT { get; set; }
        public decimal RowDiscountVATGBP { get; set; }
        public decimal RowTotalVAT { get; set; }
        public decimal RowTotalVATGBP { get; set; }

        #endregion

        #region Public Members

        /// <summary>
        /// ID of the line item
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// Description of the line item
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Quantity
        /// </summary>
        public int Quantity { get; set; }

        /// <summary>
        /// Amount of items that have been dispatched from the total quantity
        /// </summary>
        public int Dispatched { get; set; }

        /// <summary>
        /// Unique CC identifier generated by sage
        /// </summary>
        public int SageUniqueNumber { get; set; }

        /// <summary>
        /// Record number of the line item
        /// </summary>
        public int SageRecordNumber { get; set; }

        /// <summary>
        /// Quaberia Product ID of the line item
        /// </summary>
        public int ProductID { get; set; }

        /// <summary>
        /// Sales Invoice ID
        /// </summary>
        public int SageInvoiceID { get; set; }

        /// <summary>
        /// VAT Rate ID
        /// </summary>
        public int VATRateID { get; set; }

        /// <summary>
        /// Status ID
        /// </summary>
        public int StatusID { get; set; }

        /// <summary>
        /// Status ID
        /// </summary>
        public StatusID StatusIDEnum { get; set; }

        /// <summary>
        /// Customer Order Item ID
        /// </summary>
        public int CustomerOrderItemID { get; set; }

        /// <summary>
        /// Returns false for a null or empty list, so XmlSerializer omits the CustomFields element.
        /// For example, a freshly constructed item has an empty list and serializes with no
        /// CustomFields element at all.
        /// </summary>
        public bool ShouldSerializeCustomFields()
        {
            return CustomFields != null && CustomFields.Count > 0;
        }

        public List<CustomField> CustomFields { get; set; }

        /// <summary>
        /// Not mapped by either conversion operator, so product details never cross to or from
        /// SageInvoiceItem through this class.
        /// </summary>
        public Product Product { get; set; }

        /// <summary>
        /// The product is serialized only when it exists and has a positive ID. A product with ID 0
        /// or a negative ID is left out just as a null product would be.
        /// </summary>
        public bool ShouldSerializeProduct()
        {
            return Product != null && Product.ID > 0;
        }

        #endregion

        #region Operators

        /// <summary>
        /// Builds a new local item from a service item, copying each value field one by one and
        /// then custom fields. apiItem must not be null, because the first property read would
        /// throw NullReferenceException. The result's Product is the empty instance made by the
        /// constructor.
        /// </summary>
        public static implicit operator SalesInvoiceItem(SageInvoiceItem apiItem)
        {
            // The constructor runs first, so CustomFields already exists when the custom-field
            // helper fills it at the end.
            SalesInvoiceItem _item = new SalesInvoiceItem();
            _item.RowNetBeforeDiscount = apiItem.RowNetBeforeDiscount;
            _item.RowVatBeforeDiscount = apiItem.RowVatBeforeDiscount;
            _item.RowGrossBeforeDiscount = apiItem.RowGrossBeforeDiscount;
            _item.RowItemDiscountNet = apiItem.RowItemDiscountNet;
            _item.RowItemDiscountVat = apiItem.RowItemDiscountVat;
            _item.RowItemDiscountGross = apiItem.RowItemDiscountGross;
            _item.RowOrderDiscountNet = apiItem.RowOrderDiscountNet;
            _item.RowOrderDiscountVat = apiItem.RowOrderDiscountVat;
            _item.RowOrderDiscountGross = apiItem.RowOrderDiscountGross;
            _item.VATRate = apiItem.VATRate;
            _item.GroupingIdentifier = apiItem.GroupingIdentifier;
            _item.Price = apiItem.Price;
            _item.RowDiscountGross = apiItem.RowDiscountGross;
            _item.RowDiscountGrossGBP = apiItem.RowDiscountGrossGBP;
            _item.RowDiscountNet = apiItem.RowDiscountNet;
            _item.RowDiscountNetGBP = apiItem.RowDiscountNetGBP;
            _item.RowDiscountVAT = apiItem.RowDiscountVAT;
            _item.RowDiscountVATGBP = apiItem.RowDiscountVATGBP;
            _item.RowTotalVAT = apiItem.RowTotalVAT;
            _item.RowTotalVATGBP = apiItem.RowTotalVATGBP;
            _item.ID = apiItem.ID;
            _item.Description = apiItem.Description;
            _item.Quantity = apiItem.Quantity;
            _item.Dispatched = apiItem.Dispatched;
            _item.SageUniqueNumber = apiItem.SageUniqueNumber;
            _item.SageRecordNumber = apiItem.SageRecordNumber;
            _item.ProductID = apiItem.ProductID;
            _item.SageInvoiceID = apiItem.SageInvoiceID;
            _item.VATRateID = apiItem.VATRateID;
            _item.StatusID = apiItem.StatusID;
            _item.StatusIDEnum = apiItem.StatusIDEnum;
            _item.CustomerOrderItemID = apiItem.CustomerOrderItemID;
            _item.ItemDiscountNet = apiItem.ItemDiscountNet;
            _item.ItemDiscountNetGBP = apiItem.ItemDiscountNetGBP;
            _item.ItemDiscountVat = apiItem.ItemDiscountVat;
            _item.ItemDiscountVatGBP = apiItem.ItemDiscountVatGBP;
            _item.ItemDiscountGross = apiItem.ItemDiscountGross;
            _item.ItemDiscountGrossGBP = apiItem.ItemDiscountGrossGBP;
            _item.UnitCost = apiItem.UnitCost;
            _item.UnitCostGBP = apiItem.UnitCostGBP;
            _item.ItemNet = apiItem.ItemNet;
            _item.ItemNetGBP = apiItem.ItemNetGBP;
            _item.ItemVat = apiItem.ItemVat;
            _item.ItemVatGBP = apiItem.ItemVatGBP;
            _item.ItemGross = apiItem.ItemGross;
            _item.ItemGrossGBP = apiItem.ItemGrossGBP;
            _item.Discount = apiItem.Discount;
            _item.DiscountGBP = apiItem.DiscountGBP;
            _item.DiscountNet = apiItem.DiscountNet;
            _item.DiscountNetGBP = apiItem.DiscountNetGBP;
            _item.DiscountVAT = apiItem.DiscountVAT;
            _item.DiscountVATGBP = apiItem.DiscountVATGBP;

            // Custom fields are handled last, after all scalar fields are set, and are delegated
            // to the shared helper instead of being copied here.
            SerializeHelper<SalesInvoiceItem>.MapCustomFieldsFromCloudCommercePro(apiItem, _item);

            return _item;
        }

        /// <summary>
        /// Reverse of the operator above: copies the same set of value fields into a new service
        /// item, then passes custom fields to the helper. item must not be null, and Product is not
        /// carried across.
        /// </summary>
        public static implicit operator SageInvoiceItem(SalesInvoiceItem item)
        {
            SageInvoiceItem cloudCommerceItem = new SageInvoiceItem();
            cloudCommerceItem.RowNetBeforeDiscount = item.RowNetBeforeDiscount;
            cloudCommerceItem.RowVatBeforeDiscount = item.RowVatBeforeDiscount;
            cloudCommerceItem.RowGrossBeforeDiscount = item.RowGrossBeforeDiscount;
            cloudCommerceItem.RowItemDiscountNet = item.RowItemDiscountNet;
            cloudCommerceItem.RowItemDiscountVat = item.RowItemDiscountVat;
            cloudCommerceItem.RowItemDiscountGross = item.RowItemDiscountGross;
            cloudCommerceItem.RowOrderDiscountNet = item.RowOrderDiscountNet;
            cloudCommerceItem.RowOrderDiscountVat = item.RowOrderDiscountVat;
            cloudCommerceItem.RowOrderDiscountGross = item.RowOrderDiscountGross;
            cloudCommerceItem.VATRate = item.VATRate;
            cloudCommerceItem.GroupingIdentifier = item.GroupingIdentifier;
            cloudCommerceItem.Price = item.Price;
            cloudCommerceItem.RowDiscountGross = item.RowDiscountGross;
            cloudCommerceItem.RowDiscountGrossGBP = item.RowDiscountGrossGBP;
            cloudCommerceItem.RowDiscountNet = item.RowDiscountNet;
            cloudCommerceItem.RowDiscountNetGBP = item.RowDiscountNetGBP;
            cloudCommerceItem.RowDiscountVAT = item.RowDiscountVAT;
            cloudCommerceItem.RowDiscountVATGBP = item.RowDiscountVATGBP;
            cloudCommerceItem.RowTotalVAT = item.RowTotalVAT;
            cloudCommerceItem.RowTotalVATGBP = item.RowTotalVATGBP;
            cloudCommerceItem.ID = item.ID;
            cloudCommerceItem.Description = item.Description;
            cloudCommerceItem.Quantity = item.Quantity;
            cloudCommerceItem.Dispatched = item.Dispatched;
            cloudCommerceItem.SageUniqueNumber = item.SageUniqueNumber;
            cloudCommerceItem.SageRecordNumber = item.SageRecordNumber;
            cloudCommerceItem.ProductID = item.ProductID;
            cloudCommerceItem.SageInvoiceID = item.SageInvoiceID;
            cloudCommerceItem.VATRateID = item.VATRateID;
            cloudCommerceItem.StatusID = item.StatusID;
            cloudCommerceItem.StatusIDEnum = item.StatusIDEnum;
            cloudCommerceItem.CustomerOrderItemID = item.CustomerOrderItemID;
            cloudCommerceItem.ItemDiscountNet = item.ItemDiscountNet;
            cloudCommerceItem.ItemDiscountNetGBP = item.ItemDiscountNetGBP;
            cloudCommerceItem.ItemDiscountVat = item.ItemDiscountVat;
            cloudCommerceItem.ItemDiscountVatGBP = item.ItemDiscountVatGBP;
            cloudCommerceItem.ItemDiscountGross = item.ItemDiscountGross;
            cloudCommerceItem.ItemDiscountGrossGBP = item.ItemDiscountGrossGBP;
            cloudCommerceItem.UnitCost = item.UnitCost;
            cloudCommerceItem.UnitCostGBP = item.UnitCostGBP;
            cloudCommerceItem.ItemNet = item.ItemNet;
            cloudCommerceItem.ItemNetGBP = item.ItemNetGBP;
            cloudCommerceItem.ItemVat = item.ItemVat;
            cloudCommerceItem.ItemVatGBP = item.ItemVatGBP;
            cloudCommerceItem.ItemGross = item.ItemGross;
            cloudCommerceItem.ItemGrossGBP = item.ItemGrossGBP;
            cloudCommerceItem.Discount = item.Discount;
            cloudCommerceItem.DiscountGBP = item.DiscountGBP;
            cloudCommerceItem.DiscountNet = item.DiscountNet;
            cloudCommerceItem.DiscountNetGBP = item.DiscountNetGBP;
            cloudCommerceItem.DiscountVAT = item.DiscountVAT;
            cloudCommerceItem.DiscountVATGBP = item.DiscountVATGBP;

            // The helper is called with the local item as the source, so the service item's custom
            // fields are filled from the local CustomFields list.
            SerializeHelper<SalesInvoiceItem>.MapCustomFieldsToCloudCommercePro(item, cloudCommerceItem);

            return cloudCommerceItem;
        }

        #endregion
    }
}
