/*
 * Exports the Peoplevox Despatch summary report, using the despatch number as the internal id and
 * the sales order number as the external id. Date filtering uses D.EndTimestamp, compared against
 * CreatedSince after it is converted to the connection's time zone. With ExportSalesOrders on,
 * GetSubClasses fetches the sales orders and their items for the batch's distinct order numbers
 * and attaches each order to its despatches. Upgrade rewrites saved search-clause field names into
 * the report's bracketed column names through SearchClauseMapping when ShouldUpgrade accepts the
 * saved version against 2.22.0.
 */
using System;
using System.Collections.Generic;
using Quaberia.Core.Attributes;
using Quaberia.Core.Objects;
using Quaberia.SAAS.Peoplevox.Objects;
using System.Linq;
using Quaberia.SAAS.Peoplevox.Enums;
using System.ComponentModel;
using Quaberia.SAAS.Peoplevox.PVXService;
using Quaberia.SAAS.Peoplevox.Helpers;
using Quaberia.SAAS.Peoplevox.Attributes;

namespace Quaberia.SAAS.Peoplevox.Tasks
{
    [Serializable]
    [Task("Export Despatch Summary", "Workflow"), Template("Despatch summary"), HelpLink("peoplevox/export-despatches.html")]
    public class ExportDespatches : PeoplevoxBaseExportReportRequest<Despatch, DespatchSummary>
    {
        public ExportDespatches() : base("despatch_summary")
        {
            Name = $"Export Despatch Summary";
            // Related sales orders are fetched only once the user turns this setting on.
            ExportSalesOrders = false;
        }

        protected override string DateField()
        {
            return "D.EndTimestamp";
        }

        protected override string DateValue(Despatch record)
        {
            return record.Despatch_date;
        }

        /// <summary>
        /// Unless everything is downloaded, only despatches ending after CreatedSince are asked
        /// for, with that time converted to the connection's time zone.
        /// </summary>
        protected override string GetFilterClause()
        {
            if (DownloadAll == false)
            {
                // CreatedSince is shifted into the zone named by TimeZoneInfoId and written as
                // DateTime(yyyy,MM,dd,HH,mm,ss) with zero-padded parts. Despatches must end
                // strictly after that moment. An unknown zone id makes FindSystemTimeZoneById
                // throw.
                return new SearchClause("D.EndTimestamp", true, OperatorEnum.AND, ComparisonEnum.GreaterThan,
                    $"DateTime({TimeZoneInfo.ConvertTime(CreatedSince, TimeZoneInfo.FindSystemTimeZoneById(PeoplevoxConnection.TimeZoneInfoId)).ToString("yyyy,MM,dd,HH,mm,ss")})").Clause;
            }

            return base.GetFilterClause();
        }

        [Category("Data Settings"), DisplayName("Export Sales Orders"), Description("Optionally export the sales order related to each despatch record.")]
        public bool ExportSalesOrders { get; set; }

        protected override string GetExternalId(Despatch record)
        {
            return record.Salesorder_number;
        }

        protected override string GetInternalId(Despatch record)
        {
            return record.Despatch_number;
        }

        protected override string GetSearchClause()
        {
            // The cache takes the current SearchClauses list whenever it is a different reference.
            // The cache is then turned into the export setting string for this template as an
            // export task.
            if (SearchClauses != _searchClausesCache)
            {
                _searchClausesCache = SearchClauses;
            }

            return PeoplevoxApiHelper.ConvertSearchClausesToExportSettingString(
                _searchClausesCache,
                null,
                null,
                PeoplevoxConnection,
                Template(),
                isExportTask: true
            );
        }

