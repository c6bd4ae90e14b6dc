namespace Quaberia.ERP.Sage50USV2023_0.Tasks
{
	using System;
	using System.Collections.Generic;
	using Peachtree=global::Sage.Peachtree.API;
	using Objects=global::Quaberia.ERP.Sage50USV2023_0.Objects;
	using Extensions=global::Quaberia.ERP.Sage50USV2023_0.Extensions;

	/// <summary>
	/// An object that represents a single run of the Export Vendors task.
	/// </summary>
	public class ExportVendorsRuntime : BaseExportCompanyRuntime<
		Peachtree.Vendor,
		Objects.Vendor
	>
	{
		/// <summary>
		/// Gets a list of Sage 50 data objects as needed during runtime.
		/// </summary>
		/// <returns>A list of Sage 50 data objects.</returns>
		public override Peachtree.Collections.Generic.EntityList<
			Peachtree.Vendor
		> GetList()
		{
			// Get the list of Sage 50 data objects.
			return this.Connection.Company.Factories.VendorFactory.List();
		}

		/// <summary>
		/// Processes a Sage 50 data object and returns a Quaberia data object.
		/// </summary>
		/// <param name="record">The Sage 50 data object to process.</param>
		/// <returns>A Quaberia data object.</returns>
		public override Objects.Vendor ProcessRecord(Peachtree.Vendor record)
		{
			// Create the item to return.
			var item = new Objects.Vendor()
			{
				Key = record.Key.Guid.ToString(),
				Id = record.ID,
				Name = record.Name,
				IsInactive = record.IsInactive,
				AccountNumber = record.AccountNumber,
				Category = record.Category,
				Balance = Math.Round(record.Balance, 2),
				CustomFields = this.GetCustomFields(record.CustomFieldValues),
				LastInvoiceDate = record.LastInvoiceDate,
				LastInvoiceAmount = record.LastInvoiceAmount,
				LastPaymentDate = record.LastPaymentDate,
				LastPaymentAmount = record.LastPaymentAmount,
				ShipVia = record.ShipVia,
				UseEmailToDeliverForms = record.UseEmailToDeliverForms,
				ReplaceInventoryItemIDWithUPC = record.ReplaceInventoryItemIDWithUPC,
				ReplaceInventoryItemIDWithPartNumber = record.ReplaceInventoryItemIDWithPartNumber,
				PaymentMethod = record.PaymentMethod,
				CashAccountReference = this.AccountLookup.FromReference(record.CashAccountReference).Id ?? string.Empty,
				Terms = new Objects.PaymentTerms()
				{
					ChargeInterest = record.Terms.ChargeInterest,
					CreditLimit = Math.Round(record.Terms.CreditLimit, 2),
					DiscountDays = record.Terms.DiscountDays,
					DiscountPercent = Math.Round(record.Terms.DiscountPercent, 2),
					DueDays = record.Terms.DueDays,
					IsStandardTerms = record.Terms.IsStandardTerms,
					PaymentTimeFrame = (Objects.PaymentTimeFrameEnum)record.Terms.PaymentTimeFrame,
					UseDiscounts = record.Terms.UseDiscounts
				},
				PaymentsContact = this.GetContact(record.PaymentsContact),
				ShipmentsContact = this.GetContact(record.ShipmentsContact),
				MailToContact = this.GetContact(record.MailToContact),
				Email = record.Email,
				PurchaseOrdersContact = this.GetContact(record.PurchaseOrdersContact),
				VendorSince = record.VendorSince,
				PurchaseRepresentativeReference = this.EmployeeLookup.FromReference(record.PurchaseRepresentativeReference).Id ?? string.Empty,
				ExpenseAccountReference = this.AccountLookup.FromReference(record.ExpenseAccountReference).Id ?? string.Empty,
				Form1099Type = (Objects.VendorForm1099TypeEnum)record.Form1099Type,
				IncludePurchaseRepresentativeOnEmailedForms = record.IncludePurchaseRepresentativeOnEmailedForms,
				TaxIDNumber = record.TaxIDNumber,
				UsingPaymentDefaults = record.UsingPaymentDefaults,
                LastSavedAt = record.LastSavedAt
            };
            // Contacts already exported in the dedicated payments, shipments, mail-to and
            // purchase-order slots are skipped, so each contact appears only once in the output.
            foreach(var cx in record.Contacts)
            {
                var kx = cx.Key.Guid.ToString();
                // ShipmentsContact is built from the record's own shipments contact, so the
                // comparison against it filters that contact as well.
                if (kx != item.PaymentsContact.Key && kx != item.ShipmentsContact.Key && kx != item.MailToContact.Key && kx != item.PurchaseOrdersContact.Key)
                    item.Contacts.Add(this.GetContact(cx));
            }

            // Check for max 'last saved at'.
            if (record.LastSavedAt > this.WorkingDateTimeModified)
            {
                // Tracks the newest save time seen across all vendors so that a later run can
                // export only records changed after it.
                this.WorkingDateTimeModified = record.LastSavedAt;
            }
			return item;
		}
	}
}
