/*
 * Exports commissions from the shared finances task. It supplies shipment events from the
 * financial events and tags them with the Commission type. CalculateTotal turns each item's fees
 * into a positive total.
 */
using MWSFinancesService.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.Amazon.Objects;

namespace Quaberia.Ecommerce.Amazon
{
    [Task("Export Commissions", "Workflow")]
    [HelpLink("amazon-marketplace/export-commissions.html")]
    public class DownloadCommissions : FinancesBase
    {

        #region Constructors

        public DownloadCommissions() : base("export_commissions")
        {

            this.Name = "Export Commissions";
        }

        #endregion

        #region Methods

        protected override double CalculateTotal(ShipmentItem item)
        {

            // Fees come as negative amounts, so they are negated before summing and rounded to two
            // places; fees of -1.50 and -0.25 give 1.75.
            return (double)Math.Round(item.ItemFeeList.Select(o => (o.FeeAmount.CurrencyAmount * -1)).Sum(), 2);
        }

        protected override List<ShipmentEvent> GetShipmentEvents(FinancialEvents financialEvents)
        {
            return financialEvents.ShipmentEventList;
        }

        protected override FinanceTypeEnum Type()
        {
            return FinanceTypeEnum.Commission;
        }

        #endregion



    }

}