        //Template has a limited number of columns available, so bringing this back in manually
        protected override void GetSubClasses(List<Despatch> records)
        {
            if (this.ExportSalesOrders && records.Count > 0)
            {
                // Only the first record is inspected. An empty order number there is read as the
                // column being absent, so the fetch is skipped with a warning.
                if (string.IsNullOrEmpty(records[0].Salesorder_number))
                {
                    Log.Warning("You have set the Export Sales Orders setting to true, however, you have not included the [Salesorder number] column in your column list. You will need to add this field to the column list in order to export Sales Orders with your Despatch Summary.");
                    return;
                }

                // Grouping by order number and taking each group's number removes duplicates, so
                // despatches on orders A, A and B lead to lookups for just [A, B].
                var uniqueSalesOrderNos = records
                                            .GroupBy(d => d.Salesorder_number)
                                            .Select(group => group.First())
                                            .Select(d => d.Salesorder_number)
                                            .ToList();

                // Order headers and order items come from two helper calls that differ only in the
                // fourth argument, which is true for the items call. The third argument is true
                // here, where the goods-in export passes false for purchase orders.
                var salesOrders = PeoplevoxApiHelper.GetPeoplevoxOrderData<SalesOrder, SalesOrders>(
                    PeoplevoxConnection,
                    uniqueSalesOrderNos,
                    true,
                    false,
                    ApiCallDelay,
                    Progress,
                    Log
                );

                var salesOrderItems = PeoplevoxApiHelper.GetPeoplevoxOrderData<SalesOrderItem, List<SalesOrderItem>>(
                    PeoplevoxConnection,
                    uniqueSalesOrderNos,
                    true,
                    true,
                    ApiCallDelay,
                    Progress,
                    Log
                );

                foreach (var salesOrder in salesOrders)
                {
                    // Items are joined to their header by exact sales order number. A header with
                    // no matching items is left as it is.
                    if (salesOrderItems != null && salesOrderItems.Any(i => i.SalesOrderNumber.Equals(salesOrder.SalesOrderNumber)))
                    {
                        salesOrder.SalesOrderItems.AddRange(salesOrderItems.Where(i => i.SalesOrderNumber.Equals(salesOrder.SalesOrderNumber)));
                    }
                }

                foreach (var despatch in records)
                {
                    if (salesOrders != null && salesOrders.Any(so => so.SalesOrderNumber.Equals(despatch.Salesorder_number)))
                    {
                        // A despatch takes the first fetched order with its number. When none was
                        // returned, only a warning is logged and the despatch keeps no order.
                        despatch.SalesOrder = salesOrders.Where(so => so.SalesOrderNumber.Equals(despatch.Salesorder_number)).First();
                    }
                    else
                    {
                        Log.Warning($"Could not find sales order, '{despatch.Salesorder_number}', from despatch '{despatch.Despatch_number}'.");
                    }
                }
            }
        }

        protected override string Template()
        {
            return "Despatch summary";
        }

        protected override string OrderBy()
        {
            return "[Despatch date]";
        }

        /// <summary>
        /// Keys are the field names that older saved clauses may hold, both with and without
        /// brackets. Each maps to a report column, and every timestamp field collapses to [Despatch
        /// date].
        /// </summary>
        private Dictionary<string, string> SearchClauseMapping = new Dictionary<string, string> {
            {"DespatchNumber","[Despatch number]"},
            {"TrackingNumber","[Tracking number]"},
            {"NumberOfPackages","[No of packages]"},
            {"D.StartTimestamp","[Despatch date]"},
            {"StartTimestamp","[Despatch date]"},
            {"D.EndTimestamp","[Despatch date]"},
            {"EndTimestamp","[Despatch date]"},
            {"TrackingTimestamp","[Despatch date]"},
            {"LoadReference","[Carrier reference]"},
            {"SalesOrderNumber","[Sales order number]"},
            {"[DespatchNumber]","[Despatch number]"},
            {"[TrackingNumber]","[Tracking number]"},
            {"[NumberOfPackages]","[No of packages]"},
            {"[D.StartTimestamp]","[Despatch date]"},
            {"[StartTimestamp]","[Despatch date]"},
            {"[D.EndTimestamp]","[Despatch date]"},
            {"[EndTimestamp]","[Despatch date]"},
            {"[TrackingTimestamp]","[Despatch date]"},
            {"[LoadReference]","[Carrier reference]"},
            {"[SalesOrderNumber]","[Sales order number]"}
        };

        public override void Upgrade(Version serializedVersion)
        {
            var currentVersion = new Version("2.22.0");
            if (ShouldUpgrade(serializedVersion, currentVersion))
            {
                foreach (var searchClause in SearchClauses)
                {
                    // Only fields found as keys are rewritten, and other clauses keep their field
                    // unchanged. The cast requires Field to hold a string.
                    var field = (string)searchClause.Field;
                    if (SearchClauseMapping.ContainsKey(field))
                    {
                        var newField = SearchClauseMapping[field];
                        searchClause.Field = newField;
                    }
                }
            }
        }
    }
}
