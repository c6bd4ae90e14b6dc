/*
 * Runs the query, after parameter-file substitution, into a data table and writes that table as
 * XML to OutputFile. It also builds a parameter file from the chosen field. Root and Row, which
 * default to "Rows" and "Row", name the XML elements, and OutputFile defaults to
 * oledb_select_output.xml. The task returns the output file as its result and counts every row as
 * both in and out.
 */
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using System;
using System.ComponentModel;
using System.Data;
using System.IO;

namespace Quaberia.Database.OleDb
{
    [Serializable]
    [Task("OLEDB Select", "Workflow")]
    [HelpLink(Consts.HelpLink.OleDbSelect)]
    public class OleDbSelect : BaseOleDbTask
    {
        #region Properties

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

        #endregion Properties

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the OleDbSelect class
        /// </summary>
        public OleDbSelect() : base()
        {
            Name = Consts.Task.OleDbSelect;
            Root = new QuaberiaObject(QuaberiaObjectType.StaticValue, "Rows");
            Row = new QuaberiaObject(QuaberiaObjectType.StaticValue, "Row");
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "oledb_select_output.xml");
            ParameterInput = new QuaberiaObject(QuaberiaObjectType.FileValue);
            ParameterOutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            ParameterField = new QuaberiaObject(QuaberiaObjectType.StaticValue);
        }

        #endregion Constructor

        #region Internal Functions

        protected override QuaberiaObject RunOleDbInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);

            // The output file is opened for writing before the query runs. The using block
            // disposes the stream whether or not the query succeeds.
            using (var outputStream = OutputFile.OpenWrite("Output File", false, null, true))
            {
                progress.Update(1);
                log.Info("Starting query");

                var query = DatabaseHelper.ProcessParameterFile((string)Query, ParameterInput);
                var dt = DatabaseHelper.GetDataTable(OleDbConnection.DbConnection, query, (string)Root, (string)Row, Timeout);

                InCount = dt.Rows.Count;

                // Mapping every column as an attribute writes each row's values as attributes of
                // its element. For example, columns Id=5 and Name=A appear as Id="5" Name="A".
                foreach (DataColumn column in dt.Columns)
                {
                    column.ColumnMapping = MappingType.Attribute;
                }

                DatabaseHelper.CreateParameterFile(dt, ParameterOutputFile, ParameterField);

                // Adding the table to a DataSet named after Root gives WriteXml the document's
                // root element name.
                var ds = new DataSet((string)Root);
                ds.Tables.Add(dt);

                dt.WriteXml(outputStream);
            }

            LastResult = ResultCode.Success;
            // OutCount mirrors InCount because every fetched row is written to the file.
            OutCount = InCount;

            progress.Complete();
            return OutputFile.ToTaskReturnFile();
        }

        #endregion Internal Functions
    }
}
