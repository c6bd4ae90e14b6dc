/*
 * Exports customers by building each Customer object directly from the SDK record, without a base
 * mapping, then adding phone numbers and extra contacts. Connect adds a price level lookup to the
 * inherited employee and account lookups used here. As records pass through ProcessRecord,
 * WorkingDateTimeModified is raised to the latest LastSavedAt seen. After the loop it therefore
 * holds the newest save time among the processed customers.
 */
using System;
using Sage.Peachtree.API;
using Sage.Peachtree.API.Collections.Generic;
using Quaberia.ERP.Sage50USV2023_0.Extensions;
using Quaberia.ERP.Sage50USV2023_0.Lookups;

namespace Quaberia.ERP.Sage50USV2023_0.Tasks
{
    public class ExportCustomersRuntime : BaseExportCompanyRuntime<Customer, Objects.Customer>
    {
        private PriceLevelLookup m_PriceLevelLookup;

        ~ExportCustomersRuntime()
        {
            m_PriceLevelLookup = null;
        }

        public override bool Connect()
        {
            bool returnValue = base.Connect();
            if (returnValue)
            {
                // Built only after a successful base Connect because it needs Connection.Company.
                m_PriceLevelLookup = Connection.Company.PriceLevelLookup();
            }
            return returnValue;
        }

        /// <summary>
        /// The base runtime loads this list, applying any filter, before reading from it.
        /// </summary>
        public override EntityList<Customer> GetList()
        {
            return Connection.Company.Factories.CustomerFactory.List();
        }

        public override Objects.Customer ProcessRecord(Customer record)
        {
            // Amounts and percentages are rounded to two places; the two enum casts keep the
            // numeric value, so CustomerCreditStatusEnum and PaymentTimeFrameEnum must match the
            // SDK enums value for value.
            Objects.Customer quaberiaRecord = new Objects.Customer
            {
                Key = record.Key.Guid.ToString(),
                Id = record.ID,
                Name = record.Name,
                IsProspect = record.IsProspect,
                IsInactive = record.IsInactive,
                BillToContact = GetContact(record.BillToContact),
                ShipToContact = GetContact(record.ShipToContact),
                AccountNumber = record.AccountNumber,
                Category = record.Category,
                Balance = Math.Round(record.Balance, 2),
                CustomFields = GetCustomFields(record.CustomFieldValues),
                CustomerSince = record.CustomerSince,
                LastInvoiceDate = record.LastInvoiceDate,
                LastInvoiceAmount = Math.Round(record.LastInvoiceAmount, 2),
                AverageDaysToPayInvoices = record.AverageDaysToPayInvoices,
                LastPaymentDate = record.LastPaymentDate,
                LastPaymentAmount = Math.Round(record.LastPaymentAmount, 2),
                LastStatementDate = record.LastStatementDate,
                SalesRepresentativeReference = EmployeeLookup.FromReference(record.SalesRepresentativeReference).Id ?? string.Empty,
                UsualSalesAccountReference = AccountLookup.FromReference(record.UsualSalesAccountReference).Id ?? string.Empty,
                ShipVia = record.ShipVia,
                OpenPurchaseOrderNumber = record.OpenPurchaseOrderNumber,
                ResaleNumber = record.ResaleNumber,
                CashAccountReference = AccountLookup.FromReference(record.CashAccountReference).Id ?? string.Empty,
                LastSavedAt = record.LastSavedAt,
                PaymentMethod = record.PaymentMethod,
                PriceLevel = m_PriceLevelLookup.LookupName(record.PriceLevel),
                ReplaceInventoryItemIDWithPartNumber = record.ReplaceInventoryItemIDWithPartNumber,
                ReplaceInventoryItemIDWithUPC = record.ReplaceInventoryItemIDWithUPC,
                UseEmailToDeliverForms = record.UseEmailToDeliverForms,
                CreditStatus = (Objects.CustomerCreditStatusEnum)record.CreditStatus,
                Terms = new Objects.PaymentTerms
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
                Email = record.Email,
                WebSiteURL = record.WebSiteURL
            };

            foreach (PhoneNumber phoneNumber in record.PhoneNumbers)
            {
                // A null phone entry produces no exported number.
                if (phoneNumber == null)
                    continue;

                quaberiaRecord.PhoneNumbers.Add(GetPhoneNumber(phoneNumber));
            }

            // The bill-to and ship-to contacts already have their own fields, so contacts with
            // matching keys are skipped and each contact is exported once.
            foreach (Contact contact in record.Contacts)
            {
                // ?. turns a missing bill-to or ship-to contact into null, which no Guid string
                // equals, so nothing is skipped on that side.
                if (contact.Key.Guid.ToString() == quaberiaRecord.BillToContact?.Key || contact.Key.Guid.ToString() == quaberiaRecord.ShipToContact?.Key)
                    continue;

                quaberiaRecord.Contacts.Add(GetContact(contact));
            }

            // Keeps a running maximum: records saved at T1, T3, then T2, with T1 < T2 < T3, leave
            // it at T3.
            if (record.LastSavedAt > WorkingDateTimeModified)
            {
                WorkingDateTimeModified = record.LastSavedAt;
            }

            return quaberiaRecord;
        }

        /// <summary>
        /// Maps the SDK phone kind onto the exported kind pair by pair; any SDK kind without a case
        /// keeps NotUsed, so such a number is still exported.
        /// </summary>
        internal Objects.PhoneNumber GetPhoneNumber(Sage.Peachtree.API.PhoneNumber phoneNumber)
        {
            Objects.PhoneNumberKind enumValue = Objects.PhoneNumberKind.NotUsed;

            switch (phoneNumber.Key)
            {
                case Sage.Peachtree.API.PhoneNumberKind.Number1:
                    enumValue = Objects.PhoneNumberKind.PhoneNumber1;
                    break;
                case Sage.Peachtree.API.PhoneNumberKind.Number2:
                    enumValue = Objects.PhoneNumberKind.PhoneNumber2;
                    break;
                case Sage.Peachtree.API.PhoneNumberKind.Fax1:
                    enumValue = Objects.PhoneNumberKind.Fax1;
                    break;
                case Sage.Peachtree.API.PhoneNumberKind.Fax2:
                    enumValue = Objects.PhoneNumberKind.Fax2;
                    break;
                case Sage.Peachtree.API.PhoneNumberKind.Mobile1:
                    enumValue = Objects.PhoneNumberKind.Mobile1;
                    break;
                case Sage.Peachtree.API.PhoneNumberKind.Mobile2:
                    enumValue = Objects.PhoneNumberKind.Mobile2;
                    break;
            }

            return new Objects.PhoneNumber
            {
                Key = enumValue,
                Number = phoneNumber.Number
            };
        }
    }
}
