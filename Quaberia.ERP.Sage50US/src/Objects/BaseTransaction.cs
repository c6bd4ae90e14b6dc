/*
 * Base for imported transactions such as journal entries, advance receipts and credit memos. It
 * holds the shared header fields, adds the ship-to address to the error check, and extends the key
 * hash with header values. Operation is written as an XML attribute rather than as an element.
 */
using System;
using System.Xml.Serialization;
namespace Quaberia.ERP.Sage50US.Objects
{
    [Serializable]
    public abstract class BaseTransaction : BaseObject
    {
        [XmlAttribute]
        public RecordOperationEnum Operation { get; set; }
        public string AccountExternalId { get; set; }
        public string ReferenceNumber { get; set; }
        public DateTime? Date { get; set; }
        public decimal? Amount { get; set; }
        public DateTime? LastSavedAt { get; set; }
        public bool? IsPosted { get; set; }
        public string AccountReference { get; set; }
        public NameAndAddress ShipToAddress { get; set; }
        public string ShipVia { get; set; }
        public string TermsDescription { get; set; }
        public string InternalNote { get; set; }
        public decimal? DiscountAmount { get; set; }

        /// <summary>
        /// Errors on the ship-to address count as errors of the transaction itself.
        /// </summary>
        public override bool HasErrors
        {
            get
            {
                return base.HasErrors ||
                    (this.ShipToAddress != null && ShipToAddress.HasErrors);
            }
        }

        /// <summary>
        /// Null values hash like their defaults, so a null Amount hashes like 0, a null Date like
        /// DateTime.MinValue and a null IsPosted like false. AccountExternalId and Operation are
        /// not included.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode() +
                   (this.ReferenceNumber ?? String.Empty).GetHashCode() +
                   (this.Date ?? DateTime.MinValue).GetHashCode() +
                   (this.Amount ?? decimal.Zero).GetHashCode() +
                   (this.LastSavedAt ?? DateTime.MinValue).GetHashCode() +
                   (this.IsPosted ?? false).GetHashCode() +
                   (this.AccountReference ?? String.Empty).GetHashCode() +
                   (this.ShipToAddress != null ? this.ShipToAddress.GetHashCode() : 0) +
                   (this.ShipVia ?? String.Empty).GetHashCode() +
                   (this.TermsDescription ?? String.Empty).GetHashCode() +
                   (this.InternalNote ?? String.Empty).GetHashCode() +
                   (this.DiscountAmount ?? decimal.Zero).GetHashCode();
        }
    }
}
