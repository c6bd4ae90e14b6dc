/*
 * Holds per-period figures within a nominal code's financial year: original and current budget,
 * the period balance, a post-close adjustment, a consolidated amount and a future-period flag.
 * Each record is keyed by accounting_period_id and period_number, and it is the element type of
 * NominalCodeFinancialYear.period_balances.
 */
using Newtonsoft.Json;
using System;
using System.Xml.Serialization;
using Quaberia.ERP.Sage200Online.Interfaces;

namespace Quaberia.ERP.Sage200Online.Objects
{
    public class NominalCodePeriodBalance : IHasId, IHasDateTimeUpdated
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

        /// <summary>
        /// This is the only reference to a parent record; no parent object is nested in this class.
        /// </summary>
        public long? nominal_account_year_value_id
        {
            get;
            set;
        }

        public long? accounting_period_id
        {
            get;
            set;
        }

        /// <summary>
        /// period_number is long? here but int? in NominalPeriodBudgetProfile, and comparing the
        /// two widens the int? side implicitly.
        /// </summary>
        public long? period_number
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

        public decimal? period_balance
        {
            get;
            set;
        }

        public decimal? adjustment_after_year_end_close
        {
            get;
            set;
        }

        public decimal? consolidated_amount
        {
            get;
            set;
        }

        public bool? is_future_period
        {
            get;
            set;
        }
    }
}
