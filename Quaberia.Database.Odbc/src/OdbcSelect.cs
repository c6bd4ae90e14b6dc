/*
 * Runs a query and writes its rows to an XML file. The output file is opened first, and the query
 * is rewritten from an optional parameter file. The result table is then fetched with the
 * configured root and row names, and each column is mapped as an XML attribute or element. A
 * parameter file is built from the same table before the XML is written. The returned object
 * refers to the output file.
 */
using System;
using System.IO;
using System.Data;
using System.ComponentModel;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace Quaberia.Database.Odbc
{
    [Serializable()]
    [Task("ODBC Select", "Workflow")]
    [HelpLink(Consts.HelpLink.OdbcSelect)]
    public class OdbcSelect : BaseOdbcTask
    {
        [Category("Output Settings")]
        [DisplayName("Root")]
        [Description("")]
        public QuaberiaObject Root { get; set; }

        [Category("Output Settings")]
        [DisplayName("Row")]
        [Description("")]
        public QuaberiaObject Row { get; set; }

        [Category("Output Settings")]
        [DisplayName("Output File")]
        [Description("File created containing the output of the query.")]
        public QuaberiaObject OutputFile { get; set; }

        [Category("Query Settings")]
        [DisplayName("Parameter Input File")]
        [Description("File containing the parameters that will be replaced in the query.")]
        public QuaberiaObject ParameterInput { get; set; }

        [Category("Query Settings")]
        [DisplayName("Parameter Output File")]
        [Description("File that will contain the parameters created from the query.")]
        public QuaberiaObject ParameterOutputFile { get; set; }

        [Category("Query Settings")]
        [DisplayName("Parameter Field")]
        [Description("Parameter to use when building the output file.")]
        public QuaberiaObject ParameterField { get; set; }

        [Category("Export Settings")]
        [DisplayName("Export As Elements")]
        [Description("Optionally export your query as elements rather than attributes.")]
        public bool ExportAsElements { get; set; }

        public OdbcSelect()
        {
            this.Name = "ODBC Select";
            this.Root = new QuaberiaObject(QuaberiaObjectType.StaticValue, "Rows");
            this.Row = new QuaberiaObject(QuaberiaObjectType.StaticValue, "Row");
            // The output file is opened with prependTimestamp false, so each run writes to this
            // same name unless it is changed.
            this.OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "odbc_select_output.xml");
            this.ParameterInput = new QuaberiaObject(QuaberiaObjectType.FileValue);
            this.ParameterOutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            this.ParameterField = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            this.ExportAsElements = false;
        }

        protected override QuaberiaObject RunODBCInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);

            // The stream is opened before the query runs, and the using block disposes it on every
            // exit, including when the query throws.
            using (Stream fs = this.OutputFile.OpenWrite("Output File", prependTimestamp: false))
            {
                progress.Update(1);
                log.Info("Starting query");

                string query = DatabaseHelper.ProcessParameterFile(this.Query, this.ParameterInput);
                DataTable dtSource = DatabaseHelper.GetDataTable(this.OdbcConnection.DbConnection, query, this.Root, this.Row, this.Timeout);
                this.InCount = dtSource.Rows.Count;

                // Attribute mapping puts each column value as an attribute on the row element;
                // Element mapping writes each column as a child element instead.
                foreach (DataColumn c in dtSource.Columns)
                {
                    if (this.ExportAsElements == false)
                    {
                        c.ColumnMapping = MappingType.Attribute;
                    }
                    else
                    {
                        c.ColumnMapping = MappingType.Element;
                    }
                }

                DatabaseHelper.CreateParameterFile(dtSource, ParameterOutputFile, ParameterField);

                // Adding the table to a DataSet named after Root makes WriteXml emit that name as
                // the document element around the rows, so this must happen before WriteXml.
                DataSet dsSource = new DataSet(this.Root);
                dsSource.Tables.Add(dtSource);
                dtSource.WriteXml(fs);
            }

            this.LastResult = ResultCode.Success;
            // OutCount mirrors InCount because every fetched row is written.
            this.OutCount = this.InCount;
            progress.Complete();
            return this.OutputFile.ToTaskReturnFile();
        }
    }
}
