/*
 * Turns the shipment events in Amazon financial events into commission records, one per shipment,
 * keeping only shipments whose marketplace is enabled in the task settings. Each record lists its
 * shipped and adjusted items with their fee totals and carries the sum of those totals. In
 * non-detailed mode the item list is cleared and no posted date is stored, leaving the order,
 * marketplace and total. The base finance export supplies the events and writes the collected list
 * under a Finances root.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.AmazonSellerCentral.Model.Finances;
using Quaberia.Ecommerce.AmazonSellerCentral.Objects;
using Quaberia.Ecommerce.AmazonSpApi.Objects;

namespace Quaberia.Ecommerce.AmazonSellerCentral.Tasks
{
    [Serializable]
    [Task("Export Commissions", "Workflow")]
    [HelpLink("amazon-seller-central/export-commissions.html")]
    public class ExportCommissions : BaseFinanceExportTask<List<Finance>>
    {
        #region Properties

        [Category("Export Settings")]
        [DisplayName("Export Detailed")]
        [Description("Set to true to export more detailed information from Amazon.")]
        public bool ExportDetailed { get; set; }

        #endregion Properties

        #region Constructor

        public ExportCommissions() : base("commissions")
        {
            Name = "Export Commissions";
            ExportDetailed = true;
        }

        #endregion Constructor

        #region Methods

        protected override string GetRootElementName()
        {
            return "Finances";
        }

        protected override void ProcessFinancialEvents(FinancialEvents financialEvents, ref DateTime highestDate)
        {
            if (financialEvents?.ShipmentEventList != null)
            {
                foreach (var shipment in financialEvents.ShipmentEventList)
                {
                    // A missing marketplace name gives null and the shipment is skipped, as is any
                    // shipment whose marketplace is not enabled.
                    var marketplace = shipment.MarketplaceName?.MarketplaceNameToMarketplaceEnum();

                    if (marketplace.HasValue && Marketplaces.IsEnabled(marketplace.Value))
                    {
                        var record = new Finance();

                        record.AmazonOrderId = shipment.AmazonOrderId;
                        record.FinanceType = FinanceTypeEnum.Commission;
                        record.MarketplaceName = shipment.MarketplaceName;
                        record.Marketplace = marketplace.Value;

                        // Shipment items and adjustment items are combined into one list, so an
                        // adjusted item appears as a separate entry beside the original.
                        var items = new List<Model.Finances.ShipmentItem>();

                        if (shipment.ShipmentItemList != null)
                        {
                            items.AddRange(shipment.ShipmentItemList);
                        }

                        if (shipment.ShipmentItemAdjustmentList != null)
                        {
                            items.AddRange(shipment.ShipmentItemAdjustmentList);
                        }

                        foreach (var item in items)
                        {
                            // An item with no shipped quantity is exported with a quantity of zero.
                            var financeItem = new FinanceItem(item.OrderItemId, item.SellerSKU, (double)(item.QuantityShipped ?? 0), CalculateTotal(item));
                            record.FinanceItems.Add(financeItem);
                        }

                        // Summed before the non-detailed branch clears the items, so the total is
                        // kept in both modes.
                        record.Total = record.FinanceItems.Sum(item => item.Total);

                        if (ExportDetailed)
                        {
                            record.PostedDate = shipment.PostedDate;
                        }
                        else
                        {
                            record.FinanceItems.Clear();
                        }

                        // PostedDate is only set on the record in detailed mode, so the high water
                        // date is taken from the shipment in both modes.
                        DateTime? postedDate = shipment.PostedDate;
                        if (postedDate.HasValue)
                        {
                            if (postedDate.Value > highestDate)
                            {
                                highestDate = postedDate.Value;
                            }
                        }

                        Records.Add(record);
                        // Counts each exported shipment; the base class copies this count into
                        // OutCount.
                        InCount++;
                    }
                }
            }
        }

        /// <summary>
        /// Adds up the item's fee amounts with their sign flipped and rounds to two places, e.g.
        /// fees of -1.50 and -0.25 give 1.75. An amount that does not parse as an invariant-culture
        /// number counts as zero.
        /// </summary>
        private double CalculateTotal(Model.Finances.ShipmentItem item)
        {
            return Math.Round(item.ItemFeeList.Sum(o => double.TryParse(o.FeeAmount.CurrencyAmount, NumberStyles.Float, CultureInfo.InvariantCulture, out var value) ? value * -1 : 0), 2);
        }

        #endregion Methods
    }
}
