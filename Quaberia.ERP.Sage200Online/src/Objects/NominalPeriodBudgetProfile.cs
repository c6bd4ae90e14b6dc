/*
 * Holds one period entry of a NominalBudgetProfile, keyed by accounting_period_id and
 * period_number, with budget_percent as a nullable decimal; nothing here checks its range or
 * totals.
 */
using System.Xml.Serialization;
using Quaberia.ERP.Sage200Online.Interfaces;

namespace Quaberia.ERP.Sage200Online.Objects
{
    public class NominalPeriodBudgetProfile : IHasId
    {
        public int? id
        {
            get;
            set;
        }

        public long? accounting_period_id
        {
            get;
            set;
        }

        public int? period_number
        {
            get;
            set;
        }

        public decimal? budget_percent
        {
            get;
            set;
        }
    }
}
