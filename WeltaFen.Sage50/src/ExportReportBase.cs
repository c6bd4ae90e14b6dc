/*
 * Runs a Sage 50 report through the Sage reporting engine and exports it to a file, with optional
 * printing first. After connecting, RunInternal gets the engine's export service and gives it the
 * company login, data path and DSN. It then loads the report file and applies each criterion. If
 * printing is on, it may switch the default printer and prints, then exports the same loaded
 * report to OutputFile with the chosen format. The result is a copy of OutputFile, or an empty
 * file value on failure.
 */
namespace WeltaFen.Sage50
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;

    using WeltaFen.Objects;
    using Quaberia.Core;
    using Quaberia.Core.Extensions;
    using Quaberia.Core.Interfaces;
    using Quaberia.Core.Objects;
    using Quaberia.Core.TypeConverters;
    using Quaberia.Sage.Reporting.Sage50;
    using Quaberia.Sage.Sage50;
    using Quaberia.Sage.Sage50.Objects;

    using Sage.Reporting.Engine.Integration;

    using Quaberia.Printing;

    [Serializable]
    public class ExportReportBase : Quaberia.Sage.Sage50.Sage50Base
    {
        #region Input Parameters
        [Category("Report Settings")]
        [DisplayName("Report File")]
        [Description("The path to the report you want to run.")]
        public QuaberiaObject ReportFile { get; set; }

        [Category("Report Settings")]
        [DisplayName("Output File")]
        [Description("File to export the report to.")]
        public QuaberiaObject OutputFile { get; set; }

        [Browsable(false)]
        public ExportType OutputType { get; set; }

        [Category("Report Settings")]
        [DisplayName("Output Type")]
        [Description("The output type of the report.")]
        public ReportExportTypeEnum ReportExportType { get; set; }

        /// <summary>
        /// Each entry becomes one report criterion. List values are passed as string arrays and all
        /// other values as single strings.
        /// </summary>
        [Category("Report Settings")]
        [DisplayName("Criteria")]
        [Description("Criteria to use for the report.")]
        [TypeConverter(typeof(VariableCollectionTypeConverter))]
        public List<Variable> Criteria { get; set; }

        [Category("Report Settings")]
        [DisplayName("Should Print")]
        [Description("Set to true if you would like the exported report to be printed.")]
        public bool ShouldPrint { get; set; }

        [Category("Report Settings")]
        [DisplayName("Printer")]
        [Description("Printer to send the report to if printing is enabled. Leave empty to use the default printer.")]
        public QuaberiaObject Printer { get; set; }
        #endregion

        #region Constructor
        public ExportReportBase()
            : base()
        {
            Name = "Export Report";
            ReportFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "sage_50_export_report.pdf");
            OutputType = ExportType.PDF;
            ReportExportType = ReportExportTypeEnum.OutputPdf;
            Criteria = new List<Variable>();
            ShouldPrint = false;
            Printer = new QuaberiaObject(QuaberiaObjectType.StaticValue);
        }
        #endregion

        #region Methods
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            // Left empty unless the export finishes, so a failed run returns an empty file value.
            QuaberiaObject result = new QuaberiaObject(QuaberiaObjectType.FileValue);

            try
            {
                if (Connect())
                {
                    IReportingEngineHost host = new ReportHost();
                    IReportingEngineSite engine = ((IReportingEngine)new ReportingEngine()).CreateInstance(host);
                    IExportService export = (IExportService)(object)engine.GetService(ServiceIdentifiers.Export);
                    export.SetAttribute("UID", Company.Username);
                    export.SetAttribute("PWD", Company.Password);
                    export.SetAttribute("DIR", Company.DataPath);
                    // The DSN name is built from the company's major version, so version 28 gives
                    // "SageLine50v28".
                    export.SetAttribute("DSN", $"SageLine50v{Company.MajorVersion}");

                    // The Any check is needed because Aggregate throws on an empty sequence.
                    if (Criteria.Any())
                    {
                        log.Debug($"Reporting Criteria: {Criteria.Select(x => $"{x.Key} = {(string)x.Value}").Aggregate((s1, s2) => $"{s1}, {s2}")}", LogLevelEnum.Task);
                    }

                    // The report has to be loaded before criteria are added and before Run is
                    // called.
                    ReportFile.CallFileReadFunction((f) => export.Load(f));

                    foreach (Variable var in Criteria)
                    {
                        if (var.Value.Type != QuaberiaObjectType.ListValue)
                        {
                            // Non-list values are converted to strings through QuaberiaObject's
                            // explicit string conversion.
                            export.Criteria.Add(var.Key, (string)var.Value);
                        }
                        else
                        {
                            export.Criteria.Add(var.Key, ((List<string>)var.Value).ToArray());
                        }
                    }

                    // UseCriteria is set for printing and for exporting, so the criteria added
                    // above apply to both runs.
                    ExportFlags printFlags = ExportFlags.UseCriteria;

                    if (ShouldPrint)
                    {
                        printFlags = printFlags | ExportFlags.PrintToDefaultDevice;

                        PrinterHelper helper = null;

                        // With no printer name given, printing goes to whatever is already the
                        // default printer.
                        if (Printer.HasValue)
                        {
                            helper = new PrinterHelper(_log);
                            string printer = (string)Printer;
                            bool changed = false;

                            // The default is changed only when the requested printer differs from
                            // the current one. If the current default cannot be read, it is
                            // treated as different and a change is attempted.
                            if (helper.GetDefaultPrinterName(out string existing))
                            {
                                changed = !printer.Equals(existing);
                            }
                            else
                            {
                                changed = true;
                            }
                            
                            if (changed && !helper.SetDefaultPrinterName(printer))
                            {
                                // Failing to set the printer is not fatal, and the run prints to
                                // the existing default.
                                _log.Warning($"An error occurred while attempting to set the default printer to '{printer}', the existing default printer will be used.");
                            }
                        }

                        // Printing is a separate Run on the same loaded report before the file
                        // export. If it throws, the catch below records Fail and no file is
                        // written.
                        export.Run(ExportType.Printer, null, printFlags);

                        if (helper != null)
                        {
                            helper.Dispose();
                            helper = null;
                        }
                    }

                    // OutputFile supplies the path to write to, and the engine writes the report
                    // there in the chosen ReportExportType.
                    OutputFile.CallFileWriteFunction((f) => export.Run(ReportExportType, f, ExportFlags.UseCriteria));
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
        #endregion
    }
}
