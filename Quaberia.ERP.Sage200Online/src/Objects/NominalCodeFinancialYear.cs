/*
 * Holds the figures for one nominal code in one financial year, linked by nominal_code_id and
 * financial_year_id. It carries the original and current budget, an adjustment made after year-end
 * close, and the closing balance. Its period-by-period values live in period_balances, and it is
 * the element type of NominalCode.financial_years.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Quaberia.ERP.Sage200Online.Interfaces;

namespace Quaberia.ERP.Sage200Online.Objects
{
    public class NominalCodeFinancialYear : IHasId, IHasDateTimeUpdated
    {
        public int? id
        {
            get;
            set;
        }

        public DateTime? date_time_created
        {
            get;
            set;
        }

        public DateTime? date_time_updated
        {
            get;
            set;
        }

        public long? nominal_code_id
        {
            get;
            set;
        }

        public long? financial_year_id
        {
            get;
            set;
        }

        public int? year_relative_to_current_year
        {
            get;
            set;
        }

        public string budget_type
        {
            get;
            set;
        }

        public long? budget_profile_id
        {
            get;
            set;
        }

        /// <summary>
        /// budget_profile_id and this nested budget_profile object are separate properties, and no
        /// code here ties them together.
        /// </summary>
        public NominalBudgetProfile budget_profile
        {
            get;
            set;
        }

        public decimal? original_budget_value
        {
            get;
            set;
        }

        public decimal? budget_value
        {
            get;
            set;
        }

        public decimal? adjustment_after_year_end_close
        {
            get;
            set;
        }

        public decimal? closing_balance
        {
            get;
            set;
        }

        /// <summary>
        /// Each element serializes as a period_balance element, and the list is null until
        /// assigned.
        /// </summary>
        [XmlArrayItem("period_balance")]
        public List<NominalCodePeriodBalance> period_balances
        {
            get;
            set;
        }
    }
}
