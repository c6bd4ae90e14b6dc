/*
 * Merges and counts the twenty-two event lists of FinancialEvents, with null lists handled on both
 * sides. AddRange changes only its first argument: it replaces each null list there with an empty
 * one, then appends the matching list of the second object through a private generic helper that
 * skips null sources. Count adds up the lengths of the same twenty-two lists, so after a merge the
 * first object's Count equals the two objects' counts taken before it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaberia.Ecommerce.AmazonSellerCentral.Model.Finances;

namespace Quaberia.Ecommerce.AmazonSellerCentral.Extensions
{
    public static class FinancialEventsExtensions
    {
        /// <summary>
        /// fe1 must not be null, because its properties are read without a check and a null fe1
        /// throws on the first one.
        /// </summary>
        public static void AddRange(this FinancialEvents fe1, FinancialEvents fe2)
        {
            // A null fe2 returns at once and leaves fe1 exactly as it was, including any lists
            // that are still null.
            if (fe2 is not null)
            {
                // Every null list on fe1 becomes an empty list before any copying, because the
                // helper calls AddRange on the target without a null check. After a merge with a
                // non-null fe2, all twenty-two lists on fe1 are non-null even where fe2 had
                // nothing to add.
                if (fe1.ShipmentEventList is null)
                    fe1.ShipmentEventList = new List<ShipmentEvent>();
                // The refund, guarantee claim and chargeback lists hold ShipmentEvent items, so
                // they are created with that element type.
                if (fe1.RefundEventList is null)
                    fe1.RefundEventList = new List<ShipmentEvent>();
                if (fe1.GuaranteeClaimEventList is null)
                    fe1.GuaranteeClaimEventList = new List<ShipmentEvent>();
                if (fe1.ChargebackEventList is null)
                    fe1.ChargebackEventList = new List<ShipmentEvent>();
                if (fe1.PayWithAmazonEventList is null)
                    fe1.PayWithAmazonEventList = new List<PayWithAmazonEvent>();
                if (fe1.ServiceProviderCreditEventList is null)
                    fe1.ServiceProviderCreditEventList = new List<SolutionProviderCreditEvent>();
                if (fe1.RetrochargeEventList is null)
                    fe1.RetrochargeEventList = new List<RetrochargeEvent>();
                if (fe1.RentalTransactionEventList is null)
                    fe1.RentalTransactionEventList = new List<RentalTransactionEvent>();
                if (fe1.ProductAdsPaymentEventList is null)
                    fe1.ProductAdsPaymentEventList = new List<ProductAdsPaymentEvent>();
                if (fe1.ServiceFeeEventList is null)
                    fe1.ServiceFeeEventList = new List<ServiceFeeEvent>();
                if (fe1.SellerDealPaymentEventList is null)
                    fe1.SellerDealPaymentEventList = new List<SellerDealPaymentEvent>();
                if (fe1.DebtRecoveryEventList is null)
                    fe1.DebtRecoveryEventList = new List<DebtRecoveryEvent>();
                if (fe1.LoanServicingEventList is null)
                    fe1.LoanServicingEventList = new List<LoanServicingEvent>();
                if (fe1.AdjustmentEventList is null)
                    fe1.AdjustmentEventList = new List<AdjustmentEvent>();
                if (fe1.SAFETReimbursementEventList is null)
                    fe1.SAFETReimbursementEventList = new List<SAFETReimbursementEvent>();
                if (fe1.SellerReviewEnrollmentPaymentEventList is null)
                    fe1.SellerReviewEnrollmentPaymentEventList = new List<SellerReviewEnrollmentPaymentEvent>();
                if (fe1.FBALiquidationEventList is null)
                    fe1.FBALiquidationEventList = new List<FBALiquidationEvent>();
                if (fe1.CouponPaymentEventList is null)
                    fe1.CouponPaymentEventList = new List<CouponPaymentEvent>();
                if (fe1.ImagingServicesFeeEventList is null)
                    fe1.ImagingServicesFeeEventList = new List<ImagingServicesFeeEvent>();
                if (fe1.NetworkComminglingTransactionEventList is null)
                    fe1.NetworkComminglingTransactionEventList = new List<NetworkComminglingTransactionEvent>();
                if (fe1.AffordabilityExpenseEventList is null)
                    fe1.AffordabilityExpenseEventList = new List<AffordabilityExpenseEvent>();
                // The reversal list holds AffordabilityExpenseEvent items, the same element type
                // as the expense list above it.
                if (fe1.AffordabilityExpenseReversalEventList is null)
                    fe1.AffordabilityExpenseReversalEventList = new List<AffordabilityExpenseEvent>();

                // Within each list, fe2's events keep their order and follow fe1's existing ones.
                // For example, fe1 with 2 shipment events and fe2 with 3 leaves fe1 with 5: its
                // own two, then fe2's three. Duplicates are not detected, so merging the same fe2
                // twice adds its events twice.
                AddRange(fe1.ShipmentEventList, fe2.ShipmentEventList);
                AddRange(fe1.RefundEventList, fe2.RefundEventList);
                AddRange(fe1.GuaranteeClaimEventList, fe2.GuaranteeClaimEventList);
                AddRange(fe1.ChargebackEventList, fe2.ChargebackEventList);
                AddRange(fe1.PayWithAmazonEventList, fe2.PayWithAmazonEventList);
                AddRange(fe1.ServiceProviderCreditEventList, fe2.ServiceProviderCreditEventList);
                AddRange(fe1.RetrochargeEventList, fe2.RetrochargeEventList);
                AddRange(fe1.RentalTransactionEventList, fe2.RentalTransactionEventList);
                AddRange(fe1.ProductAdsPaymentEventList, fe2.ProductAdsPaymentEventList);
                AddRange(fe1.ServiceFeeEventList, fe2.ServiceFeeEventList);
                AddRange(fe1.SellerDealPaymentEventList, fe2.SellerDealPaymentEventList);
                AddRange(fe1.DebtRecoveryEventList, fe2.DebtRecoveryEventList);
                AddRange(fe1.LoanServicingEventList, fe2.LoanServicingEventList);
                AddRange(fe1.AdjustmentEventList, fe2.AdjustmentEventList);
                AddRange(fe1.SAFETReimbursementEventList, fe2.SAFETReimbursementEventList);
                AddRange(fe1.SellerReviewEnrollmentPaymentEventList, fe2.SellerReviewEnrollmentPaymentEventList);
                AddRange(fe1.FBALiquidationEventList, fe2.FBALiquidationEventList);
                AddRange(fe1.CouponPaymentEventList, fe2.CouponPaymentEventList);
                AddRange(fe1.ImagingServicesFeeEventList, fe2.ImagingServicesFeeEventList);
                AddRange(fe1.NetworkComminglingTransactionEventList, fe2.NetworkComminglingTransactionEventList);
                AddRange(fe1.AffordabilityExpenseEventList, fe2.AffordabilityExpenseEventList);
                AddRange(fe1.AffordabilityExpenseReversalEventList, fe2.AffordabilityExpenseReversalEventList);
            }
        }

        /// <summary>
        /// Shared by all twenty-two copies. addTo must be non-null, which the setup in the public
        /// AddRange ensures, while a null add is treated as an empty list.
        /// </summary>
        private static void AddRange<T>(List<T> addTo, List<T> add)
        {
            // List.AddRange appends the items of add without changing add itself.
            if (add is not null)
                addTo.AddRange(add);
        }

        /// <summary>
        /// Returns the total number of events across fe's lists, calling the LINQ Count() on each
        /// one. fe itself must not be null. Because the merge always gives fe1 non-null lists,
        /// counting fe1 after a merge never relies on the null fallback.
        /// </summary>
        public static int Count(this FinancialEvents fe)
        {
            // The sum of the events across all lists; a null list counts as 0. For example, an
            // empty ShipmentEventList and a RefundEventList of 3 events give 3.
            return
                (fe.ShipmentEventList?.Count() ?? 0) +
                (fe.RefundEventList?.Count() ?? 0) +
                (fe.GuaranteeClaimEventList?.Count() ?? 0) +
                (fe.ChargebackEventList?.Count() ?? 0) +
                (fe.PayWithAmazonEventList?.Count() ?? 0) +
                (fe.ServiceProviderCreditEventList?.Count() ?? 0) +
                (fe.RetrochargeEventList?.Count() ?? 0) +
                (fe.RentalTransactionEventList?.Count() ?? 0) +
                (fe.ProductAdsPaymentEventList?.Count() ?? 0) +
                (fe.ServiceFeeEventList?.Count() ?? 0) +
                (fe.SellerDealPaymentEventList?.Count() ?? 0) +
                (fe.DebtRecoveryEventList?.Count() ?? 0) +
                (fe.LoanServicingEventList?.Count() ?? 0) +
                (fe.AdjustmentEventList?.Count() ?? 0) +
                (fe.SAFETReimbursementEventList?.Count() ?? 0) +
                (fe.SellerReviewEnrollmentPaymentEventList?.Count() ?? 0) +
                (fe.FBALiquidationEventList?.Count() ?? 0) +
                (fe.CouponPaymentEventList?.Count() ?? 0) +
                (fe.ImagingServicesFeeEventList?.Count() ?? 0) +
                (fe.NetworkComminglingTransactionEventList?.Count() ?? 0) +
                (fe.AffordabilityExpenseEventList?.Count() ?? 0) +
                (fe.AffordabilityExpenseReversalEventList?.Count() ?? 0);
        }
    }
}
