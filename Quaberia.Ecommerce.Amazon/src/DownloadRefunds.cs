/*
 * Exports refunds through the shared FinancesBase export, supplying three things: refund events as
 * the source list, the Refund type, and a per-item total built from negative charge adjustments.
 */
using MWSFinancesService.Model;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Quaberia.Core.Attributes;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.Amazon.Objects;

namespace Quaberia.Ecommerce.Amazon
{
    [Task("Export Refunds", "Workflow")]
    [HelpLink("amazon-marketplace/export-refunds.html")]
    [Serializable]
    public class DownloadRefunds : FinancesBase
    {
        #region Constructors

        public DownloadRefunds() : base("export_refunds")
        {
            this.Name = "Export Refunds";
        }

        #endregion

        #region Methods

        /// <summary>
        /// Only negative charge adjustments count, and each is negated, so charges of -10.00, 2.00
        /// and -0.50 give 10.50; positive adjustments are left out.
        /// </summary>
        protected override double CalculateTotal(ShipmentItem item)
        {
            // Rounds once after summing, not per adjustment; an item with no negative adjustments
            // totals 0.
            return (double)Math.Round(item.ItemChargeAdjustmentList.Where(i => i.ChargeAmount.CurrencyAmount < 0).Select(c => (c.ChargeAmount.CurrencyAmount * -1)).Sum(), 2);
        }

        protected override List<ShipmentEvent> GetShipmentEvents(FinancialEvents financialEvents)
        {
            // Refund events share the ShipmentEvent type, so they go through the same per-item
            // totalling as shipment events.
            return financialEvents.RefundEventList;
        }

        protected override FinanceTypeEnum Type()
        {
            return FinanceTypeEnum.Refund;
        }

        #endregion

    }
}
