/*
 * Maps each Sage 50 vendor listed by the company's vendor factory to an export object. It copies
 * the plain fields, rounds money to two places, resolves account and employee references to their
 * IDs, and converts the contacts. As it goes it raises WorkingDateTimeModified to the latest
 * LastSavedAt seen, so after a pass it holds the newest save time among the vendors processed.
 */
using System;

using Quaberia.Core.Attributes;

using Sage.Peachtree.API;
using Sage.Peachtree.API.Collections.Generic;

using objects = Quaberia.ERP.Sage50US.Objects;

namespace Quaberia.ERP.Sage50US.Tasks
{
	public class ExportVendorsRuntime : BaseExportCompanyRuntime<Vendor, Objects.Vendor>
	{
		public override EntityList<Vendor> GetList()
		{
			return Connection.Company.Factories.VendorFactory.List();
		}

		public override objects.Vendor ProcessRecord(Vendor record)
		{
			// Cash account, purchase representative and expense account IDs become an empty string
			// when the lookup yields no ID. Balance, credit limit and discount percent are rounded
			// to two places, so 2.5678 becomes 2.57.
			objects.Vendor result = new objects.Vendor()
			{
				Key = record.Key.Guid.ToString(),
				Id = record.ID,
				Name = record.Name,
				IsInactive = record.IsInactive,
				AccountNumber = record.AccountNumber,
				Category = record.Category,
				Balance = Math.Round(record.Balance, 2),
				CustomFields = GetCustomFields(record.CustomFieldValues),
				LastInvoiceDate = record.LastInvoiceDate,
				LastInvoiceAmount = record.LastInvoiceAmount,
				LastPaymentDate = record.LastPaymentDate,
				LastPaymentAmount = record.LastPaymentAmount,
				ShipVia = record.ShipVia,
				UseEmailToDeliverForms = record.UseEmailToDeliverForms,
				ReplaceInventoryItemIDWithUPC = record.ReplaceInventoryItemIDWithUPC,
				ReplaceInventoryItemIDWithPartNumber = record.ReplaceInventoryItemIDWithPartNumber,
				PaymentMethod = record.PaymentMethod,
				CashAccountReference = (AccountLookup.FromReference(record.CashAccountReference).Id ?? string.Empty),
				Terms = new objects.PaymentTerms()
				{
					ChargeInterest = record.Terms.ChargeInterest,
					CreditLimit = Math.Round(record.Terms.CreditLimit, 2),
					DiscountDays = record.Terms.DiscountDays,
					DiscountPercent = Math.Round(record.Terms.DiscountPercent, 2),
					DueDays = record.Terms.DueDays,
					IsStandardTerms = record.Terms.IsStandardTerms,
					PaymentTimeFrame = record.Terms.PaymentTimeFrame,
					UseDiscounts = record.Terms.UseDiscounts
				},
				PaymentsContact = GetContact(record.PaymentsContact),
				ShipmentsContact = GetContact(record.ShipmentsContact),
				MailToContact = GetContact(record.MailToContact),
				Email = record.Email,
				PurchaseOrdersContact = GetContact(record.PurchaseOrdersContact),
				VendorSince = record.VendorSince,
				PurchaseRepresentativeReference = (EmployeeLookup.FromReference(record.PurchaseRepresentativeReference).Id ?? string.Empty),
				ExpenseAccountReference = (AccountLookup.FromReference(record.ExpenseAccountReference).Id ?? string.Empty),
				Form1099Type = record.Form1099Type,
				IncludePurchaseRepresentativeOnEmailedForms = record.IncludePurchaseRepresentativeOnEmailedForms,
				TaxIDNumber = record.TaxIDNumber,
				UsingPaymentDefaults = record.UsingPaymentDefaults,
				LastSavedAt = record.LastSavedAt
			};

			// Contacts already exported in one of the four role fields are skipped by comparing
			// Guid strings, so Contacts holds only the rest. This relies on the role contacts' Key
			// being in the same Guid string form.
			foreach (Contact item in record.Contacts)
			{
				if (item.Key.Guid.ToString() != result.PaymentsContact.Key
					&& item.Key.Guid.ToString() != result.ShipmentsContact.Key
					&& item.Key.Guid.ToString() != result.MailToContact.Key
					&& item.Key.Guid.ToString() != result.PurchaseOrdersContact.Key)
				{
					result.Contacts.Add(GetContact(item));
				}
			}

			// High-water mark: vendors saved at 9:00 and then 8:00 leave it at 9:00, whatever
			// order they arrive in.
			if (record.LastSavedAt > WorkingDateTimeModified) WorkingDateTimeModified = record.LastSavedAt;

			return result;
		}
	}
}
