/*
 * Turns the refund events in a batch of Amazon financial events into Finance records, one record
 * per refund whose marketplace is enabled. Each record gets one item per shipment item and per
 * shipment item adjustment, and the record total is the sum of the item totals. Records are
 * appended to Records and counted in InCount. The caller's highest posted date is passed by
 * reference and moved forward as later refunds are seen. ExportDetailed decides whether items and
 * PostedDate stay on each record or only a summary total is kept.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.AmazonSellerCentral.Objects;
using Quaberia.Ecommerce.AmazonSellerCentral.Model.Finances;
using Quaberia.Ecommerce.AmazonSpApi.Objects;

namespace Quaberia.Ecommerce.AmazonSellerCentral.Tasks
{
    [TaskAttribute("Export Refunds", "Workflow")]
    [HelpLink("amazon-seller-central/export-refunds.html")]
    [Serializable]
    public class ExportRefunds : BaseFinanceExportTask<List<Finance>>
    {
        /// <summary>
        /// Defaults to true in the constructor. When false, each refund still produces a record
        /// with its Total, but its items are cleared and PostedDate is left unset.
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Export Detailed")]
        [Description("Set to true to export more detailed information from Amazon.")]
        public bool ExportDetailed { get; set; }

        public ExportRefunds() : base("refunds")
        {
            Name = "Export Refunds";

            ExportDetailed = true;
        }

        protected override string GetRootElementName()
        {
            return "Finances";
        }

        protected override void ProcessFinancialEvents(FinancialEvents financialEvents,
            ref DateTime highestDate)
        {
            // A null batch or a batch with no refund list adds nothing and leaves highestDate
            // unchanged.
            if (financialEvents?.RefundEventList != null)
            {
                foreach (ShipmentEvent refund in financialEvents.RefundEventList)
                {
                    // A refund with no marketplace name gives a null enum here and is skipped by
                    // the check below.
                    MarketplaceEnum? marketplace = refund.MarketplaceName?.MarketplaceNameToMarketplaceEnum();

                    // Refunds that are skipped here do not count toward InCount and do not move
                    // highestDate.
                    if (marketplace.HasValue && Marketplaces.IsEnabled(marketplace.Value))
                    {
                        Finance finance = new Finance
                                              {
                                                  AmazonOrderId = refund.AmazonOrderId,
                                                  FinanceType = FinanceTypeEnum.Refund,
                                                  MarketplaceName = refund.MarketplaceName,
                                                  Marketplace = marketplace.Value
                                              };

                        // Charges and adjustments are merged into one list so both become
                        // FinanceItems the same way; a null list on either side just contributes
                        // nothing.
                        List<ShipmentItem> shipmentItems = new List<ShipmentItem>();

                        if (refund.ShipmentItemList != null)
                        {
                            shipmentItems.AddRange(refund.ShipmentItemList);
                        }

                        if (refund.ShipmentItemAdjustmentList != null)
                        {
                            shipmentItems.AddRange(refund.ShipmentItemAdjustmentList);
                        }

                        foreach (ShipmentItem shipmentItem in shipmentItems)
                        {
                            // An item with no shipped quantity is exported with a quantity of zero.
                            FinanceItem item = new FinanceItem(shipmentItem.OrderItemId,
                                                               shipmentItem.SellerSKU,
                                                               (double)(shipmentItem.QuantityShipped ?? 0),
                                                               CalculateTotal(shipmentItem));
                            finance.FinanceItems.Add(item);
                        }

                        // The total is summed before the items may be cleared below, so summary
                        // mode still keeps the full refund amount.
                        finance.Total = finance.FinanceItems.Sum(item => item.Total);

                        // Only the detailed export sets PostedDate on the record, so the high
                        // water date is taken from the refund in both modes.
                        if (ExportDetailed)
                        {
                            finance.PostedDate = refund.PostedDate;
                        }
                        else
                        {
                            finance.FinanceItems.Clear();
                        }

                        // A refund with no posted date leaves highestDate as it is; the value only
                        // ever moves forward, never back.
                        if (refund.PostedDate.HasValue)
                        {
                            if (refund.PostedDate.Value > highestDate)
                            {
                                highestDate = refund.PostedDate.Value;
                            }
                        }

                        Records.Add(finance);
                        InCount++;
                    }
                }
            }
        }

        /// <summary>
        /// Adds up the refunded amount of one item: only charge adjustments whose amount parses as
        /// a negative invariant-culture number are kept, each is negated and summed, and the sum is
        /// rounded to two places with Math.Round's default banker's rounding. For amounts "-12.50",
        /// "-2.25" and "5.00", the positive charge is dropped and the result is 12.50 + 2.25 =
        /// 14.75. Amounts that fail to parse are filtered out by the Where clause.
        /// </summary>
        private double CalculateTotal(ShipmentItem item)
        {
            return Math.Round(item.ItemChargeAdjustmentList
                                  .Where(i => double.TryParse(i.ChargeAmount.CurrencyAmount, NumberStyles.Float, CultureInfo.InvariantCulture, out double value) && value < 0)
                                  .Select(c =>
                                      {
                                          if (double.TryParse(c.ChargeAmount.CurrencyAmount, NumberStyles.Float, CultureInfo.InvariantCulture, out double value))
                                          {
                                              return value * -1;
                                          }
                                          return 0d;
                                      }).Sum(), 2);
        }
    }
}
