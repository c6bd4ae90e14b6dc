/*
 * Models a purchase order and its lines for both delimited text and XML, with collection types
 * that give each list its own XML type name. A new PurchaseOrder starts with an empty line list,
 * an empty goods-in summary and a blank supplier, so these members are non-null unless a caller
 * replaces them. The line list, supplier and summary are FieldHidden and sit outside the delimited
 * columns. GetOrderNumber on both the order and each line returns PurchaseOrderNumber, which lets
 * lines be matched to their order.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using FileHelpers;
using Quaberia.SAAS.Peoplevox.Converters;

namespace Quaberia.SAAS.Peoplevox.Objects
{
    [Serializable]
    [XmlType("PurchaseOrders")]
    public class PurchaseOrders : List<PurchaseOrder>
    {
    }

    [Serializable]
    public class PurchaseOrder : BaseOrder
    {
        [FieldQuoted]
        public string PurchaseOrderNumber;
        [FieldQuoted]
        public string Status;
        [FieldQuoted]
        public string Reference;
        [FieldQuoted]
        public string Supplier;
        [FieldQuoted]
        public string AddressLine1;
        [FieldQuoted]
        public string AddressLine2;
        [FieldQuoted]
        public string AddressCity;
        [FieldQuoted]
        public string AddressRegion;
        [FieldQuoted]
        public string AddressPostcode;
        [FieldQuoted]
        public string AddressCountry;
        [FieldQuoted]
        public string AddressReference;
        [FieldQuoted]
        public string RequestedDeliveryDate;
        [FieldQuoted]
        public string SubmittedDate;
        [FieldQuoted]
        public string User;
        [FieldQuoted]
        public string EndDate;
        [FieldQuoted]
        public string ExpectedDeliveryDate;
        [FieldQuoted]
        public string Site;
        [FieldHidden]
        [FieldConverter(typeof(PeoplevoxListConverter))]
        public List<PurchaseOrderItem> PurchaseOrderItems;
        [FieldHidden]
        public Supplier SupplierData;

        public PurchaseOrder()
        {
            PurchaseOrderItems = new List<PurchaseOrderItem>();
            GoodsInSummary = new GoodsInSummary();
            SupplierData = new Supplier();
        }

        /// <summary>
        /// Returns false for a null supplier, or when Name is empty and FirstName, LastName, Phone,
        /// Mobile and Email are all empty too. A non-empty Name alone, or any one of those contact
        /// fields, makes it true; for example, an empty Name with Email set gives true.
        /// </summary>
        public bool HasSupplierData()
        {
            if (SupplierData == null) return false;
            if (SupplierData == null || string.IsNullOrEmpty(SupplierData.Name))
                if (string.IsNullOrEmpty(SupplierData.FirstName) && string.IsNullOrEmpty(SupplierData.LastName) && string.IsNullOrEmpty(SupplierData.Phone) && string.IsNullOrEmpty(SupplierData.Mobile) && string.IsNullOrEmpty(SupplierData.Email)) return false;
            return true;
        }

        [FieldHidden]
        public GoodsInSummary GoodsInSummary { get; set; }

        /// <summary>
        /// Writes GoodsInSummary only when it holds at least one entry, so the empty summary
        /// created by the constructor is left out.
        /// </summary>
        public bool ShouldSerializeGoodsInSummary()
        {
            return GoodsInSummary != null && GoodsInSummary.Count > 0;
        }

        public override string GetOrderNumber()
        {
            return PurchaseOrderNumber;
        }
    }

    [XmlType("PurchaseOrderItems")]
    public class PurchaseOrderItems : List<PurchaseOrderItem>
    {
    }

    [Serializable]
    public class PurchaseOrderItem : OrderItem
    {
        [FieldQuoted]
        public string PurchaseOrderNumber;
        [FieldQuoted]
        public string Status;
        [FieldQuoted]
        public int? Quantity;
        [FieldQuoted]
        public decimal? CostPrice;
        [FieldQuoted]
        public string ExpectededDeliveryDate;

        /// <summary>
        /// Line starts as an empty string rather than null. ItemTypes starts as an empty list,
        /// which ShouldSerializeItemTypes keeps out of the XML until it has entries.
        /// </summary>
        public PurchaseOrderItem()
        {
            ItemTypes = new ItemTypes();
            Line = string.Empty;
        }

        [FieldHidden]
        public ItemTypes ItemTypes { get; set; }

        public bool ShouldSerializeItemTypes()
        {
            return ItemTypes != null && ItemTypes.Count > 0;
        }

        public override string GetOrderNumber()
        {
            return PurchaseOrderNumber;
        }
    }
}
