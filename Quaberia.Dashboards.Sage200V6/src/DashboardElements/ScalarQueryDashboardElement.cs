/*
 * Runs a subclass's SQL against a Sage 200 company and turns the first result row into the
 * element's numeric value. CalculateValue exports the query results as XML to a temporary file,
 * reads the file back, and hands the first row to the subclass's ProcessResult. The file is
 * deleted on every exit path.
 */
using Quaberia.Core;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Core.Progress;
using WeltaFen.Sage200V6;
using WeltaFen.Sage200V6.Helpers;
using Quaberia.Core.Connections;
using Quaberia.Dashboards.Core.Interfaces;
using Quaberia.Dashboards.Core.Objects;
using System.IO;
using System.Xml.Serialization;
using System.Xml;

namespace Quaberia.Dashboards.Sage200V6.DashboardElements
{
    /// <summary>
    /// Subclasses supply only the SQL text and how to read the row; Connection must be set before
    /// CalculateValue runs.
    /// </summary>
    public abstract class ScalarQueryDashboardElement : NumericDashboardElement, IConnectionDashboardElement<Sage200Company>
    {
        [XmlIgnore]
        public Sage200Company Connection { get; set; }

        protected abstract string Query { get; }

        protected abstract void ProcessResult(XmlNode result);

        /// <summary>
        /// Returns the export task's last result unless it succeeded with no rows, in which case
        /// the element fails.
        /// </summary>
        public override ResultCode CalculateValue(Task parentTask, ILog log, bool taskDebugLoggingEnabled)
        {
            var resultCode = ResultCode.Success;

            // The temporary file is created up front so that the finally block always has a path
            // to delete.
            var outputFile = Path.GetTempFileName();

            try
            {
                // Root and Row set the element names that the XPath below expects; changing either
                // here means changing "/rows/row" too.
                var exportQuery = new ExportQueryV2
                {
                    Parent = parentTask.Parent,
                    ConnectionPointer = new ConnectionPointer<Sage200Company>(this.Connection),
                    OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, outputFile),
                    Query = new QuaberiaObject(Query),
                    Root = new QuaberiaObject("rows"),
                    Row = new QuaberiaObject("row"),
                    DebugLoggingEnabled = taskDebugLoggingEnabled
                };

                // NullProgress means the export reports no progress to any caller.
                exportQuery.Run(new NullProgress(), log);

                // The code keeps the export's own result as the element's result, whether the
                // export succeeds or fails.
                resultCode = exportQuery.LastResult;

                // On failure the file is not read and ProcessResult is skipped, so Value keeps
                // whatever it held before.
                if (exportQuery.Success)
                {
                    var resultDocument = new XmlDocument();
                    resultDocument.Load(outputFile);

                    var resultRows = resultDocument.SelectNodes("/rows/row");

                    if (resultRows.Count == 0)
                    {
                        log.Error("The query did not return any results.");
                        return ResultCode.Fail;
                    }

                    // Only the first row is used; scalar queries such as SUM return a single row.
                    var result = resultRows[0];

                    ProcessResult(result);
                }
            }
            finally
            {
                // Runs on a normal return, on the early Fail return and when an exception is
                // thrown.
                File.Delete(outputFile);
            }

            return resultCode;
        }
    }
}
