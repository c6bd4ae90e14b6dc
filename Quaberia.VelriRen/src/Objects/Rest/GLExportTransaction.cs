/*
 * Describes one transaction exported to a general ledger as a header with its detail lines and tax
 * levels, all as settable properties. The only logic is the glEntryIdList getter, which reparses
 * the comma separated glEntryIds string on every read. Attributes split the two formats: JSON
 * carries glEntryIds as a string, while XML carries the parsed list under a glEntryIds element
 * with one glEntryId item per number.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Quaberia.Common;
using Quaberia.VelriRen.Objects.Rest.AdditionalData;
using Quaberia.VelriRen.Objects.Rest.References;
using Newtonsoft.Json;

namespace Quaberia.VelriRen.Objects.Rest
{
    public class GLExportTransaction : AdditionalData.Object
    {
		public int? id { get; set; }
        public string glClass { get; set; }
        public string glTypeId { get; set; }
        public DateTime? documentDate { get; set; }
        public string documentNumber { get; set; }
        public string documentType { get; set; }
        public string memo { get; set; }
        public string description { get; set; }
        public string attention { get; set; }
        public int? locationId { get; set; }
        public int? departmentId { get; set; }
        public string salesTerritory { get; set; }
        public CompanyReference company { get; set; }
        public CompanyReference billToCompany { get; set; }
        public CompanyTypeReference companyType { get; set; }
        public string companyAccountNumber { get; set; }
        public SiteReference site { get; set; }
        public SiteReference billToSite { get; set; }
        public BillingTermsReference billingTerms { get; set; }
        public string billingTermsXref { get; set; }
        public int? dueDays { get; set; }
        public DateTime? dueDate { get; set; }
        public bool? emailDeliveryFlag { get; set; }
        public bool? printDeliveryFlag { get; set; }
        public bool? agreementPrePaymentFlag { get; set; }
        public string accountNumber { get; set; }
        public string billingType { get; set; }

        #region glEntryIds
        /// <summary>
        /// Hidden from XML so the raw comma separated text is not written beside the parsed list,
        /// which XML uses under the same element name.
        /// </summary>
        [XmlIgnore]
        public string glEntryIds { get; set; }

        /// <summary>
        /// JSON skips this derived view and keeps glEntryIds instead. The getter builds a fresh
        /// list on each call, so adding to the returned list never changes glEntryIds.
        /// </summary>
        [JsonIgnore]
        [XmlArray("glEntryIds"), XmlArrayItem("glEntryId")]
        public List<int> glEntryIdList
        {
            get
            {
                List<int> idlist = new List<int>();
                // A null string yields an empty list rather than null, so callers can iterate
                // without a check.
                if (glEntryIds != null)
                {
                    // Splits on commas and drops empty pieces; for "12, ,x,7" the pieces are "12",
                    // " ", "x" and "7".
                    foreach (string IDString in glEntryIds.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        int id;
                        // Trimming lets " 7" parse. Pieces that still fail, such as " ", "x" or a
                        // number beyond int range, are skipped silently, so "12, ,x,7" gives [12,
                        // 7].
                        if (int.TryParse(IDString.Trim(), out id))
                            idlist.Add(id);
                    }
                }
                return idlist;
            }
        }
        #endregion

        public InvoiceReference invoice { get; set; }
        public PurchaseOrderReference purchaseOrder { get; set; }
        public ProjectReference project { get; set; }
        public CurrencyReference currency { get; set; }
        public double? subTotal { get; set; }
        public double? total { get; set; }
        public string salesRepId { get; set; }
        public string salesRepName { get; set; }
        public bool? taxable { get; set; }
        public double? taxableTotal { get; set; }
        public TaxCodeReference taxCode { get; set; }
        public double? taxGroupRate { get; set; }
        // NA TAX Fields
        public bool? piggyBackFlag { get; set; } // deprecated; still used for EU tax
		public string taxAccountNumber { get; set; }
		public double? salesTax { get; set; }
        public double? stateTax { get; set; }
        public double? countyTax { get; set; }
        public double? cityTax { get; set; }
        public double? taxableAmount1 { get; set; }
        public double? taxableAmount2 { get; set; }
        public double? taxableAmount3 { get; set; }
        public double? taxableAmount4 { get; set; }
        public double? taxableAmount5 { get; set; }
        public string taxAgencyXref { get; set; }
        public string stateTaxXref { get; set; }
        public string countyTaxXref { get; set; }
        // EU TAX Fields
        public string taxId { get; set; }
        public bool? taxDpAppliedFlag { get; set; }
        public bool? useAvalaraFlag { get; set; }
        public bool? sendAvalaraTaxFlag { get; set; }
        // END TAX SECTION

        public CompanyReference shipToCompany { get; set; }
        public string shipCompanyAccountNumber { get; set; }
        public CompanyTypeReference shipCompanyType { get; set; }
        public string shipTaxId { get; set; }
        public SiteReference shipSite { get; set; }
        public string shipContact { get; set; }

        /// <summary>
        /// Each line is written as a detailItem element inside a detail element.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItem("detailItem")]
        public List<GLExportTransactionDetail> detail { get; set; }

        /// <summary>
        /// Each tax level is written as a taxLevel element inside a taxLevels element; detail lines
        /// use the same naming.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItem("taxLevel")]
        public List<TaxLevel> taxLevels { get; set; }
    }
}
