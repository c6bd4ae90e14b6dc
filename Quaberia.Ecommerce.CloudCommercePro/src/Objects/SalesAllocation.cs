/*
 * Represents a sales allocation and converts it both ways with the transaction service's
 * SalesAllocation, taking its shared money and reference fields from Financial. It links one
 * invoice, credit note, payment and receipt. The constructor creates an empty one of each, and a
 * linked document counts as present only when its ID is above zero. Both conversions carry a
 * linked document across only when it passes that test. Each ShouldSerialize method applies the
 * same test, so the empty placeholders stay out of output. Both directions also map custom fields
 * through SerializeHelper.
 */
using Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService;
using Quaberia.Ecommerce.CloudCommercePro.Helpers;
using SL = Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService;
using System.Xml.Serialization;

namespace Quaberia.Ecommerce.CloudCommercePro.Objects
{
    public class SalesAllocation : Financial
    {
        /// <summary>
        /// Each linked document starts with ID zero, so these properties are never null after
        /// construction and the ID test treats every placeholder as absent.
        /// </summary>
        public SalesAllocation()
        {
            this.SalesInvoice = new SalesInvoice();
            this.SalesCreditNote = new SalesCreditNote();
            this.SalesPayment = new SalesPayment();
            this.SalesReceipt = new SalesReceipt();
        }

        #region Standard Properties

        public SalesInvoice SalesInvoice { get; set; }
        public SalesCreditNote SalesCreditNote { get; set; }
        public SalesPayment SalesPayment { get; set; }
        public SalesReceipt SalesReceipt { get; set; }

        #endregion

        #region Serialization Helpers

        /// <summary>
        /// Example: the default invoice from the constructor has ID 0, so this returns false and no
        /// SalesInvoice element is written; once an invoice with ID 42 is attached it returns true.
        /// </summary>
        public bool ShouldSerializeSalesInvoice()
        {
            return this.SalesInvoice != null && this.SalesInvoice.ID > 0;
        }
        #endregion

        #region Serialization Helpers

        public bool ShouldSerializeSalesCreditNote()
        {
            return this.SalesCreditNote != null && this.SalesCreditNote.ID > 0;
        }
        #endregion

        #region Serialization Helpers

        public bool ShouldSerializeSalesReceipt()
        {
            return this.SalesReceipt != null && this.SalesReceipt.ID > 0;
        }
        #endregion

        #region Serialization Helpers

        public bool ShouldSerializeSalesPayment()
        {
            return this.SalesPayment != null && this.SalesPayment.ID > 0;
        }
        #endregion

        #region Conversion Operators

        /// <summary>
        /// A null service allocation yields a new allocation holding only constructor defaults, not
        /// null, so callers can always read the result.
        /// </summary>
        public static implicit operator SalesAllocation(SL.SalesAllocation apiAllocation)
        {
            var o = new SalesAllocation();
            if(apiAllocation != null)
            {
                o.ID = apiAllocation.ID;
                o.Date = apiAllocation.Date;
                o.CustomerID = apiAllocation.CustomerID;
                o.SageAccountRef = apiAllocation.SageAccountRef;
                o.CustomerName = apiAllocation.CustomerName;

                o.transactionType = apiAllocation.transactionType;

                o.SalesChannelID = apiAllocation.SalesChannelID;
                o.SalesChannel = apiAllocation.SalesChannel;
                o.BankNominal = apiAllocation.BankNominal;
                o.SalesNominal = apiAllocation.SalesNominal;
                o.Amount = apiAllocation.Amount;
                o.CurrencyCode = apiAllocation.CurrencyCode;
                o.AccountingPrimaryReference = apiAllocation.AccountingPrimaryReference;
                o.AccountingSecondaryReference = apiAllocation.AccountingSecondaryReference;

                // Assigning the service invoice runs SalesInvoice's implicit operator and stores a
                // newly built invoice; when the check fails, the empty placeholder from the
                // constructor stays in place.
                if(apiAllocation.SalesInvoice != null && apiAllocation.SalesInvoice.ID > 0)
                {
                    o.SalesInvoice = apiAllocation.SalesInvoice;
                }

                // Runs SalesCreditNote's implicit operator in the same way, which also converts
                // the credit note's line items.
                if (apiAllocation.SalesCreditNote != null && apiAllocation.SalesCreditNote.ID > 0)
                {
                    o.SalesCreditNote = apiAllocation.SalesCreditNote;
                }

                if (apiAllocation.SalesPayment != null && apiAllocation.SalesPayment.ID > 0)
                {
                    o.SalesPayment = apiAllocation.SalesPayment;
                }

                if (apiAllocation.SalesReceipt != null && apiAllocation.SalesReceipt.ID > 0)
                {
                    o.SalesReceipt = apiAllocation.SalesReceipt;
                }

                // Custom fields are mapped last, once the target already holds all of its plain
                // fields and linked documents.
                SerializeHelper<SalesAllocation>.MapCustomFieldsFromCloudCommercePro(apiAllocation, o);
            }
            return o;
        }

        /// <summary>
        /// Builds a new service allocation from this one; any linked document whose ID is zero or
        /// less is simply not assigned, instead of being sent as an empty record.
        /// </summary>
        public static implicit operator SL.SalesAllocation(SalesAllocation allocation)
        {
            var o = new SL.SalesAllocation();

            if(o != null)
            {
                o.ID = allocation.ID;
                o.Date = allocation.Date;
                o.CustomerID = allocation.CustomerID;
                o.SageAccountRef = allocation.SageAccountRef;
                o.CustomerName = allocation.CustomerName;

                o.transactionType = allocation.transactionType;

                o.SalesChannelID = allocation.SalesChannelID;
                o.SalesChannel = allocation.SalesChannel;
                o.BankNominal = allocation.BankNominal;
                o.SalesNominal = allocation.SalesNominal;
                o.Amount = allocation.Amount;
                o.CurrencyCode = allocation.CurrencyCode;
                o.AccountingPrimaryReference = allocation.AccountingPrimaryReference;
                o.AccountingSecondaryReference = allocation.AccountingSecondaryReference;

                if (allocation.SalesInvoice != null && allocation.SalesInvoice.ID > 0)
                {
                    // Runs SalesInvoice's implicit conversion to the service type, so the service
                    // object gets a newly built invoice rather than this one.
                    o.SalesInvoice = allocation.SalesInvoice;
                }

                if (allocation.SalesCreditNote != null && allocation.SalesCreditNote.ID > 0)
                {
                    o.SalesCreditNote = allocation.SalesCreditNote;
                }

                if (allocation.SalesPayment != null && allocation.SalesPayment.ID > 0)
                {
                    o.SalesPayment = allocation.SalesPayment;
                }

                if (allocation.SalesReceipt != null && allocation.SalesReceipt.ID > 0)
                {
                    o.SalesReceipt = allocation.SalesReceipt;
                }

                // The library object is passed first here, the reverse of the argument order used
                // when reading from the service.
                SerializeHelper<SalesAllocation>.MapCustomFieldsToCloudCommercePro(allocation, o);
            }


            return o;
        }

        #endregion
    }
}
