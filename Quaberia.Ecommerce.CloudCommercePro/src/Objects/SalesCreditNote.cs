/*
 * Represents a sales credit note with its line items and allocations, and converts it both ways
 * with the transaction service's SalesCreditNote. Line items pass through
 * SalesCreditNoteItemList's implicit operators in both directions, so each item is rebuilt as the
 * other side's type. The Allocations array is the service's own SageAllocation type and is handed
 * across as is. Reading from the service also maps custom fields through SerializeHelper.
 */
using Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService;
using Quaberia.Ecommerce.CloudCommercePro.Helpers;
using SL = Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService;
using System.Xml.Serialization;

namespace Quaberia.Ecommerce.CloudCommercePro.Objects
{
    public class SalesCreditNote : Financial
    {
        /// <summary>
        /// After a conversion from the service this is never null, because a null or empty
        /// PaymentItem array becomes an empty list.
        /// </summary>
        public SalesCreditNoteItemList LineItems { get; set; }

        /// <summary>
        /// Holds the service's SageAllocation array directly; both conversions pass the same array
        /// reference across instead of building a copy.
        /// </summary>
        public SageAllocation[] Allocations { get; set; }



        /// <summary>
        /// A null service credit note gives a new SalesCreditNote with default fields instead of
        /// null, which is how SalesCreditNoteList turns a null element into an empty credit note.
        /// </summary>
        public static implicit operator SalesCreditNote(SL.SalesCreditNote salesCredit)
        {
            var o = new SalesCreditNote();

            if(salesCredit != null)
            {
                o.ID = salesCredit.ID;
                o.Date = salesCredit.Date;
                o.CustomerID = salesCredit.CustomerID;
                o.SageAccountRef = salesCredit.SageAccountRef;
                o.CustomerName = salesCredit.CustomerName;
                o.transactionType = salesCredit.transactionType;

                o.SalesChannelID = salesCredit.SalesChannelID;
                o.SalesChannel = salesCredit.SalesChannel;
                o.BankNominal = salesCredit.BankNominal;
                o.SalesNominal = salesCredit.SalesNominal;
                o.CarriageNominal = salesCredit.CarriageNominal;
                o.CarriageNet = salesCredit.CarriageNet;
                o.CarriageVat = salesCredit.CarriageVat;
                o.Carriage = salesCredit.Carriage;
                o.NetAmount = salesCredit.NetAmount;
                o.VatAmount = salesCredit.VatAmount;
                o.Amount = salesCredit.Amount;
                // Converts through SalesCreditNoteItemList, so each PaymentItem becomes a new
                // SalesCreditNoteItem with its own custom fields mapped.
                o.LineItems = salesCredit.LineItems;
                o.Allocations = salesCredit.Allocations;
                o.CurrencyCode = salesCredit.CurrencyCode;
                o.AccountingPrimaryReference = salesCredit.AccountingPrimaryReference;
                o.AccountingSecondaryReference = salesCredit.AccountingSecondaryReference;

                SerializeHelper<SalesCreditNote>.MapCustomFieldsFromCloudCommercePro(salesCredit, o);
            }

            return o;
        }

        /// <summary>
        /// Builds a new service credit note from the plain fields; LineItems goes back through the
        /// list operator and becomes an empty PaymentItem array when the list is null or has no
        /// entries.
        /// </summary>
        public static implicit operator SL.SalesCreditNote(SalesCreditNote salesCreditNote)
        {
            var o = new SL.SalesCreditNote();

            if(o != null)
            {
                o.ID = salesCreditNote.ID;
                o.Date = salesCreditNote.Date;
                o.CustomerID = salesCreditNote.CustomerID;
                o.SageAccountRef = salesCreditNote.SageAccountRef;
                o.CustomerName = salesCreditNote.CustomerName;
                o.transactionType = salesCreditNote.transactionType;

                o.SalesChannelID = salesCreditNote.SalesChannelID;
                o.SalesChannel = salesCreditNote.SalesChannel;
                o.BankNominal = salesCreditNote.BankNominal;
                o.SalesNominal = salesCreditNote.SalesNominal;
                o.CarriageNominal = salesCreditNote.CarriageNominal;
                o.CarriageNet = salesCreditNote.CarriageNet;
                o.CarriageVat = salesCreditNote.CarriageVat;
                o.Carriage = salesCreditNote.Carriage;
                o.NetAmount = salesCreditNote.NetAmount;
                o.VatAmount = salesCreditNote.VatAmount;
                o.Amount = salesCreditNote.Amount;
                o.LineItems = salesCreditNote.LineItems;
                o.Allocations = salesCreditNote.Allocations;
                o.CurrencyCode = salesCreditNote.CurrencyCode;
                o.AccountingPrimaryReference = salesCreditNote.AccountingPrimaryReference;
                o.AccountingSecondaryReference = salesCreditNote.AccountingSecondaryReference;
            }

            return o;
        }
    }
}
