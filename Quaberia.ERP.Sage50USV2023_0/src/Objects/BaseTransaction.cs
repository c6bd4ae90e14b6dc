/*
 * Shared shape of transactions: header fields, an operation written as an XML attribute, and an
 * optional ship-to address whose errors count as the transaction's own. The hash adds the header
 * fields and the address hash.
 */
using System;
using System.Xml.Serialization;

namespace Quaberia.ERP.Sage50USV2023_0.Objects
{
    [Serializable]
    public abstract class BaseTransaction : BaseObject
    {
        /// <summary>
        /// Serialized as an attribute of the transaction element rather than as a child element.
        /// </summary>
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
        /// An error anywhere in the ship-to address makes the whole transaction report errors.
        /// </summary>
        public override bool HasErrors
        {
            get
            {
                return base.HasErrors || (ShipToAddress != null && ShipToAddress.HasErrors);
            }
        }

        /// <summary>
        /// Nulls are swapped for defaults before hashing (DateTime.MinValue for dates, 0 for
        /// amounts, false for IsPosted), so an Amount of null and an Amount of 0 give the same
        /// hash, as do a missing and a MinValue date.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode() + (ReferenceNumber ?? string.Empty).GetHashCode() + (Date.HasValue ? Date.Value : DateTime.MinValue).GetHashCode() +
                   (Amount.HasValue ? Amount.Value : 0m).GetHashCode() + (LastSavedAt.HasValue ? LastSavedAt.Value : DateTime.MinValue).GetHashCode() +
                   (IsPosted.HasValue ? (bool) IsPosted : false).GetHashCode() + (AccountReference ?? string.Empty).GetHashCode() + (ShipToAddress != null ? ShipToAddress.GetHashCode() : 0) +
                   (ShipVia ?? string.Empty).GetHashCode() + (TermsDescription ?? string.Empty).GetHashCode() + (InternalNote ?? string.Empty).GetHashCode() + (DiscountAmount.HasValue ? DiscountAmount.Value : 0m).GetHashCode();
        }
    }
}
