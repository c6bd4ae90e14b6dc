/*
 * Imports customers into QuickBooks Online through UploadNameBase. LookupRelatedRecords resolves
 * account, currency, payment method, tax code, term and parent references by name, using inherited
 * helpers plus two of its own that exist between Initialise and Deinitialise.
 */
using Intuit.Ipp.Data;
using Quaberia.Core.Attributes;

namespace Quaberia.SAAS.QuickBooksOnline.Tasks
{
	[Task("Import Customers", "Workflow")]
	[HelpLink("quickbooks-online/import-customers.html")]
	public class UploadCustomers : UploadNameBase<Customer>
	{
		private Helpers.LookupHelper<PaymentMethod> _paymentMethodLookupHelper;
		private Helpers.LookupHelper<TaxCode> _taxCodeLookupHelper;

		public UploadCustomers() : base("customers")
		{
			Name = "Import Customers";
			PreventReprocessing = false;
		}

		protected override void Initialise()
		{
			// The inherited account, currency and term helpers are created here before the two
			// customer-specific ones.
			base.Initialise();

			_paymentMethodLookupHelper = new Helpers.LookupHelper<PaymentMethod>(Context);
			_taxCodeLookupHelper = new Helpers.LookupHelper<TaxCode>(Context);
		}

		protected override void Deinitialise()
		{
			base.Deinitialise();

			_paymentMethodLookupHelper = null;
			_taxCodeLookupHelper = null;
		}

		protected override void LookupRelatedRecords(Customer record)
		{
			AccountLookupHelper.LookupReferenceType(record.ARAccountRef, "Name");
			CurrencyLookupHelper.LookupReferenceType(record.CurrencyRef, "Name");
			_paymentMethodLookupHelper.LookupReferenceType(record.PaymentMethodRef, "Name");
			_taxCodeLookupHelper.LookupReferenceType(record.DefaultTaxCodeRef, "Name");
			TermLookupHelper.LookupReferenceType(record.SalesTermRef, "Name");
			// The parent customer is matched on DisplayName, while every other reference is
			// matched on Name.
			RecordLookupHelper.LookupReferenceType(record.ParentRef, "DisplayName");
		}
	}
}
