/*
 * Exports Sage 50 CA customers. On each run the ExportCustomers task copies its output file,
 * export settings, filters and page size into a new ExportCustomersRuntime and starts it through
 * Run. The runtime supplies three pieces: an id query narrowed by the date filter, and a record
 * query that fetches customer fields for a given set of ids along with the currency code and price
 * list name. The third is a row handler that maps each row onto the current Customer record and
 * outputs it.
 */
using System;
using System.Data;
using SimplySDK.Support;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Database.SqlBuilder;
using Quaberia.Database.SqlBuilder.Enums;
using Quaberia.Database.SqlBuilder.Objects;
using Quaberia.ERP.Sage50CAV2024_1.Helpers;
using Quaberia.ERP.Sage50CAV2024_1.Model;

namespace Quaberia.ERP.Sage50CAV2024_1.Tasks
{
    [Task("Export Customers", "Workflow")]
    [HelpLink("sage-50-caexport-customers.html")]
    public class ExportCustomers : BaseExportTask<Customer>
    {
        public ExportCustomers()
            : base("customers")
        {
            Name = "Export Customers";
        }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            // Settings are copied when the run starts, so later changes to the task's properties
            // only affect the next run.
            return new ExportCustomersRuntime { OutputFile = OutputFile, ExportSettings = ExportSettings, Filters = Filters, PageSize = PageSize }.Run(this, progress, log, input);
        }
    }
    
    public class ExportCustomersRuntime : BaseExportTaskRuntime<Customer>
    {
        /// <summary>
        /// Selects only tCustomr.lId, with the date-filter clauses built against tCustomr alone; no
        /// other table's dates are involved.
        /// </summary>
        protected override SelectQuery BuildIdQuery()
        {
            var query = new SelectQuery
            {
                Columns = { "tCustomr.lId" },
                Tables = { "tCustomr" },
            };

            query.WhereClause.AddRange(BuildDateFilterWhereClause("tCustomr"));
            return query;
        }

        /// <summary>
        /// Both joins are inner joins, so a customer with no matching tCurrncy or tPrcList row is
        /// dropped from the record query even though its id was selected.
        /// </summary>
        protected override SelectQuery BuildRecordQuery(System.Collections.Generic.IEnumerable<string> recordIds)
        {
            return new SelectQuery
            {
                Columns =
                {
                    "tCustomr.sName",
                    "tCustomr.sCntcName",
                    "tCustomr.sStreet1",
                    "tCustomr.sStreet2",
                    "tCustomr.sCity",
                    "tCustomr.sProvState",
                    "tCustomr.sPostalZip",
                    "tCustomr.sCountry",
                    "tCustomr.sPhone1",
                    "tCustomr.sPhone2",
                    "tCustomr.sFax",
                    "tCustomr.sEmail",
                    "tCustomr.sWebSite",
                    "tCustomr.dtASDate",
                    "tCustomr.tmASTime",
                    "tCurrncy.sCurrCode",
                    "tPrcList.sDesc"
                },
                Tables = { "tCustomr" },
                Joins =
                {
                    new Join { JoinType = JoinTypeEnum.Inner, FromTable = "tCustomr", FromColumn = "lCurrncyId", 
                                ToTable = "tCurrncy", ToColumn = "lId" },
                    new Join { JoinType = JoinTypeEnum.Inner, FromTable = "tCustomr", FromColumn = "lPrcListId", 
                                ToTable = "tPrcList", ToColumn = "lId" }
                },
                WhereClause = { BuildRecordIdFilter("tCustomr.lId", recordIds) },
            };
        }

        /// <summary>
        /// No grouping is done: each row is mapped and output at once. Values are read by bare
        /// column name, so tPrcList.sDesc arrives as sDesc, and any added column with the same name
        /// would need an alias. A DBNull value becomes an empty string through ToString.
        /// </summary>
        protected override void ProcessRow(DataRow row)
        {
            CurrentRecord.Name = row["sName"].ToString();
            CurrentRecord.CurrencyCode = row["sCurrCode"].ToString();
            CurrentRecord.Contact = row["sCntcName"].ToString();
            CurrentRecord.Street1 = row["sStreet1"].ToString();
            CurrentRecord.Street2 = row["sStreet2"].ToString();
            CurrentRecord.City = row["sCity"].ToString();
            CurrentRecord.Province = row["sProvState"].ToString();
            CurrentRecord.PostalCode = row["sPostalZip"].ToString();
            CurrentRecord.Country = row["sCountry"].ToString();
            CurrentRecord.Phone1 = row["sPhone1"].ToString();
            CurrentRecord.Phone2 = row["sPhone2"].ToString();
            CurrentRecord.Fax = row["sFax"].ToString();
            CurrentRecord.Email = row["sEmail"].ToString();
            CurrentRecord.Website = row["sWebSite"].ToString();
            CurrentRecord.PriceList = row["sDesc"].ToString();
            UpdateWorkingModifiedDate(row, "dtASDate", "tmASTime");
            OutputCurrentRecord();
        }
    }
}
