/*
 * Runs a saved report through the reporting engine and exports it to a file, optionally printing
 * it first. If the company connection succeeds, RunInternal builds an engine site from a
 * ReportHost. It then passes the company credentials, data path and a version-based DSN to the
 * export service, loads the report file and adds each criterion. After an optional print pass it
 * writes the output file. The input argument is never read, and any exception is logged and ends
 * the run as a failure that returns an empty static value.
 */
using Quaberia.Sage.Sage50;
using Quaberia.Core.Attributes;
using System.ComponentModel;
using System.Collections.Generic;
using Quaberia.Core.TypeConverters;
using Quaberia.Core.Objects;
using Quaberia.Core.Interfaces;
using Sage.Reporting.Engine.Integration;
using Quaberia.Core.Extensions;
using System;
using System.IO;
using System.Linq;
using Quaberia.Printing;

namespace Quaberia.Sage.Reporting.Sage50
{
    [Serializable]
    [System("Accounting", "Sage 50 UK Reporting")]
    [Task("Export Report", "Reporting")]
    [HelpLink("sage-50-uk-reporting/export-reports.html")]
    public class ExportReportBase : Sage50Base
    {
        [Category("Report Settings")]
        [DisplayName("Report File"), Description("The path to the report you want to run.")]
        public QuaberiaObject ReportFile { get; set; }

        [Category("Report Settings")]
        [DisplayName("Output File"), Description("File to export the report to.")]
        public QuaberiaObject OutputFile { get; set; }

        /// <summary>
        /// Hidden from the property grid; the export below takes its format from ReportExportType,
        /// not from this property.
        /// </summary>
        [Browsable(false)]
        public ExportType OutputType { get; set; }

        /// <summary>
        /// Cast straight to ExportType at export time, so each member's number selects the engine
        /// export type with the same value.
        /// </summary>
        [Category("Report Settings")]
        [DisplayName("Output Type"), Description("The output type of the report.")]
        public ReportExportTypeEnum ReportExportType { get; set; }

        /// <summary>
        /// Each entry's value is passed as one string, or as a string array when its type is
        /// ListValue.
        /// </summary>
        [Category("Report Settings")]
        [DisplayName("Criteria"), Description("Criteria to use for the report.")]
        [TypeConverter(typeof(VariableCollectionTypeConverter))]
        public List<Variable> Criteria { get; set; }

        [Category("Report Settings")]
        [DisplayName("Should Print"), Description("Set to true if you would like the exported report to be printed.")]
        public Boolean ShouldPrint { get; set; }

        [Category("Report Settings")]
        [DisplayName("Printer"), Description("Printer to send the report to if printing is enabled. Leave empty to use the default printer.")]
        public QuaberiaObject Printer { get; set; }

        public ExportReportBase()
        {
            // Defaults give a PDF export to a fixed file name, with printing off and an empty
            // report path, criteria list and printer.
            Name = "Export Report";
            ReportFile = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            OutputFile = new QuaberiaObject(QuaberiaObjectType.StaticValue, "sage_50_export_report.pdf");
            OutputType = ExportType.PDF60;
            ReportExportType = ReportExportTypeEnum.PDF;
            Criteria = new List<Variable>();
            ShouldPrint = false;
            Printer = new QuaberiaObject(QuaberiaObjectType.StaticValue);
        }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);

            // Stays an empty static value unless the file export completes, so every failure path
            // returns it unchanged.
            QuaberiaObject result = new QuaberiaObject(QuaberiaObjectType.StaticValue);

