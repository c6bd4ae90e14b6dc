/*
 * Lets the user choose an export format (CSV or XML) and any of three data sets (logs, workflow
 * history, task records) for a given set of job ids, then writes the result to disk. On OK, the
 * form asks the log service for the data, copies each selected set into its own DataTable, and
 * asks the user where to save. With one data set selected, the table is written straight to the
 * chosen file. With more than one, each table is written to a temporary file and the files are
 * packed into a zip archive. SaveDataTableToFile picks between DataTable's XML writer and the
 * local CSV builder, and reports failure as a tuple instead of throwing.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using ICSharpCode.SharpZipLib.Zip;

using Quaberia.Core.Log;

namespace Quaberia.UI
{
    public partial class ExportLogsOptionsForm : Form
    {
        #region Private Fields

        /// <summary>
        /// Job ids to export. Only the two-argument constructor sets them, and the Load handler
        /// closes the form when they are null or empty.
        /// </summary>
        private int[] _jobIds;
        /// <summary>
        /// Source of the export data. It stays null when the parameterless constructor is used;
        /// _jobIds is then null too, so the form closes on load before this is ever used.
        /// </summary>
        private LogService _logService;
        #endregion

        #region Public Constructors

        /// <summary>
        /// Builds the controls only; no service or job ids are set.
        /// </summary>
        public ExportLogsOptionsForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Chains to the parameterless constructor so the controls exist before the fields are
        /// assigned.
        /// </summary>
        public ExportLogsOptionsForm(LogService logService, int[] jobIds)
            : this()
        {
            _logService = logService;
            _jobIds = jobIds;
        }

        #endregion

        #region Private Methods

        private void ExportLogsOptionsForm_Load(object sender, EventArgs e)
        {
            // With no jobs the error is shown and the form closes before the format combo box is
            // given any items.
            if(_jobIds == null || _jobIds.Length == 0)
            {
                MessageBox.Show("No jobs selected.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Close();
                return;
            }
            // Binding the enum's values array makes SelectedValue a boxed FormatOption. CSV is
            // first, so it is the initial selection at index 0, which btnCancel_Click treats as
            // unchanged.
            cmbFormat.DataSource = Enum.GetValues(typeof(FormatOption));
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Holds logs, history and tasks in that order. It is used here to require at least one
            // choice and later to count the choices that decide between a zip file and a single
            // file.
            bool[] checkboxes = new bool[] { cbLogs.Checked, cbHistory.Checked, cbTasks.Checked };
            if(!checkboxes.Any(c => c))
            {
                MessageBox.Show("You must select at least one data type to export.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // SelectedValue is formatted as the enum name, for example "XML", and parsed back into
            // the enum.
            var format = (FormatOption)Enum.Parse(typeof(FormatOption), $"{cmbFormat.SelectedValue}");

            // export the logs
            var getLogsResult = _logService.ExportLogs(_jobIds, cbLogs.Checked, cbHistory.Checked, cbTasks.Checked);
            // A service failure stops here, before any file dialog opens, and the form stays open.
            if(!getLogsResult.success)
            {
                MessageBox.Show($"An error occurred whilst exporting the log data.\n\n{getLogsResult.errorMessage}", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // All three tables are always created. Each gets columns and rows only when its box is
            // checked and the service returned at least one record, so a later Rows.Count > 0
            // tells which sets have data to write.
            var logDataTable = new DataTable("Log");
            var historyDataTable = new DataTable("History");
            var taskDataTable = new DataTable("Task");
            if(cbLogs.Checked && getLogsResult.logs != null && getLogsResult.logs.Any())
            {
                logDataTable.Columns.Add("Id", typeof(int));
                logDataTable.Columns.Add("WorkflowId", typeof(string));
                logDataTable.Columns.Add("TaskId", typeof(string));
                logDataTable.Columns.Add("LogType", typeof(string));
                logDataTable.Columns.Add("Date", typeof(DateTime));
                logDataTable.Columns.Add("JobNumber", typeof(int));
                logDataTable.Columns.Add("Message", typeof(string));
                foreach(var log in getLogsResult.logs)
                {
                    // Values are added by position, so their order must match the columns added
                    // just above; the history and task loops follow the same rule.
                    logDataTable.Rows.Add(log.Id, log.WorkflowId, log.TaskId, log.LogType, log.Date, log.JobNumber, log.Message);
                }
            }
            if(cbHistory.Checked && getLogsResult.history != null && getLogsResult.history.Any())
            {
                historyDataTable.Columns.Add("Id", typeof(int));
                historyDataTable.Columns.Add("WorkflowId", typeof(string));
                historyDataTable.Columns.Add("StartDate", typeof(DateTime));
                historyDataTable.Columns.Add("EndDate", typeof(DateTime));
                historyDataTable.Columns.Add("Result", typeof(string));
                historyDataTable.Columns.Add("ArchivePath", typeof(string));
                foreach(var job in getLogsResult.history)
                {
                    historyDataTable.Rows.Add(job.Id, job.WorkflowId, job.StartDate, job.EndDate, job.Result, job.ArchivePath);
                }
            }
            if(cbTasks.Checked && getLogsResult.tasks != null && getLogsResult.tasks.Any())
            {
                taskDataTable.Columns.Add("Id", typeof(int));
                taskDataTable.Columns.Add("JobNumber", typeof(int));
                taskDataTable.Columns.Add("TaskId", typeof(string));
                taskDataTable.Columns.Add("TaskName", typeof(string));
                taskDataTable.Columns.Add("TaskType", typeof(string));
                taskDataTable.Columns.Add("StartDate", typeof(DateTime));
                taskDataTable.Columns.Add("EndDate", typeof(DateTime));
                taskDataTable.Columns.Add("Result", typeof(string));
                taskDataTable.Columns.Add("InCount", typeof(int));
                taskDataTable.Columns.Add("OutCount", typeof(int));
                taskDataTable.Columns.Add("ErrorCount", typeof(int));
                foreach(var jobItem in getLogsResult.tasks)
                {
                    taskDataTable.Rows.Add(jobItem.Id, jobItem.JobNumber, jobItem.TaskId, jobItem.TaskName, jobItem.TaskType, jobItem.StartDate, jobItem.EndDate, jobItem.Result, jobItem.InCount, jobItem.OutCount, jobItem.ErrorCount);
                }
            }

            using(var sfd = new SaveFileDialog())
            {
                // Example: with Logs and Tasks checked the count is 2, which gives the zip filter.
                // With only History checked and XML selected, the filter is the XML one.
                sfd.Filter = (checkboxes.Where(c => c).Count() > 1) ? "Zip Files (*.zip)|*.zip" : ((format == FormatOption.CSV) ? "Comma Separated Value (*.csv)|*.csv" : "XML Files (*.xml)|*.xml");
                sfd.RestoreDirectory = true;
                sfd.ValidateNames = true;
                if(sfd.ShowDialog(this) == DialogResult.OK)
                {
                    // The filter set above decides the mode, so this branch runs exactly when more
                    // than one box was checked.
                    if(sfd.Filter.Contains("Zip Files"))
                    {
                        // For example, XML gives "xml", so the history file is named
                        // "history.xml".
                        string extension = format.ToString().ToLower();
                        var fileNames = new List<string>();
                        // A random folder under the system temp path keeps the fixed file names
                        // from meeting files left by another export.
                        string tempFolder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
                        Directory.CreateDirectory(tempFolder);
                        if(logDataTable.Rows.Count > 0)
                        {
                            // Each data set is first written to a new temporary folder under a fixed
                            // name such as "logs.csv", then packed and deleted below.
                            string file = Path.Combine(tempFolder, "logs." + extension);
                            var fileResult = SaveDataTableToFile(logDataTable, file, format);
                            if(!fileResult.success)
                            {
                                MessageBox.Show(fileResult.errorMessage, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }
                            fileNames.Add(file);
                        }
                        if(historyDataTable.Rows.Count > 0)
                        {
                            string file = Path.Combine(tempFolder, "history." + extension);
                            var fileResult = SaveDataTableToFile(historyDataTable, file, format);
                            if(!fileResult.success)
                            {
                                MessageBox.Show(fileResult.errorMessage, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }
                            fileNames.Add(file);
                        }
                        if(taskDataTable.Rows.Count > 0)
                        {
                            string file = Path.Combine(tempFolder, "tasks." + extension);
                            var fileResult = SaveDataTableToFile(taskDataTable, file, format);
                            if(!fileResult.success)
                            {
                                MessageBox.Show(fileResult.errorMessage, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }
                            fileNames.Add(file);
                        }
                        // File.Create replaces any existing file at the chosen path.
                        using(var stream = File.Create(sfd.FileName))
                        using(var zipper = new ZipOutputStream(stream))
                        {
                            try
                            {
                                foreach(string fileName in fileNames)
                                {
                                    FileInfo fileInfo = new FileInfo(fileName);
                                    // Only the file name is used for the entry, so the archive is
                                    // flat and holds names such as "logs.csv". The entry size is
                                    // taken from the temporary file's length.
                                    var entry = new ZipEntry(Path.GetFileName(fileName))
                                    {
                                        Size = fileInfo.Length
                                    };
                                    zipper.PutNextEntry(entry);
                                    using(var fileStream = File.OpenRead(fileName))
                                    {
                                        // Copying into the zip stream writes this entry's data;
                                        // the next PutNextEntry call ends the current entry.
                                        fileStream.CopyTo(zipper);
                                    }
                                    // Each temporary file is deleted as soon as its content has
                                    // been copied into the archive.
                                    File.Delete(fileName);
                                }
                                zipper.Finish();
                                zipper.Close();
                            }
                            catch(Exception ex)
                            {
                                // A failure while packing shows the message and returns without
                                // offering to open the file.
                                MessageBox.Show($"An error occurred whilst exporting the log data.\n\n{ex.Message}", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }
                        }
                    }
                    else
                    {
                        // Single-file branch: only one box was checked, so at most one of these
                        // tables has rows, and that table is written to the chosen path.
                        if(logDataTable.Rows.Count > 0)
                        {
                            var fileResult = SaveDataTableToFile(logDataTable, sfd.FileName, format);
                            if(!fileResult.success)
                            {
                                MessageBox.Show(fileResult.errorMessage, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }
                        }
                        if(historyDataTable.Rows.Count > 0)
                        {
                            var fileResult = SaveDataTableToFile(historyDataTable, sfd.FileName, format);
                            if(!fileResult.success)
                            {
                                MessageBox.Show(fileResult.errorMessage, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }
                        }
                        if(taskDataTable.Rows.Count > 0)
                        {
                            var fileResult = SaveDataTableToFile(taskDataTable, sfd.FileName, format);
                            if(!fileResult.success)
                            {
                                MessageBox.Show(fileResult.errorMessage, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }
                        }
                    }
                    // Reached after either branch finishes without returning early; the user
                    // chooses whether to open the saved file.
                    if(MessageBox.Show($"The logs were successfully saved to '{sfd.FileName}'.\n\nWould you like to open this file now?", "Logs saved", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        Process.Start(sfd.FileName);
                    }
                }
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Compares the controls with the designer defaults: CSV selected and only Logs
            // checked. Any other state counts as a change and needs confirmation; for example,
            // choosing XML (index 1) makes the question appear.
            bool dataChanged = cmbFormat.SelectedIndex > 0 || cbHistory.Checked || cbTasks.Checked || !cbLogs.Checked;
            bool closeForm = !dataChanged;
            if(dataChanged)
            {
                closeForm = MessageBox.Show("Are you sure you want to close this form? The log data will not be exported.", "Are you sure?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
            }
            if(closeForm)
            {
                Close();
            }
        }

        /// <summary>
        /// Returns (true, "") on success. Any exception is caught and turned into (false, prefixed
        /// message), so callers can show the message and stop.
        /// </summary>
        private (bool success, string errorMessage) SaveDataTableToFile(DataTable dataTable, string file, FormatOption format)
        {
            bool success = false;
            string message = "";
            try
            {
                if(format == FormatOption.XML)
                {
                    // XML is written by DataTable.WriteXml. CSV is first built in memory as one
                    // string and then written with File.WriteAllText.
                    dataTable.WriteXml(file);
                }
                else
                {
                    string csv = ConvertDataTableToCSV(dataTable);
                    File.WriteAllText(file, csv);
                }
                success = true;
            }
            catch(Exception ex)
            {
                message = $"An error occurred whilst exporting the log data.\n\n{ex.Message}";
            }
            return (success, message);
        }

        /// <summary>
        /// Produces one header line of column names followed by one line per row, with every field
        /// wrapped in double quotes.
        /// </summary>
        private string ConvertDataTableToCSV(DataTable dataTable)
        {
            var builder = new StringBuilder();
            for(int i = 0; i < dataTable.Columns.Count; i++)
            {
                // Column names are wrapped in quotes but their inner quotes are not doubled.
                builder.Append("\"" + dataTable.Columns[i].ColumnName + "\"");
                if((i + 1) != dataTable.Columns.Count)
                {
                    builder.Append(",");
                }
            }
            builder.AppendLine();
            foreach(DataRow row in dataTable.Rows)
            {
                // Each value is formatted as text with the current culture, any inner quote is
                // doubled, and the whole value is wrapped in quotes. For example, He said "hi"
                // becomes "He said ""hi""". A DBNull value becomes "".
                builder.AppendLine(string.Join(",", row.ItemArray.Select(o => string.Format("\"{0}\"", $"{o}".Replace("\"", "\"\"")))));
            }
            return builder.ToString();
        }

        #endregion

        /// <summary>
        /// The order of the members matters: CSV at index 0 is the default in the combo box, and
        /// each lowercased name is used as the file extension inside the zip.
        /// </summary>
        private enum FormatOption
        {
            CSV,
            XML
        }
    }
}
