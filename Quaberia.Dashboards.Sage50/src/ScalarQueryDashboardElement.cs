/*
 * Base for dashboard elements whose numeric value comes from one SQL result row. CalculateValue
 * runs the subclass's Query through an ExportQuery that writes a temporary XML file of rows/row
 * elements, then loads that file and hands the first row to the subclass's ProcessResult. The
 * temporary file is deleted in a finally block. Connection must be assigned before CalculateValue
 * is called.
 */
namespace Quaberia.Dashboards.Sage50.DashboardElements
{
    using System.IO;
    using System.Xml;

    using WeltaFen.Sage50;
    using Quaberia.Core.Connections;
    using Quaberia.Core.Interfaces;
    using Quaberia.Core.Objects;
    using Quaberia.Core.Progress;
    using Quaberia.Dashboards.Core.Interfaces;
    using Quaberia.Dashboards.Core.Objects;
    using Quaberia.Sage.Sage50.Objects;

    public abstract class ScalarQueryDashboardElement : NumericDashboardElement, IConnectionDashboardElement<Sage50Company>
    {
        /// <summary>
        /// SQL text run against the connection. Its column aliases become attributes on each row
        /// element, which ProcessResult reads by name.
        /// </summary>
        protected abstract string Query { get; }

        /// <summary>
        /// Receives the first row element and is expected to set Value from its attributes.
        /// </summary>
        protected abstract void ProcessResult(XmlNode result);

        [System.Xml.Serialization.XmlIgnore]
        public Sage50Company Connection { get; set; }

        /// <summary>
        /// When the export reports failure, the code returns exportQuery.LastResult without setting
        /// Value. When it succeeds with no rows, it returns Fail; otherwise it returns LastResult
        /// after ProcessResult has run. An exception from loading the file or from ProcessResult
        /// propagates after the file is deleted.
        /// </summary>
        public override ResultCode CalculateValue(Quaberia.Core.Task parentTask, ILog log, bool taskDebugLoggingEnabled)
        {
            var resultCode = ResultCode.Success;

            // GetTempFileName creates an empty file on disk, which is why deletion sits in
            // finally.
            var outputFile = Path.GetTempFileName();

            try
            {
                // Root and Row set the element names that the "/rows/row" XPath below depends on;
                // changing one means changing both.
                var exportQuery = new ExportQuery
                                  {
                                      Parent = parentTask.Parent,
                                      ConnectionPointer = new ConnectionPointer<Sage50Company>(this.Connection),
                                      OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, outputFile),
                                      Query = this.Query,
                                      Root = "rows",
                                      Row = "row",
                                      DebugLoggingEnabled = taskDebugLoggingEnabled
                                  };

                // Query is read again here. Subclasses that use DateTime.Now may therefore log
                // text that differs slightly from the text that ran.
                log.Debug(string.Format("Running query for the '{0}' element: {1}", this.Title, this.Query));
                exportQuery.Run(new NullProgress(), log, new QuaberiaObject());

                resultCode = exportQuery.LastResult;
                if (exportQuery.Success)
                {
                    var doc = new XmlDocument();
                    doc.Load(outputFile);

                    var rows = doc.SelectNodes("/rows/row");
                    // An empty result gives Fail with no value set. The temporary file
                    // is still deleted because return passes through finally.
                    if (rows.Count == 0)
                    {
                        log.Error("The query did not return any results.");
                        return ResultCode.Fail;
                    }

                    // Any rows after the first are ignored.
                    var result = rows[0];
                    this.ProcessResult(result);
                }
            }
            finally
            {
                File.Delete(outputFile);
            }

            return resultCode;
        }
    }
}