            try
            {
                // When Connect returns false nothing is exported and the result is Fail, with no
                // exception logged.
                if (Connect())
                {
                    IReportingEngineHost host = new ReportHost();
                    // ReportHost answers null for every service request, so the site gets no
                    // services from its host.
                    IReportingEngineSite site = ((IReportingEngine)new ReportingEngine()).CreateInstance(host);

                    var export = (IExportService)site.GetService(ServiceIdentifiers.Export);
                    export.SetAttribute("UID", Company.Username);
                    export.SetAttribute("PWD", Company.Password);
                    export.SetAttribute("DIR", Company.DataPath);
                    // The DSN carries the company's major version, e.g. version 27 gives
                    // SageLine50v27.
                    export.SetAttribute("DSN", string.Format("SageLine50v{0}", Company.MajorVersion));

                    if (Criteria.Any())
                    {
                        // Aggregate without a seed throws on an empty sequence, hence the Any
                        // guard; two criteria A and B log as "A = x, B = y".
                        log.Debug("Reporting Criteria: " + Criteria.Select(x => x.Key + " = " + (string)x.Value).Aggregate((s1, s2) => s1 + ", " + s2));
                    }

                    // The report is loaded before criteria are added and before either Run call
                    // uses it.
                    ReportFile.CallFileReadFunction((f) => export.Load(f));

                    foreach (var criteria in Criteria)
                    {
                        if (criteria.Value.Type != QuaberiaObjectType.ListValue)
                        {
                            export.Criteria.Add(criteria.Key, (string)criteria.Value);
                        }
                        else
                        {
                            export.Criteria.Add(criteria.Key, ((List<String>)criteria.Value).ToArray());
                        }
                    }

                    // Header is also passed to the file export below, so both runs include it.
                    ExportFlags flags = ExportFlags.Header;

                    if (ShouldPrint)
                    {
                        flags |= ExportFlags.Print;

                        PrinterHelper printerHelper = null;

                        // With no printer value the system default printer is left as it is.
                        if (Printer.HasValue)
                        {
                            printerHelper = new PrinterHelper(_log);

                            var printer = (String)Printer;

                            Boolean isChangeNeeded = false;

                            String defaultPrinter;

                            // If the default printer's name can't be read, the change is attempted
                            // anyway.
                            if (printerHelper.GetDefaultPrinterName(out defaultPrinter))
                            {
                                isChangeNeeded = !printer.Equals(defaultPrinter);
                            }
                            else
                            {
                                isChangeNeeded = true;
                            }

                            if (isChangeNeeded)
                            {
                                // The print run takes no printer argument, so the chosen printer
                                // is made the default first; a failed change only logs a warning
                                // and printing goes ahead.
                                if (!printerHelper.SetDefaultPrinterName(printer))
                                {
                                    _log.Warning("An error occurred while attempting to set the default printer to '" + printer + "', the existing default printer will be used.");
                                }
                            }
                        }

                        // Print pass with a fixed print type and no output path, separate from the
                        // file export that follows.
                        export.Run(ExportType.PrintPdf5, null, flags);

                        // The helper exists only when a printer was named, so disposal is guarded
                        // by the null check.
                        if (printerHelper != null)
                        {
                            printerHelper.Dispose();
                            printerHelper = null;
                        }
                    }

                    // The file export runs whether or not printing happened, using
                    // ReportExportType cast to ExportType.
                    OutputFile.CallFileWriteFunction((f) => export.Run((ExportType)ReportExportType, f, ExportFlags.Header));

                    // On success the returned value is a clone of OutputFile instead of the empty
                    // result.
                    result = OutputFile.Clone();

                    LastResult = ResultCode.Success;
                }
                else
                {
                    LastResult = ResultCode.Fail;
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
                LastResult = ResultCode.Fail;
            }

            progress.Complete();

            return result;
        }
    }

    /// <summary>
    /// Minimal engine host: Site is stored but not read here, and GetService returns null for any
    /// identifier.
    /// </summary>
    [Serializable]
    public class ReportHost : IReportingEngineHost
    {
        public IReportingEngineSite Site
        {
            get; set;
        }
        public object GetService(Guid identifier)
        {
            return null;
        }
    }

    /// <summary>
    /// Values are not consecutive because each is cast to ExportType by number; XLSX = 14 selects
    /// the ExportType member numbered 14.
    /// </summary>
    public enum ReportExportTypeEnum
    {
        XML = 0,
        PDF = 1,
        HTML = 2,
        XLS = 4,
        TXT = 5,
        CSV = 7,
        XLSX = 14
    }
}
