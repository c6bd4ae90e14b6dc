/*
 * Exports Sage 50 US customers. After connecting, the runtime adds a price level lookup to the
 * base company lookups, then maps each customer into an Objects.Customer. The mapping covers
 * scalar fields, amounts rounded to two decimals, payment terms, custom fields, phone numbers, and
 * contacts other than the bill-to and ship-to ones. Each record also raises
 * WorkingDateTimeModified to the latest LastSavedAt seen.
 */
using Sage.Peachtree.API;
using Sage.Peachtree.API.Collections.Generic;
using System;
using Quaberia.ERP.Sage50US.Extensions;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.ERP.Sage50US.Lookups;
using System.Runtime.Remoting.Messaging;

namespace Quaberia.ERP.Sage50US.Tasks
{
    public class ExportCustomersRuntime : BaseExportCompanyRuntime<Customer, Objects.Customer>
    {
        ~ExportCustomersRuntime()
        {
            m_PriceLevelLookup = null;
        }

        public override bool Connect()
        {
            var connected = base.Connect();
            if (connected)
            {
                // Needed by ProcessRecord to turn the customer's price level into a name; it is
                // set only when the base connect succeeds.
                m_PriceLevelLookup = Connection.Company.PriceLevelLookup();
            }
            return connected;
        }

        private PriceLevelLookup m_PriceLevelLookup = null;

        public override EntityList<Customer> GetList()
        {
            return Connection.Company.Factories.CustomerFactory.List();
        }

        public override Objects.Customer ProcessRecord(Customer record)
        {
            // Key is the SDK key's Guid in string form, while Id holds the customer's ID; amounts
            // and the credit limit and discount percent are rounded to two decimals, e.g. 99.999
            // becomes 100.00.
            Objects.Customer quaberiaRecord = new Objects.Customer()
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
                CreditStatus = record.CreditStatus,
                Terms = new Objects.PaymentTerms()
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
                Email = record.Email,
                WebSiteURL = record.WebSiteURL,
            };

            // Null entries in the phone collection are skipped.
            foreach(PhoneNumber phoneNumber in record.PhoneNumbers)
            {
                if(phoneNumber != null)
                {
                    quaberiaRecord.PhoneNumbers.Add(GetPhoneNumber(phoneNumber));
                }
            }

            foreach(Sage.Peachtree.API.Contact contact in record.Contacts)
            {
                // Contacts already mapped as bill-to or ship-to are matched by Guid string against
                // their Key and left out, so they appear once; a null bill-to or ship-to gives
                // null through ?., which never equals a Guid string, so nothing is excluded on
                // that side.
                if(contact.Key.Guid.ToString() != quaberiaRecord.BillToContact?.Key &&
                    contact.Key.Guid.ToString() != quaberiaRecord.ShipToContact?.Key)
                {
                    quaberiaRecord.Contacts.Add(GetContact(contact));
                }
            }

            // Keeps the latest save time seen: records saved at 10:00, 12:00 then 11:00 leave it
            // at 12:00.
            if (record.LastSavedAt > WorkingDateTimeModified) WorkingDateTimeModified = record.LastSavedAt;
            return quaberiaRecord;
        }

        /// <summary>
        /// Maps the SDK phone kind to the export kind; a kind with no case here becomes NotUsed,
        /// but its number is still exported.
        /// </summary>
        internal Objects.PhoneNumber GetPhoneNumber(Sage.Peachtree.API.PhoneNumber phoneNumber)
        {
            var phoneNumberKind = Objects.PhoneNumberKind.NotUsed;
            switch (phoneNumber.Key)
            {
                case Sage.Peachtree.API.PhoneNumberKind.WorkPhone1:
                    phoneNumberKind = Objects.PhoneNumberKind.PhoneNumber1;
                    break;
                case Sage.Peachtree.API.PhoneNumberKind.WorkPhone2:
                    phoneNumberKind = Objects.PhoneNumberKind.PhoneNumber2;
                    break;
                case Sage.Peachtree.API.PhoneNumberKind.Fax1:
                    phoneNumberKind = Objects.PhoneNumberKind.Fax1;
                    break;
                case Sage.Peachtree.API.PhoneNumberKind.Fax2:
                    phoneNumberKind = Objects.PhoneNumberKind.Fax2;
                    break;
                case Sage.Peachtree.API.PhoneNumberKind.Mobile1:
                    phoneNumberKind = Objects.PhoneNumberKind.Mobile1;
                    break;
                case Sage.Peachtree.API.PhoneNumberKind.Mobile2:
                    phoneNumberKind = Objects.PhoneNumberKind.Mobile2;
                    break;
                default:
                    break;
            }
            return new Objects.PhoneNumber()
            {
                Key = phoneNumberKind,
                Number = phoneNumber.Number
            };
        }
    }
}
