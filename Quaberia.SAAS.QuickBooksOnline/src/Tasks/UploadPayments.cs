/*
 * Imports payments into QuickBooks Online on BaseUploadTask. Each payment must name a customer by
 * id or display name. GetMatchQuery returns no query. LookupRelatedRecords resolves account,
 * currency, customer and payment method references by name using four helpers that exist only
 * between Initialise and Deinitialise.
 */
using Intuit.Ipp.Data;
using Quaberia.Core.Attributes;
using Quaberia.SAAS.QuickBooksOnline.Extensions;
using Quaberia.SAAS.QuickBooksOnline.Helpers;
using Quaberia.SAAS.QuickBooksOnline.Objects;

namespace Quaberia.SAAS.QuickBooksOnline.Tasks
{
	[Task("Import Payments", "Workflow")]
	[HelpLink("quickbooks-online/import-payments.html")]
	public class UploadPayments : BaseUploadTask<Payment>
	{
		private LookupHelper<Account> _accountLookupHelper;
		private LookupHelper<Currency> _currencyLookupHelper;
		private LookupHelper<Customer> _customerLookupHelper;
		private LookupHelper<PaymentMethod> _paymentMethodLookupHelper;

		public UploadPayments() : base("payments")
		{
			Name = "Import Payments";
			PreventReprocessing = true;
		}

		protected override void Initialise()
		{
			_accountLookupHelper = new LookupHelper<Account>(Context);
			_currencyLookupHelper = new LookupHelper<Currency>(Context);
			_customerLookupHelper = new LookupHelper<Customer>(Context);
			_paymentMethodLookupHelper = new LookupHelper<PaymentMethod>(Context);
		}

		protected override void Deinitialise()
		{
			_accountLookupHelper = null;
			_currencyLookupHelper = null;
			_customerLookupHelper = null;
			_paymentMethodLookupHelper = null;
		}

		protected override ValidationResult PreValidateData(Payment record)
		{
			var validationResult = base.PreValidateData(record);
			// This fails when CustomerRef is null or when both its Value and name are empty. A
			// name alone passes and is resolved later by DisplayName.
			if (record.CustomerRef == null || string.IsNullOrEmpty(record.CustomerRef.Value) && string.IsNullOrEmpty(record.CustomerRef.name))
				validationResult.Messages.Add("Either CustomerRef must be provided with the customer id, or CustomerRef name attribute must contain the customer's display name for lookup.");

			// Success is recomputed from the messages, so any message from the base validation
			// also fails the payment.
			validationResult.Success = validationResult.Messages.Count == 0;

			return validationResult;
		}

		protected override string GetMatchQuery(Payment record)
		{
			// Null is returned for every payment, so no match query text is ever built for this
			// type.
			return null;
		}

		protected override void LookupRelatedRecords(Payment record)
		{
			// ARAccountRef and DepositToAccountRef share one account helper, and both are matched
			// on Name.
			_accountLookupHelper.LookupReferenceType(record.ARAccountRef, "Name");
			_accountLookupHelper.LookupReferenceType(record.DepositToAccountRef, "Name");
			_currencyLookupHelper.LookupReferenceType(record.CurrencyRef, "Name");
			// Customers are matched on DisplayName here, which is the field that the validation
			// message asks for in CustomerRef's name attribute.
			_customerLookupHelper.LookupReferenceType(record.CustomerRef, "DisplayName");
			_paymentMethodLookupHelper.LookupReferenceType(record.PaymentMethodRef, "Name");
		}

		protected override string GetFriendlyRecordIdentifier(Record<Payment> record)
		{
			// The customer name is preferred over its id. With neither available, or with null
			// Data, the base identifier is used.
			if (record.Data?.CustomerRef != null && !string.IsNullOrEmpty(record.Data.CustomerRef.name))
				return $"payment for customer '{record.Data.CustomerRef.name}'";
			if (record.Data?.CustomerRef != null && !string.IsNullOrEmpty(record.Data.CustomerRef.Value))
				return $"payment for customer ID {record.Data.CustomerRef.Value}";
			return base.GetFriendlyRecordIdentifier(record);
		}
	}
}
