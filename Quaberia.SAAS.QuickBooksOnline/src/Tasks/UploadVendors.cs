/*
 * Imports vendors through UploadNameBase, and resolves each vendor's AP account, currency and term
 * references by matching their names against the Name field.
 */
using Intuit.Ipp.Data;
using Quaberia.Core.Attributes;
using Quaberia.SAAS.QuickBooksOnline.Helpers;

namespace Quaberia.SAAS.QuickBooksOnline.Tasks
{
	[TaskAttribute("Import Vendors", "Workflow")]
	[HelpLinkAttribute("quickbooks-online/import-vendors.html")]
	public class UploadVendors : UploadNameBase<Vendor>
	{
		#region Constructors

		public UploadVendors() : base("vendors")
		{
			this.Name = "Import Vendors";
			// Unlike the transaction imports, this task sets PreventReprocessing to false.
			this.PreventReprocessing = false;
		}

		#endregion

		#region Protected Methods

		protected override void LookupRelatedRecords(Vendor record)
		{
			this.AccountLookupHelper.LookupReferenceType(record.APAccountRef, "Name");
			this.CurrencyLookupHelper.LookupReferenceType(record.CurrencyRef, "Name");
			this.TermLookupHelper.LookupReferenceType(record.TermRef, "Name");
		}

		#endregion
	}
}
