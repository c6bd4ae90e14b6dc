/*
 * Represents a returned order and is built from the return service's OrderReturn through a one-way
 * implicit conversion. The conversion copies the order, date, country, customer and channel
 * fields. It passes the items array and extension data across by reference, then hands both
 * objects to SerializeHelper for custom fields. XmlType names the element OrderReturn, and the
 * ShouldSerialize methods drop an empty external id or an empty custom-field list from output.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using SL = Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiReturnService;
using Interfaces = Quaberia.Ecommerce.CloudCommercePro.Interfaces;
using Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiReturnService;
using Quaberia.Ecommerce.CloudCommercePro.Helpers;
using System.Runtime.Serialization;

namespace Quaberia.Ecommerce.CloudCommercePro.Objects
{
    [XmlType("OrderReturn")]
    public class Return : Interfaces.IHasExternalId, Interfaces.IHasCustomFieldCollection
    {
        #region Constructor
        /// <summary>
        /// The custom-field list starts empty so it is never null for callers, and
        /// ShouldSerializeCustomFields still omits it until something is added.
        /// </summary>
        public Return()
        {
            this.CustomFields = new List<CustomField>();
        }
        #endregion

        #region IHasExternalId
        public string ExternalId { get; set; }
        #endregion

        #region Serialization Helpers
        public bool ShouldSerializeExternalId() { return (!string.IsNullOrEmpty(this.ExternalId)); }
        public bool ShouldSerializeCustomFields() { return ((this.CustomFields != null) && (this.CustomFields.Count > 0)); }
        #endregion

        #region Return Standard Properties

        /// <summary>
        /// Takes whatever extension data the service object held, so members the data contract did
        /// not know about stay with this object.
        /// </summary>
        public ExtensionDataObject ExtensionData { get; set; }
        public int ID { get; set; }

        public int OrderID { get; set; }
        public string ExternalRef { get; set; }
        public DateTime OrderDate { get; set; }
        public DateTime ReturnDate { get; set; }
        public int OrderCountryID { get; set; }
        public string OrderCountry { get; set; }
        public string CustomerName { get; set; }
        public int SalesChannelID { get; set; }
        public string ChannelName { get; set; }
        public string ChannelType { get; set; }
        public int ChannelCountryID { get; set; }
        public string ChannelCountry { get; set; }
        /// <summary>
        /// Holds the service's own ReturnItem array: the conversion assigns the reference, so a
        /// change to an element is seen through both objects.
        /// </summary>
        public ReturnItem[] items { get; set; }
        public List<CustomField> CustomFields { get; set; }
        #endregion
        #region Conversion operators

        public static implicit operator Return(OrderReturn orderReturn)
        {
            var o = new Return();

            o.ExtensionData = orderReturn.ExtensionData;
            o.ID = orderReturn.ID;
            o.OrderID = orderReturn.OrderID;
            o.ExternalRef = orderReturn.ExternalRef;
            o.OrderDate = orderReturn.OrderDate;
            o.ReturnDate = orderReturn.ReturnDate;
            o.OrderCountryID = orderReturn.OrderCountryID;
            o.OrderCountry = orderReturn.OrderCountry;
            o.CustomerName = orderReturn.CustomerName;
            o.SalesChannelID = orderReturn.SalesChannelID;
            o.ChannelName = orderReturn.ChannelName;
            o.ChannelType = orderReturn.ChannelType;
            o.ChannelCountryID = orderReturn.ChannelCountryID;
            o.ChannelCountry = orderReturn.ChannelCountry;
            o.items = orderReturn.items;

            // Custom fields are mapped only after the plain fields are set, with the service
            // object as source and the new Return as target.
            SerializeHelper<Return>.MapCustomFieldsFromCloudCommercePro(orderReturn, o);

            return o;
        }


        #endregion
    }
}
