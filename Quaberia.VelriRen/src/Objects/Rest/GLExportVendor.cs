/*
 * Pairs a member reference with vendor and company references and the vendor number, account,
 * billing terms, due days, site and tax code for a general ledger export, as settable properties
 * with no logic.
 */
using System;
using System.Xml.Serialization;
using Quaberia.Common;
using Quaberia.VelriRen.Objects.Rest.AdditionalData;
using Quaberia.VelriRen.Objects.Rest.References;

namespace Quaberia.VelriRen.Objects.Rest
{
	public class GLExportVendor : AdditionalData.Object
	{
		public MemberReference member { get; set; }
		public CompanyReference vendor { get; set; }
		public string vendorNumber { get; set; }
		public CompanyReference company { get; set; }
		public ContactReference contact { get; set; }
		public string accountNumber { get; set; }
		public BillingTermsReference billingTerms { get; set; }
		public int? dueDays { get; set; }
		public SiteReference site { get; set; }
		public TaxCodeReference taxCode { get; set; }
	}
}
