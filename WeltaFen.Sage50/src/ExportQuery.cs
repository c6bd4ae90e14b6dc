/*
 * Runs a custom or assembled SQL query against the Sage 50 ODBC connection and writes the
 * resulting table to the output file as XML. RunInternal opens the output, connects and takes the
 * SQL text from BuildQuery. It then fetches a DataTable through DatabaseHelper with the Root and
 * Row names and the inherited filter and sort, maps each column as an attribute or an element, and
 * writes the table. BuildQuery returns the Custom Query unchanged when one is given. Otherwise it
 * joins the clause settings and adds creation or modification date conditions for the New and
 * Modified export types.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Odbc;
using System.IO;
using System.Runtime.ExceptionServices;
using System.Text;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace WeltaFen.Sage50
{
    [Serializable]
    [Task("Export Query", "Workflow")]
    [HelpLink("sage-50-uk/export-custom-data.html")]
    [AllowedLicensedComponent("Quaberia.Dashboards.Sage50.dll")]
    public class ExportQuery : BaseOdbcSage50Task
    {
        #region Input Variables

        /// <summary>
        /// Root and Row are passed to DatabaseHelper.GetDataTable as names; Root also names the
        /// DataSet the table is added to before writing.
        /// </summary>
        [Category("Output Settings")]
        [DisplayName("Root")]
        [Description("")]
        public QuaberiaObject Root { get; set; }

        [Category("Output Settings")]
        [DisplayName("Row")]
        [Description("")]
        public QuaberiaObject Row { get; set; }

        /// <summary>
        /// This property hides the base task's Query; the SQL string that is run is kept in
        /// base.Query.
        /// </summary>
        [Category("Query Settings")]
        [DisplayName("Custom Query")]
        [Description("The custom query to run. If specified, takes precedence over the Select, From, Where, Order By and Group By settings. Furthermore, when used this setting does not apply export type filters, i.e you must provide your own date filtering when using this setting.")]
        public QuaberiaObject Query { get; set; }

        [Category("Query Settings")]
        [DisplayName("Select")]
        [Description("The select statement of your query. Only valid if Custom Query not provided.")]
        public QuaberiaObject Select { get; set; }

        [Category("Query Settings")]
        [DisplayName("From")]
        [Description("The from statement of your query. Only valid if Custom Query not provided.")]
        public QuaberiaObject From { get; set; }

        [Category("Query Settings")]
        [DisplayName("Where")]
        [Description("The where clause of your query. Only valid if Custom Query not provided.")]
        public QuaberiaObject Where { get; set; }

        [Category("Query Settings")]
        [DisplayName("Order By")]
        [Description("The order by keyword of your query. Only valid if Custom Query not provided.")]
        public QuaberiaObject OrderBy { get; set; }

        [Category("Query Settings")]
        [DisplayName("Group By")]
        [Description("The group by statement of your query. Only valid if Custom Query not provided.")]
        public QuaberiaObject GroupBy { get; set; }

        /// <summary>
        /// Lower bound for the RECORD_MODIFY_DATE or RECORD_CREATE_DATE conditions, formatted as
        /// yyyy-MM-dd HH:mm:ss. After each successful run with a type other than All, it is moved
        /// to the current time.
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Date Modified")]
        [Description("Used when exporting modified records.")]
        public DateTime DateTimeModified { get; set; }

        /// <summary>
        /// Each listed table becomes a table-qualified date condition, and the conditions are ORed
        /// together.
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Date Modified Tables")]
        [Description("Enter the table(s) to check the modified date in.")]
        public QuaberiaObject DateTimeModifiedTables { get; set; }

        /// <summary>
        /// Modified and New add conditions on RECORD_MODIFY_DATE and RECORD_CREATE_DATE
        /// respectively; any other value adds none.
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Export Modified, New or All Records")]
        [Description("If modified, new or all records should be exported.")]
        public ExportTypeEnum ExportType { get; set; }

        [Category("File Settings")]
        [DisplayName("Output File")]
        [Description("File to export to.")]
        public QuaberiaObject OutputFile { get; set; }

        [Category("Export Settings")]
        [DisplayName("Export As Elements")]
        [Description("Optionally export your query as elements rather than attributes.")]
        public bool ExportAsElements { get; set; }

        #endregion Input Variables

        #region Constructors

        public ExportQuery()
        {
            Name = "Export Query";

            Root = new QuaberiaObject(QuaberiaObjectType.StaticValue, "Rows");
            Row = new QuaberiaObject(QuaberiaObjectType.StaticValue, "Row");
            Query = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            Select = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            From = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            Where = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            OrderBy = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            GroupBy = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            DateTimeModified = new DateTime(1753, 1, 1);
            DateTimeModifiedTables = new QuaberiaObject(QuaberiaObjectType.ListValue);
            ExportType = ExportTypeEnum.Modified;
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, string.Format("sage_50_export_{0}.xml", "query"));
            ExportAsElements = false;
        }

        #endregion Constructors

        #region BaseTask Implementation

        /// <summary>
        /// Lets the AccessViolationException catch below receive corrupted-state exceptions raised
        /// during the query, which the runtime would otherwise not deliver to managed catch blocks.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);

            try
            {
                using (var outputStream = OutputFile.OpenWrite("Output File"))
                {
                    if (Connect())
                    {
                        try
                        {
                            // Either a Custom Query, or both Select and From, must be set; Where,
                            // Group By and Order By are optional.
                            if (((Select.HasValue && From.HasValue)) || (Query.HasValue))
                            {
                                base.Query = BuildQuery(Select, From, Where, OrderBy, GroupBy);
                                log.Debug(base.Query, LogLevelEnum.Task);
                            }
                            else
                            {
                                log.Error("Please check your query settings, select and from are required settings for this task.");
                                LastResult = ResultCode.Fail;
                            }

                            string filter = (string)Filter;
                            string sort = (string)Sort;

                            // An exception from the fetch goes to the inner catches and fails the
                            // task before anything is written to the stream.
                            var table = DatabaseHelper.GetDataTable(Company.DbConnection, base.Query, (string)Root, (string)Row, filter, sort); // can throw

                            foreach (DataColumn col in table.Columns)
                            {
                                // Attribute mapping writes each column as an attribute of the row
                                // element; element mapping writes one child element per column.
                                if (!ExportAsElements)
                                {
                                    col.ColumnMapping = MappingType.Attribute;
                                }
                                else
                                {
                                    col.ColumnMapping = MappingType.Element;
                                }
                            }

                            log.Debug(string.Format("Exported '{0}' records.", table.Rows.Count), LogLevelEnum.Task);

                            // Placing the table in a DataSet named Root makes WriteXml use that
                            // name for the document's root element.
                            var exportData = new DataSet((string)Root);
                            exportData.Tables.Add(table);
                            table.WriteXml(outputStream);

                            LastResult = ResultCode.Success;

                            // Reached only after the write succeeds; moving the date forward means
                            // the next Modified or New run only picks up records changed or
                            // created since now.
                            if (ExportType != ExportTypeEnum.All)
                                DateTimeModified = DateTime.Now;
                        }
                        catch (AccessViolationException violationException)
                        {
                            // Logged apart from other exceptions but handled the same way.
                            log.Error(violationException);
                            LastResult = ResultCode.Fail;
                        }
                        catch (Exception error)
                        {
                            log.Error(error);
                            LastResult = ResultCode.Fail;
                        }
                    }
                    else
                    {
                        log.Error("No connection to Sage 50");
                        LastResult = ResultCode.Fail;
                    }
                }
            }
            catch (Exception error)
            {
                // Catches failures outside the query, such as the output file failing to open.
                log.Error(error);
                LastResult = ResultCode.Fail;
            }
            
            progress.Complete();

            return OutputFile.ToTaskReturnFile();
        }

        /// <summary>
        /// The arguments supply the clause texts, while the Custom Query, ExportType,
        /// DateTimeModifiedTables and DateTimeModified are read from the task's properties.
        /// </summary>
        private string BuildQuery(QuaberiaObject select, QuaberiaObject from, QuaberiaObject where, QuaberiaObject orderBy, QuaberiaObject groupBy)
        {
            // A Custom Query is returned as it is, so neither the date conditions nor the Where,
            // Group By or Order By settings apply to it.
            if (Query.HasValue)
                return (string)Query;

            var query = new StringBuilder();

            query.Append("SELECT ");
            query.AppendLine((string)select);

            query.Append("FROM ");
            query.AppendLine((string)@from);

            // Example, with d being DateTimeModified formatted, tables SALES_LEDGER and STOCK,
            // Modified mode and a Where set: WHERE (SALES_LEDGER.RECORD_MODIFY_DATE >= 'd' OR
            // STOCK.RECORD_MODIFY_DATE >= 'd' ) AND (where text).
            if ((ExportType == ExportTypeEnum.Modified) || (ExportType == ExportTypeEnum.New))
            {
                query.Append("WHERE ");

                var dateTimeModifiedTables = (List<string>)DateTimeModifiedTables;
                if (dateTimeModifiedTables.Count > 0)
                {
                    for (var i = 0; i < dateTimeModifiedTables.Count; i++)
                    {
                        // The opening bracket is written before the first table and the closing
                        // one after the last, so the ORed conditions stay grouped when the Where
                        // text is ANDed on.
                        if (i == 0)
                            query.Append("(");

                        query.AppendFormat("{0}.RECORD_{1}_DATE >= '{2}' ", dateTimeModifiedTables[i], ExportType == ExportTypeEnum.Modified ? "MODIFY" : "CREATE", DateTimeModified.ToString("yyyy-MM-dd HH:mm:ss"));

                        if (i != dateTimeModifiedTables.Count - 1)
                            query.Append("OR ");
                        else
                            query.Append(") ");
                    }
                }
                else
                {
                    // With no tables listed, the date column is left unqualified.
                    query.AppendFormat("RECORD_{0}_DATE >= '{1}' ", ExportType == ExportTypeEnum.Modified ? "MODIFY" : "CREATE", DateTimeModified.ToString("yyyy-MM-dd HH:mm:ss"));
                }

                if (where.HasValue)
                {
                    query.Append("AND (");
                    query.Append((string)where);
                    query.Append(")");
                }

                query.AppendLine();
            }
            else if (where.HasValue)
            {
                // For any other export type, the Where text is the only condition, wrapped in
                // brackets.
                query.Append("WHERE (");
                query.Append((string)where);
                query.AppendLine(")");
            }
           
            // Group By is appended before Order By, the order SQL requires.
            if (groupBy.HasValue)
            {
                query.Append("GROUP BY ");
                query.AppendLine((string)groupBy);
            }

            if (orderBy.HasValue)
            {
                query.Append("ORDER BY ");
                query.AppendLine((string)orderBy);
            }

            return query.ToString();
        }

        #endregion BaseTask Implementation
    }
}
