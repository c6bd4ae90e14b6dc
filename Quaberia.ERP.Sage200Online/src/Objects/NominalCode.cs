/*
 * Holds a nominal code record with its identity, audit timestamps, account settings, twenty free
 * analysis codes, year-to-date balances, and nested financial years and memos. Related records
 * appear twice, as a numeric key such as cost_centre_id or report_category_id and as a nested
 * object such as cost_centre or report_category. Each half is set on its own, and nothing here
 * keeps the two in step. report_category and sofa_category share the NominalReportCategory type,
 * and the class adds no behaviour to BaseSage200Object.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Quaberia.ERP.Sage200Online.Interfaces;

namespace Quaberia.ERP.Sage200Online.Objects
{
    public class NominalCode : BaseSage200Object, IHasId, IHasDateTimeUpdated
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

        public string reference
        {
            get;
            set;
        }

        /// <summary>
        /// This is a key-only link. The report_category object further down is filled separately,
        /// so either one may be null while the other is set.
        /// </summary>
        public long? report_category_id
        {
            get;
            set;
        }

        public string name
        {
            get;
            set;
        }

        public long? cost_centre_id
        {
            get;
            set;
        }

        public long? department_id
        {
            get;
            set;
        }

        /// <summary>
        /// The account type and status are plain strings rather than enums, so any text the source
        /// sends is accepted unchanged.
        /// </summary>
        public string nominal_account_type
        {
            get;
            set;
        }

        public string account_status_type
        {
            get;
            set;
        }

        public long? sofa_category_id
        {
            get;
            set;
        }

        /// <summary>
        /// These flags are tri-state: null means the value was not supplied, which is distinct from
        /// false.
        /// </summary>
        public bool? display_balances_in_selection_list
        {
            get;
            set;
        }

        public bool? allow_manual_journal_entries
        {
            get;
            set;
        }

        public bool? use_batch_postings
        {
            get;
            set;
        }

        public int? periods_to_keep_transactions
        {
            get;
            set;
        }

        /// <summary>
        /// The consolidated_* strings hold codes as text, while consolidated_nominal_code below
        /// holds a ConsolidatedNominalCode object; the two are not linked in this class.
        /// </summary>
        public string consolidated_nominal_account_number
        {
            get;
            set;
        }

        public string consolidated_nominal_cost_centre
        {
            get;
            set;
        }

        public string consolidated_nominal_department
        {
            get;
            set;
        }

        /// <summary>
        /// There are twenty numbered analysis slots, analysis_code_1 to analysis_code_20, each a
        /// free string that stays null when not supplied.
        /// </summary>
        public string analysis_code_1
        {
            get;
            set;
        }

        public string analysis_code_2
        {
            get;
            set;
        }

        public string analysis_code_3
        {
            get;
            set;
        }

        public string analysis_code_4
        {
            get;
            set;
        }

        public string analysis_code_5
        {
            get;
            set;
        }

        public string analysis_code_6
        {
            get;
            set;
        }

        public string analysis_code_7
        {
            get;
            set;
        }

        public string analysis_code_8
        {
            get;
            set;
        }

        public string analysis_code_9
        {
            get;
            set;
        }

        public string analysis_code_10
        {
            get;
            set;
        }

        public string analysis_code_11
        {
            get;
            set;
        }

        public string analysis_code_12
        {
            get;
            set;
        }

        public string analysis_code_13
        {
            get;
            set;
        }

        public string analysis_code_14
        {
            get;
            set;
        }

        public string analysis_code_15
        {
            get;
            set;
        }

        public string analysis_code_16
        {
            get;
            set;
        }

        public string analysis_code_17
        {
            get;
            set;
        }

        public string analysis_code_18
        {
            get;
            set;
        }

        public string analysis_code_19
        {
            get;
            set;
        }

        public string analysis_code_20
        {
            get;
            set;
        }

        /// <summary>
        /// Each element serializes as a financial_year element. No constructor creates this list,
        /// so it is null until a deserializer or caller assigns it, and code that adds to it must
        /// create it first.
        /// </summary>
        [XmlArrayItem("financial_year")]
        public List<NominalCodeFinancialYear> financial_years
        {
            get;
            set;
        }

        /// <summary>
        /// As with financial_years, elements serialize as memo elements and the list starts null.
        /// </summary>
        [XmlArrayItem("memo")]
        public List<NominalCodeMemo> memos
        {
            get;
            set;
        }

        /// <summary>
        /// These code strings sit alongside cost_centre_id and department_id, giving the related
        /// records by code as well as by numeric key.
        /// </summary>
        public string cost_centre_code
        {
            get;
            set;
        }

        public string department_code
        {
            get;
            set;
        }

        /// <summary>
        /// The year-to-date balance and the debit and credit totals are three separate stored
        /// values; nothing here computes one from the others.
        /// </summary>
        public decimal? balance_year_to_date
        {
            get;
            set;
        }

        public decimal? debit_balance_year_to_date
        {
            get;
            set;
        }

        public decimal? credit_balance_year_to_date
        {
            get;
            set;
        }

        public decimal? brought_forward_balance
        {
            get;
            set;
        }

        public ConsolidatedNominalCode consolidated_nominal_code
        {
            get;
            set;
        }

        public CostCentre cost_centre
        {
            get;
            set;
        }

        public Department department
        {
            get;
            set;
        }

        public NominalReportCategory report_category
        {
            get;
            set;
        }

        /// <summary>
        /// This uses the same NominalReportCategory type as report_category and is paired with
        /// sofa_category_id.
        /// </summary>
        public NominalReportCategory sofa_category
        {
            get;
            set;
        }
    }
}
