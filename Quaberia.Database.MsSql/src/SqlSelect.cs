/*
 * Runs a query and writes the result set as XML to OutputFile. Parameters from the optional
 * ParameterInput file are substituted into the query first. The query is then read into a
 * DataTable through DatabaseHelper, which can also write out a parameter file keyed on
 * ParameterField. Columns become XML attributes of each row unless ExportAsElements is set, and
 * the table is placed in a DataSet named after Root before it is written.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Database.MsSql;

namespace Quaberia.Database.MsSql
{
    [Serializable]
    [Task("MS SQL Select", "Workflow")]
    [HelpLink("database/ms-sql-select.html")]
    public class SqlSelect : BaseMsSqlTask
    {
        #region Editable fields

        [Category("Output Settings"), DisplayName("Root"), Description("")]
        public QuaberiaObject Root { get; set; }

        [Category("Output Settings"), DisplayName("Row"), Description("")]
        public QuaberiaObject Row { get; set; }

        [Category("Output Settings"), DisplayName("Output File"), Description("File created containing the output of the query.")]
        public QuaberiaObject OutputFile { get; set; }

        [Category("Query Settings"), DisplayName("Parameter Input File"), Description("File containing the parameters that will be replaced in the query.")]
        public QuaberiaObject ParameterInput { get; set; }

        [Category("Query Settings"), DisplayName("Parameter Output File"), Description("File that will contain the parameters created from the query.")]
        public QuaberiaObject ParameterOutputFile { get; set; }

        [Category("Query Settings"), DisplayName("Parameter Field"), Description("Parater to use when building the output file.")]
        public QuaberiaObject ParameterField { get; set; }

        [Category("Output Settings"), DisplayName("Export as Elements"), Description("Export data as XML Elements rather than XML Attributes")]
        public bool ExportAsElements { get; set; }

        #endregion

        public SqlSelect()
        {
            Name = "MS SQL Select";
            Root = new QuaberiaObject(QuaberiaObjectType.StaticValue, "Rows");
            Row = new QuaberiaObject(QuaberiaObjectType.StaticValue, "Row");
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "ms_sql_select_output.xml");
            ParameterInput = new QuaberiaObject(QuaberiaObjectType.FileValue);
            ParameterOutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            ParameterField = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            ExportAsElements = false;
        }

        /// <summary>
        /// Runs this task
        /// </summary>
        /// <param name="log">The log to write to</param>
        /// <param name="input">The input for this task</param>
        /// <returns>The result of this task</returns>
        protected override QuaberiaObject RunMsSqlInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);

            // The output stream is opened before the query runs, and it is disposed when writing
            // ends or when an exception escapes to RunInternal.
            using (var stream = OutputFile.OpenWrite("Output File"))
            {
                progress.Update(1);
                log.Info("Starting query");
                var query = DatabaseHelper.ProcessParameterFile(Query, ParameterInput);
                var data = DatabaseHelper.GetDataTable(MsSqlConnection.DbConnection, query, Root, Row, TimeoutInt);
                InCount = data.Rows.Count;

                if(!ExportAsElements)
                {
                    // Attribute mapping writes each column value as an attribute on its row
                    // element; leaving the default Element mapping writes child elements instead.
                    foreach (var c in data.Columns)
                        ((DataColumn)c).ColumnMapping = MappingType.Attribute;
                }

                // Built from the same table before the XML export runs.
                DatabaseHelper.CreateParameterFile(data, ParameterOutputFile, ParameterField);

                // Placing the table in a DataSet makes WriteXml emit the DataSet's name, the Root
                // value (Rows by default), as the document element around the rows.
                DataSet wrapper = new DataSet(Root);
                wrapper.Tables.Add(data);
                data.WriteXml(stream);
            }

            LastResult = ResultCode.Success;
            // Every row read is written, so the output count equals the input count.
            OutCount = InCount;
            progress.Complete();
            // Returns the output file as this task's result, so the next task receives it.
            return OutputFile.ToTaskReturnFile();
        }
    }
}
