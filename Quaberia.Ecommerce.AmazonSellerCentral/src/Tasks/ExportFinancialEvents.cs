/*
 * Reads one page of financial events at a time for the finance export base class, tracks the
 * latest posting date across all of the page's event lists, and adds the page's events to Records.
 * The constructor passes "financial_events" to the base class, and GetRootElementName answers the
 * base class with a fixed name. ProcessFinancialEvents is the per-page callback; the highestDate
 * it updates by reference belongs to the caller, so the caller decides what is done with the
 * result.
 */
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Ecommerce.AmazonSellerCentral.Api;
using Quaberia.Ecommerce.AmazonSellerCentral.Extensions;
using Quaberia.Ecommerce.AmazonSellerCentral.Model.Finances;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quaberia.Ecommerce.AmazonSellerCentral.Tasks
{
    [HelpLink("amazon-seller-central/export-financial-events.html")]
    [Serializable]
    [Task("Export Financial Events", "Workflow")]
    public class ExportFinancialEvents : BaseFinanceExportTask<FinancialEvents>
    {
        /// <summary>
        /// Name is set after the base constructor has run, so it replaces any name the base class
        /// may have assigned.
        /// </summary>
        public ExportFinancialEvents() : base("financial_events")
        {
            this.Name = "Export Financial Events";
        }

        /// <summary>
        /// Returns a fixed name, the same as the FinancialEvents model type, whenever the base
        /// class asks for the root element name.
        /// </summary>
        protected override string GetRootElementName()
        {
            return "FinancialEvents";
        }

        protected override void ProcessFinancialEvents(FinancialEvents financialEvents, ref DateTime highestDate)
        {
            // Every call receives the same highestDate by reference, so each call starts from the
            // value the previous one left, and after the last call it covers every list. Each
            // list's events are read through the selector passed with it.
            UpdateWithHighestModifiedDate(financialEvents.AdjustmentEventList, financialEvent => financialEvent.PostedDate, ref highestDate);
            UpdateWithHighestModifiedDate(financialEvents.AffordabilityExpenseEventList, financialEvent => financialEvent.PostedDate, ref highestDate);
            UpdateWithHighestModifiedDate(financialEvents.AffordabilityExpenseReversalEventList, financialEvent => financialEvent.PostedDate, ref highestDate);
            UpdateWithHighestModifiedDate(financialEvents.ChargebackEventList, financialEvent => financialEvent.PostedDate, ref highestDate);
            UpdateWithHighestModifiedDate(financialEvents.CouponPaymentEventList, financialEvent => financialEvent.PostedDate, ref highestDate);
            UpdateWithHighestModifiedDate(financialEvents.FBALiquidationEventList, financialEvent => financialEvent.PostedDate, ref highestDate);
            UpdateWithHighestModifiedDate(financialEvents.GuaranteeClaimEventList, financialEvent => financialEvent.PostedDate, ref highestDate);
            UpdateWithHighestModifiedDate(financialEvents.ImagingServicesFeeEventList, financialEvent => financialEvent.PostedDate, ref highestDate);
            UpdateWithHighestModifiedDate(financialEvents.NetworkComminglingTransactionEventList, financialEvent => financialEvent.PostedDate, ref highestDate);

            UpdateWithHighestModifiedDate(financialEvents.ProductAdsPaymentEventList, financialEvent => financialEvent.PostedDate, ref highestDate);
            UpdateWithHighestModifiedDate(financialEvents.RefundEventList, financialEvent => financialEvent.PostedDate, ref highestDate);
            UpdateWithHighestModifiedDate(financialEvents.RentalTransactionEventList, financialEvent => financialEvent.PostedDate, ref highestDate);
            UpdateWithHighestModifiedDate(financialEvents.RetrochargeEventList, financialEvent => financialEvent.PostedDate, ref highestDate);
            UpdateWithHighestModifiedDate(financialEvents.SAFETReimbursementEventList, financialEvent => financialEvent.PostedDate, ref highestDate);
            UpdateWithHighestModifiedDate(financialEvents.SellerDealPaymentEventList, financialEvent => financialEvent.PostedDate, ref highestDate);
            UpdateWithHighestModifiedDate(financialEvents.SellerReviewEnrollmentPaymentEventList, financialEvent => financialEvent.PostedDate, ref highestDate);
            UpdateWithHighestModifiedDate(financialEvents.ShipmentEventList, financialEvent => financialEvent.PostedDate, ref highestDate);
            // Pay With Amazon events are the one list read through TransactionPostedDate instead
            // of PostedDate, so any list added here must use the date field its own event type
            // carries.
            UpdateWithHighestModifiedDate(financialEvents.PayWithAmazonEventList, financialEvent => financialEvent.TransactionPostedDate, ref highestDate);

            // The page's events are merged into the one record, so InCount counts the events of
            // every list merged so far.
            Records.AddRange(financialEvents);
            InCount = Records.Count();
        }
    }
}
