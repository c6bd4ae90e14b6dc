/*
 * A payment record whose id is stored in paymentId and exposed through the IHasId id property, so
 * the lookup helpers can read and set it.
 */
namespace Quaberia.SAAS.Brightpearl.Objects
{
    using System;
    using System.Xml.Serialization;
    using Newtonsoft.Json;
    using Quaberia.SAAS.Brightpearl.Client;
    using Quaberia.SAAS.Brightpearl.Interfaces;

    public class Payment : IHasId
    {
        /// <summary>
        /// paymentId is left out of XML and id out of JSON, so each format carries the value once
        /// under one name. Both properties read and write the same storage.
        /// </summary>
        [XmlIgnore]
        public int? paymentId { get; set; }

        [JsonIgnore]
        public int? id { get { return paymentId; } set { paymentId = value; } }

        public string transactionRef { get; set; }

        public string transactionCode { get; set; }

        public string paymentMethodCode { get; set; }

        public string paymentType { get; set; }

        public int? orderId { get; set; }

        public int? currencyId { get; set; }

        public string currencyCode { get; set; }

        public string amountAuthorized { get; set; }

        public string amountPaid { get; set; }

        public DateTime? expires { get; set; }

        public DateTime? paymentDate { get; set; }

        public DateTime? createdOn { get; set; }

        public int? journalId { get; set; }
    }
}
