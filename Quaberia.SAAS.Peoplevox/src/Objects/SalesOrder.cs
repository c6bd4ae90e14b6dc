/*
 * Models a sales order with its lines for delimited text and XML, plus collection types named
 * SalesOrders and SalesOrderItems. The constructor fills in an empty line list, a blank customer
 * and an empty despatch summary, so these are non-null by default; all three are FieldHidden and
 * stay out of the delimited columns. ShouldSerialize methods let XmlSerializer omit ShippingCost,
 * TotalSale, Discount, TaxPaid, OnHold, RequestedDeliveryDate and CreatedDate when they are unset.
 * GetOrderNumber on both the order and each line returns SalesOrderNumber.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using FileHelpers;
using Quaberia.SAAS.Peoplevox.Converters;

namespace Quaberia.SAAS.Peoplevox.Objects
{
    [Serializable]
    [XmlType("SalesOrders")]
    public class SalesOrders : List<SalesOrder>
    {
    }

    [Serializable]
    public class SalesOrder : BaseOrder
    {
        /// <summary>
        /// Field order sets the delimited column order; hidden members placed between quoted fields
        /// take no column.
        /// </summary>
        [FieldQuoted]
        public string SalesOrderNumber;
        [FieldQuoted]
        public string Customer;
        [FieldQuoted]
        public string CustomerPurchaseOrderReferenceNumber;
        [FieldQuoted]
        public string ShippingAddressLine1;
        [FieldQuoted]
        public string ShippingAddressLine2;
        [FieldQuoted]
        public string ShippingAddressCity;
        [FieldQuoted]
        public string ShippingAddressRegion;
        [FieldQuoted]
        public string ShippingAddressPostcode;
        [FieldQuoted]
        public string ShippingAddressCountry;
        [FieldQuoted]
        public string ShippingAddressReference;
        [FieldQuoted]
        public string InvoiceAddressLine1;
        [FieldQuoted]
        public string InvoiceAddressLine2;
        [FieldQuoted]
        public string InvoiceAddressCity;
        [FieldQuoted]
        public string InvoiceAddressRegion;
        [FieldQuoted]
        public string InvoiceAddressPostcode;
        [FieldQuoted]
        public string InvoiceAddressCountry;
        [FieldQuoted]
        public string InvoiceAddressReference;
        /// <summary>
        /// The nullable flags and amounts below stay null when their column is empty, which is
        /// different from false or 0.
        /// </summary>
        [FieldQuoted]
        public bool? IsPartialShipment;
        [FieldQuoted]
        public string Status;
        [FieldQuoted]
        public string RequestedDeliveryDate;
        [FieldQuoted]
        public decimal? ShippingCost;
        [FieldQuoted]
        public string Email;
        [FieldQuoted]
        public string ContactName;
        [FieldQuoted]
        public decimal? TotalSale;
        [FieldQuoted]
        public decimal? Discount;
        [FieldQuoted]
        public decimal? TaxPaid;
        [FieldQuoted]
        public string CreatedDate;
        [FieldQuoted]
        public string PaymentMethod;
        [FieldQuoted]
        public string ServiceType;
        [FieldQuoted]
        public string ChannelName;
        [FieldQuoted]
        public string Site;
        /// <summary>
        /// Hidden from FileHelpers and so not a column: in the delimited layout, OnHold directly
        /// follows Site.
        /// </summary>
        [FieldHidden]
        [FieldConverter(typeof(PeoplevoxListConverter))]
        public List<SalesOrderItem> SalesOrderItems;
        [FieldQuoted]
        public bool? OnHold;
        [FieldQuoted]
        public string DespatchTrackingNumber;
        [FieldQuoted]
        public string Attribute1;
        [FieldQuoted]
        public string Attribute2;
        [FieldQuoted]
        public string Attribute3;
        [FieldQuoted]
        public string Attribute4;
        [FieldQuoted]
        public string Attribute5;
        /// <summary>
        /// Customer details travel only on the order object; HasCustomerData decides whether they
        /// are filled in.
        /// </summary>
        [FieldHidden]
        public Customer CustomerData;

        public SalesOrder()
        {
            SalesOrderItems = new List<SalesOrderItem>();
            CustomerData = new Customer();
            DespatchSummary = new DespatchSummary();
        }

        public bool ShoulSerializeIsPartialShipment()
        {
            return IsPartialShipment.HasValue;
        }

        /// <summary>
        /// Dates held as strings count as absent when null or empty, so "" is left out of the XML
        /// just like null.
        /// </summary>
        public bool ShouldSerializeRequestedDeliveryDate()
        {
            return !string.IsNullOrEmpty(RequestedDeliveryDate);
        }

        public bool ShouldSerializeShippingCost()
        {
            return ShippingCost.HasValue;
        }

        public bool ShouldSerializeTotalSale()
        {
            return TotalSale.HasValue;
        }

        public bool ShouldSerializeDiscount()
        {
            return Discount.HasValue;
        }

        public bool ShouldSerializeTaxPaid()
        {
            return TaxPaid.HasValue;
        }

        public bool ShouldSerializeCreatedDate()
        {
            return !string.IsNullOrEmpty(CreatedDate);
        }

        public bool ShouldSerializeOnHold()
        {
            return OnHold.HasValue;
        }

        /// <summary>
        /// Returns false for a null customer, or when Name is empty and FirstName, LastName, Phone,
        /// Mobile and Email are all empty as well. A non-empty Name gives true by itself. With Name
        /// empty, any one of the five contact fields also gives true; for example, Mobile set with
        /// everything else blank gives true.
        /// </summary>
        public bool HasCustomerData()
        {
            if (CustomerData == null) return false;
            if (CustomerData == null || string.IsNullOrEmpty(CustomerData.Name))
                if (string.IsNullOrEmpty(CustomerData.FirstName) && string.IsNullOrEmpty(CustomerData.LastName) && string.IsNullOrEmpty(CustomerData.Phone) && string.IsNullOrEmpty(CustomerData.Mobile) && string.IsNullOrEmpty(CustomerData.Email)) return false;
            return true;
        }

        [FieldHidden]
        public DespatchSummary DespatchSummary { get; set; }

        /// <summary>
        /// The constructor's empty summary has Count 0, so it is omitted from XML until entries are
        /// added.
        /// </summary>
        public bool ShouldSerializeDespatchSummary()
        {
            return DespatchSummary != null && DespatchSummary.Count > 0;
        }

        public override string GetOrderNumber()
        {
            return SalesOrderNumber;
        }
    }

    [XmlType("SalesOrderItems")]
    public class SalesOrderItems : List<SalesOrderItem>
    {
    }

    /// <summary>
    /// Lines inherit Line, Sequence, ItemCode and RequestedDeliveryDate from OrderItem;
    /// SalesOrderNumber ties each line to its order.
    /// </summary>
    public class SalesOrderItem : OrderItem
    {
        [FieldQuoted]
        public string SalesOrderNumber;
        [FieldQuoted]
        public int? QuantityOrdered;
        [FieldQuoted]
        public decimal? SalePrice;
        [FieldQuoted]
        public string Attribute1;
        [FieldQuoted]
        public string Attribute2;
        [FieldQuoted]
        public string Attribute3;

        /// <summary>
        /// Line is set to an empty string instead of null, and ItemTypes to an empty list, so
        /// callers can add to it without a null check.
        /// </summary>
        public SalesOrderItem()
        {
            ItemTypes = new ItemTypes();
            Line = string.Empty;
        }

        [FieldHidden]
        public ItemTypes ItemTypes { get; set; }

        /// <summary>
        /// Keeps ItemTypes out of the XML while it is null or empty.
        /// </summary>
        public bool ShouldSerializeItemTypes()
        {
            return ItemTypes != null && ItemTypes.Count > 0;
        }

        public override string GetOrderNumber()
        {
            return SalesOrderNumber;
        }
    }
}
