/*
 * Generates a report from a report file through the reporting engine and writes it to a file in
 * the chosen format, optionally printing it first. After connecting, the task registers itself as
 * the engine host, takes the export service from Site, loads the report and adds each criterion.
 * It then runs an optional print pass and finally exports to the output file. Any exception is
 * logged and turns the result into a failure; the returned object names the output file only when
 * the export reached its end.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Sage.Accounting.Common;
using Sage.Reporting.Engine.Integration;
using WeltaFen.Sage200V10.Helpers;
using WeltaFen.Sage200V10.Objects;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Core.TypeConverters;
using Quaberia.Printing;

namespace WeltaFen.Sage200V10
{
    using Quaberia.Common.Serialization;

    [Serializable()]
    [Task("Export Report", "Workflow"),
    HelpLink("sage-200/run-reports.html")]
    public class ExportReport : BaseSage200Task, IReportingEngineHost
    {
        #region Properties

        /// <summary>
        /// The report file
        /// </summary>
        [Category("Report Settings"), DisplayName("Report File")]
        [Description("The Sage report file to use to generate the report.")]
        public QuaberiaObject ReportFile { get; set; }

        /// <summary>
        /// The output file path
        /// </summary>
        [Category("Report Settings"), DisplayName("Output File")]
        [Description("The file to write the generated report to.")]
        public QuaberiaObject OutputFile { get; set; }

        /// <summary>
        /// The report export type
        /// </summary>
        [Category("Report Settings"), DisplayName("Output Type")]
        [Description("The output type of the report.")]
        public ReportExportTypeEnum ReportExportType { get; set; }

        /// <summary>
        /// Report criteria
        /// </summary>
        [Category("Report Settings"), DisplayName("Criteria")]
        [Description("Criteria to use for the report.")]
        [TypeConverter(typeof(VariableCollectionTypeConverter))]
        public List<Variable> Criteria { get; set; }

        /// <summary>
        /// Set to true if the report should be printed
        /// </summary>
        [Category("Report Settings"), DisplayName("Should Print")]
        [Description("Set to true if you would like the exported report to be printed.")]
        public bool ShouldPrint { get; set; }

        /// <summary>
        /// Printer name to send the report to
        /// </summary>
        [Category("Report Settings"), DisplayName("Printer")]
        [Description("Printer to send the report to if printing is enabled. Leave empty to use the default printer.")]
        public QuaberiaObject Printer { get; set; }

        /// <summary>
        /// IReportingEngineSite member
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        [Browsable(false)]
        public IReportingEngineSite Site { get; set; }
        #endregion

        #region Public Methods

        /// <summary>
        /// Constructor
        /// </summary>
        public ExportReport()
            : base()
        {
            // The defaults give a PDF export with no criteria and no printing. Printer starts as
            // an empty static value, which keeps the current default printer.
            this.Name = "Export Report";
            this.ReportFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            this.OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            this.ReportExportType = ReportExportTypeEnum.PDF;
            this.Criteria = new List<Variable>();
            this.ShouldPrint = false;
            this.Printer = new QuaberiaObject(QuaberiaObjectType.StaticValue);
        }

        /// <summary>
        /// Main runtime method for the task
        /// </summary>
        /// <param name="progress">The IProgress interface to report progress with</param>
        /// <param name="log">The ILog interface to write logging with</param>
        /// <param name="input">The QuaberiaObject input from the parent tasks</param>
        /// <returns>The QuaberiaObject results of the task</returns>
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);

            // The caller receives this empty file value when the connection fails or an exception
            // is thrown before the export finishes.
            QuaberiaObject output = new QuaberiaObject(QuaberiaObjectType.FileValue);

            try
            {
                if (this.Connect())
                {
                    // Aggregate without a seed throws on an empty sequence, so the log line is
                    // built only when there is at least one criterion. For example, criteria
                    // Region=North and Year=2 log "Reporting Criteria: Region = North, Year = 2".
                    if (this.Criteria.Any())
                    {
                        log.Debug("Reporting Criteria: " + this.Criteria
                            .Select(x => $"{x.Key} = {(string)x.Value}")
                            .Aggregate((s1, s2) => s1 + ", " + s2));
                    }

                    // CreateInstance receives this task as the host. Site is never assigned in
                    // this class, so it must already be populated when GetService is called on it
                    // on the next line.
                    var reportingEngine = new ReportingEngine();
                    reportingEngine.CreateInstance(this);
                    var exporter = (IExportService)this.Site.GetService(ServiceIdentifiers.Export);

                    //  Sage's LoadFromFile function doesn't throw an exception now when it fails
                    this.ReportFile.CallFileReadFunction((f) => exporter.Load(f));

                    // List-valued criteria are passed as string arrays and all others as single
                    // strings. For example, a list value of "N" and "S" becomes a two-element
                    // array under the same key.
                    foreach (Variable criterion in this.Criteria)
                    {
                        if (criterion.Value.Type == QuaberiaObjectType.ListValue)
                        {
                            exporter.Criteria.Add(criterion.Key, ((List<string>)criterion.Value).ToArray());
                        }
                        else
                        {
                            exporter.Criteria.Add(criterion.Key, (string)criterion.Value);
                        }
                    }

                    // Background mode applies to both the optional print pass and the file export.
                    var exportFlags = ExportFlags.BackgroundMode;

                    if (this.ShouldPrint)
                    {
                        exportFlags |= ExportFlags.Print;

                        // A PrinterHelper is created only when Printer has a value. Otherwise the
                        // helper is null, the using statement skips disposal, and the job goes to
                        // the current default printer. The helper is disposed when the ShouldPrint
                        // block ends.
                        using var ph = this.Printer.HasValue
                            ? new PrinterHelper(this._log)
                            : null;

                        if (ph != null)
                        {
                            var desiredPrinter = (string)this.Printer;
                            var change = false;

                            // The requested printer is selected by changing the default printer.
                            // If the current default can't be read, the change is attempted
                            // anyway. Otherwise it is made only when the names differ by an exact,
                            // case-sensitive comparison.
                            if (ph.GetDefaultPrinterName(out var oldPrinter))
                            {
                                change = !desiredPrinter.Equals(oldPrinter);
                            }
                            else
                            {
                                change = true;
                            }

                            if (change)
                            {
                                // A failed switch is not fatal: it is logged as a warning and
                                // printing continues on whichever printer is the default.
                                if (!ph.SetDefaultPrinterName(desiredPrinter))
                                {
                                    this._log.Warning($"An error occurred while attempting to set the default printer to " +
                                        $"'{desiredPrinter}', the existing default printer will be used.");
                                }
                            }
                        }

                        // The print pass runs with ExportType.File and no path. The Print flag is
                        // then cleared so the file export does not print a second time:
                        // BackgroundMode|Print becomes BackgroundMode again.
                        exporter.Run(ExportType.File, null, exportFlags);
                        exportFlags &= ~ExportFlags.Print;
                    }

                    //  Sage's RunEx function doesn't throw an exception now when it fails
                    this.OutputFile.CallFileWriteFunction((f) => exporter.Run(ReportExportType, f, exportFlags));
                    output = this.OutputFile.ToTaskReturnFile();

                    this.LastResult = ResultCode.Success;

                    // One report in and one file out, so both counts are set to 1.
                    this.InCount = this.OutCount = 1;
                }
                else
                {
                    this.LastResult = ResultCode.Fail;
                }
            }
            catch (Exception ex)
            {
                // Exceptions never escape RunInternal; the failure is reported through LastResult
                // and the log.
                log.Error(ex);
                this.LastResult = ResultCode.Fail;
            }

            progress.Complete();

            return output;
        }

        /// <summary>
        /// IReportingEngineHost member
        /// </summary>
        /// <param name="identifier">The guid identifier passed from the engine</param>
        /// <returns>Returns the object</returns>
        public object GetService(Guid identifier)
        {
            // Returns null for every identifier, so this host offers the reporting engine no
            // services of its own.
            return null;
        }
        #endregion
    }
}
