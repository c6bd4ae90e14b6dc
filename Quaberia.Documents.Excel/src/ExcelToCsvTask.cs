using System;
using System.Data;
using System.Xml.Serialization;
using System.ComponentModel;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace Quaberia.Documents.Excel
{
    /// <summary>
    /// Task provides the ability to convert an Excel document .XLS or .XLSX to a CSV file.
    /// </summary>
    [Serializable]
    [TaskAttribute("Excel To CSV", "Workflow")]
    [HelpLinkAttribute("excel/excel-to-csv.html")]
    public class ExcelToCsvTask : BaseDataTableExcelTask
    {
        /// <summary>
        /// Properties used to direct Excel to CSV operation.
        /// </summary>
        /// <value>The output file.</value>
        [DisplayName("Output File")]
        [Description("The CSV file to write to.")]
        [Category("File Settings")]
        public QuaberiaObject OutputFile { get; set; }

        /// <summary>
        /// Gets or sets the start line, useful if the CSV file needs to skip a number of lines from the Excel file.
        /// </summary>
        /// <value>The start line.</value>
        [DisplayName("Start Line")]
        [Description("The line in the Excel sheet you want to export from.")]
        [Category("Excel Settings")]
        public int StartLine { get; set; }

        /// <summary>
        /// Gets or sets the end line, useful if the CSV file needs to skip a number of lines from the Excel file.
        /// </summary>
        /// <value>The end line.</value>
        [DisplayName("End Line")]
        [Description("The line in the Excel sheet you want to export to.")]
        [Category("Excel Settings")]
        public int EndLine { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExcelToCsvTask"/> class.
        /// </summary>
        public ExcelToCsvTask()
            : base()
        {
            Name = "Excel To CSV";
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "excel_to_csv.csv");
            StartLine = 0;
            // An EndLine of -1 means export through the last row of the table.
            EndLine = -1;
        }

        /// <summary>
        /// Overrides the run method to provide the excel to CSV operation.
        /// </summary>
        /// <param name="progress">The progress object which receives task progress updates.</param>
        /// <param name="log">The log object to write log information to.</param>
        /// <param name="input">A <see cref="QuaberiaObject"/> compatible object from the previous
        /// task or from a call to run given this task as its object.</param>
        /// <returns></returns>
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            QuaberiaObject returnObject = new QuaberiaObject(QuaberiaObjectType.FileValue);
            
            try
            {
                // The output file is opened before the sheet is read, so it is created even when
                // reading fails.
                using (var stream = OutputFile.OpenWrite("Output File", false))
                {
                    var writer = new System.IO.StreamWriter(stream) { AutoFlush = true };

                    using (writer)
                    {
                        base.RunInternal(progress, log, input);

                        if (Success)
                        {
                            // lastLine is exclusive and 0-based over table rows; with StartLine 2
                            // and EndLine 5, rows 2, 3 and 4 are written.
                            int lastLine = (EndLine != -1 ? EndLine : DataTable.Rows.Count);
                            float div = lastLine;
                            int i = 0;

                            for (int row = StartLine; row < lastLine; row++)
                            {
                                // Empty rows are skipped but still count toward progress.
                                if (!DataTable.Rows[row].IsEmpty())
                                {
                                    string line = "";
                                    for (int column = 0, n = DataTable.Columns.Count; column < n; column++)
                                    {
                                        // Every field is quoted and followed by a comma, so each
                                        // line ends with a trailing comma; e.g. a and b give
                                        // "a","b",.
                                        line += $"\"{DataTable.Rows[row][column].ToString().Replace("\"", "\"\"")}\",";
                                    }
                                    writer.WriteLine(line);
                                }

                                 // Progress is i divided by lastLine, not by the number of rows in
                                 // range, so with StartLine above 0 it stops below 100 before
                                 // Complete.
                                 progress.Update(Convert.ToInt32(((i++) / div) * 100));
                            }

                            // The count logged is the whole table's row count, not the number of
                            // lines written.
                            log.Debug(string.Format("Written '{0}' lines to file '{1}'", DataTable.Rows.Count, OutputFile));
                            LastResult = ResultCode.Success;

                            returnObject = OutputFile.ToTaskReturnFile();
                        }
                        else
                        {
                            LastResult = ResultCode.Fail;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
                LastResult = ResultCode.Fail;
            }

            progress.Complete();

            return returnObject;
        }
    }
}
