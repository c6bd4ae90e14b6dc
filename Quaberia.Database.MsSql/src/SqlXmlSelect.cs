/*
 * Runs the configured query after parameter substitution and writes the first column of each
 * returned row, as a string, into OutputFile one after another, with no separator or enclosing
 * element. It relies on BaseMsSqlTask having opened MsSqlConnection before RunMsSqlInternal is
 * called. Any exception propagates to RunInternal, which logs it and sets the task to Fail. The
 * reader is closed in a finally block whether or not writing succeeds.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text;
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
    [Task("MS SQL XML Select", "Workflow")]
    public class SqlXmlSelect : BaseMsSqlTask
    {
        #region Editable fields

        [Category("Output Settings"), DisplayName("Output File"), Description("File created containing the output of the query.")]
        public QuaberiaObject OutputFile { get; set; }

        [Category("Query Settings"), DisplayName("Parameter Input File"), Description("File containing the parameters that will be replaced in the query.")]
        public QuaberiaObject ParameterInput { get; set; }

        [Category("Query Settings"), DisplayName("Parameter Output File"), Description("File that will contain the parameters created from the query.")]
        public QuaberiaObject ParameterOutputFile { get; set; }

        [Category("Query Settings"), DisplayName("Parameter Field"), Description("Parameter to use when building the output file.")]
        public QuaberiaObject ParameterField { get; set; }

        #endregion

        public SqlXmlSelect()
        {
            Name = "MS SQL XML Select";
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "ms_sql_xml_select_output.xml");
            ParameterInput = new QuaberiaObject(QuaberiaObjectType.FileValue);
            ParameterOutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            ParameterField = new QuaberiaObject(QuaberiaObjectType.StaticValue);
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
            
            // Progress moves to 1 before the query runs; Complete sets the final value once
            // writing finishes.
            progress.Update(1);
            log.Info("Starting query");
            // Placeholders in Query are replaced with values from ParameterInput before the text
            // reaches ExecuteReader.
            var query = DatabaseHelper.ProcessParameterFile(Query, ParameterInput);
            // The reader is opened before the output file.
            SqlDataReader reader = (SqlDataReader)DatabaseHelper.ExecuteReader(MsSqlConnection.DbConnection, query, TimeoutInt, null);

            try
            {
            // Because the query runs first, an error from ExecuteReader is thrown before
            // OutputFile is opened.
            using (var stream = OutputFile.OpenWrite("Output File"))
            using (var streamWriter = new StreamWriter(stream))
            {
                log.Info("Building XML output");

                // For simplicity we're using a SqlDataReader. Need to manually build the XML
                while (reader.Read())
                {
                    // A DBNull value is not null, so it is checked for explicitly.
                    if (reader[0] != null && !reader.IsDBNull(0))
                    {
                    // Values are appended with no separator, so rows "<a/>" and "<b/>" give
                    // "<a/><b/>"; GetString throws if the first column is not a string type.
                    streamWriter.Write(reader.GetString(0));
                    }
                }
            }
            }
            finally
            {
                // The reader is closed even when writing throws, and the exception still
                // propagates afterwards.
                if (reader != null) reader.Close();
            }

            LastResult = ResultCode.Success;
            progress.Complete();
            // The written output file is returned as the task's result.
            return OutputFile.ToTaskReturnFile();
        }
    }
}
