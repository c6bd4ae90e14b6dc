/*
 * Builds an HTML integration report from XML success and fail files and emails it through a
 * SendEmail task configured with this task's settings. RunInternal first counts matching records
 * with ShouldSendReport and CountRecords and skips sending when none are found. Otherwise
 * GenerateEmailReport renders a header, one table per file set with records, and a footer into the
 * report template. Counting and rendering select records with the same XPath, built by the shared
 * _reportHelper, which exists only while RunInternal runs. Files that fail to load are silently
 * skipped when counting but logged and counted as errors when rendering.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Xml;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Database;
using Quaberia.Core.Editors;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Core.Properties;
using Quaberia.Internet.Email.Editors;
using Quaberia.Internet.Email.Helpers;
using Quaberia.Internet.Email.Objects;
using Quaberia.Internet.Email.Objects.IntegrationReporting;

namespace Quaberia.Internet.Email
{
    [Serializable]
    [System("Web", "Email")]
    [Task("Send Integration Report", "Workflow")]
    [HelpLink("email/send-integration-report.html")]
    public class EmailIntegrationReport : Task
    {
        #region Properties        
        
        [Category("Connection Settings")]
        [DisplayName("SMTP Connection")]
        [Description("The SMTP server account to send the emails from.")]
        [Editor(typeof(ConnectionTypeEditor<Objects.BaseSmtpConnection>), typeof(UITypeEditor))]
        public ConnectionPointer<Objects.BaseSmtpConnection> ConnectionPointer { get; set; }

        [Category("Email Settings")]
        [DisplayName("Report Settings")]
        [Description("Configuration settings for the integration report.")]
        [Editor(typeof(IntegrationReportSettingsTypeEditor), typeof(UITypeEditor))]
        public IntegrationReportSettings ReportSettings { get; set; }

        [Category("Email Settings")]
        [DisplayName("From")]
        [Description("The email address to send from.")]
        public QuaberiaObject From { get; set; }

        [Category("Email Settings")]
        [DisplayName("Name")]
        [Description("You can optionally include a name to send the email from, e.g Mr Person <mr.person@mycompany.com>.")]
        public QuaberiaObject FromName { get; set; }

        [Category("Email Settings")]
        [DisplayName("To")]
        [Description("The email address or list of email addresses to send to.")]
        public QuaberiaObject To { get; set; }

        [Category("Email Settings")]
        [DisplayName("Cc")]
        [Description("The email address or list of email addresses to send a CC to.")]
        public QuaberiaObject Cc { get; set; }

        [Category("Email Settings")]
        [DisplayName("Bcc")]
        [Description("The email address or list of email addresses to send a BCC to.")]
        public QuaberiaObject Bcc { get; set; }

        private int _retries;
        [Category("Email Settings")]
        [DisplayName("Retries")]
        [Description("The number of times to retry sending the email if an error occurs.")]
        public int Retries
        {
            get { return _retries; }
            // Negative values are clamped, so setting -2 stores 0 and setting 3 stores 3.
            set { _retries = (value >= 0) ? value : 0; }
        }

        [Category("Email Settings")]
        [DisplayName("Attachments")]
        [Description("List of file paths to send with the email.")]
        public QuaberiaObject Attachments { get; set; } = new QuaberiaObject(QuaberiaObjectType.ListValue);

        #endregion

        #region Vars

        /// <summary>
        /// Created at the start of each RunInternal and cleared at its end; CountRecords, the table
        /// methods behind GenerateEmailReport and OutputSubHeader all depend on it being set.
        /// </summary>
        private IntegrationReportHelper _reportHelper;

        #endregion

        #region Constructor

        public EmailIntegrationReport() 
            : base()
        {
            Name = "Send Integration Report";
            ConnectionPointer = new ConnectionPointer<Objects.BaseSmtpConnection>();
            ReportSettings = new IntegrationReportSettings();
            From = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            To = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            Cc = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            Bcc = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            // Defaults to one retry; the value is passed straight to the SendEmail task.
            Retries = 1;
        }
         
        #endregion

        #region Methods

        /// <summary>
        /// Always returns an object: the SendEmail result when a report is sent, otherwise a new
        /// empty one. progress.Complete runs after the try block, so it is reached even when an
        /// exception was logged.
        /// </summary>
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            var empty = new QuaberiaObject();
            try
            {
                // InCount is the number of configured file entries, not records; for example two
                // success files and one fail file give 3.
                InCount = ReportSettings.SuccessFiles.Count + ReportSettings.FailFiles.Count;

                // Must be assigned before ShouldSendReport and GenerateEmailReport, both of which
                // read it.
                _reportHelper = new IntegrationReportHelper();

                // The body is rendered only inside this branch, after records were found; the
                // SendEmail task copies this task's connection, addresses, attachments, retries
                // and Parent and uses the report name as its subject.
                if (ShouldSendReport())
                {
                    // Create a send email task using our configuration
                    var sendEmailTask = new SendEmail()
                    {
                        Attachments = Attachments,
                        Bcc = Bcc,
                        Body = GenerateEmailReport(),
                        Cc = Cc,
                        ConnectionPointer = ConnectionPointer,
                        DebugLoggingEnabled = DebugLoggingEnabled,
                        From = From,
                        FromName = FromName,
                        Retries = Retries,
                        HTMLBody = true,
                        Parent = Parent,
                        Subject = ReportSettings.ReportName,
                        To = To
                    };

                    // Delivery and its retries are left to SendEmail; this task only copies its
                    // result code afterwards.
                    empty = sendEmailTask.Run(progress, log, input);
                    
                    // Map the result so it sets our error count property 'LastResult' correctly
                    LastResult = sendEmailTask.LastResult;
                }
                else
                {
                    // Reached when every file yields zero records, including when no files are
                    // configured or all of them fail to load.
                    log.Info("Integration report not sent, the success/fail files do not contain any records.");
                    LastResult = ResultCode.SuccessNoData;
                }
            }
            catch (Exception e)
            {
                log.Error(e);
                LastResult = ResultCode.Fail;
            }

            progress.Complete();
            // After this, GenerateEmailReport cannot render file tables until RunInternal sets the
            // helper again.
            _reportHelper = null;

            return empty;
        }
        
        /// <summary>
        /// Stops scanning as soon as any file yields a record: for example with success files
        /// holding 0 and 3 records, the loop ends after the second file and no fail file is opened.
        /// Returns false when both lists are empty.
        /// </summary>
        private bool ShouldSendReport()
        {
            var recordCount = 0;

            for (var i = 0; recordCount == 0 && i < ReportSettings.SuccessFiles.Count; i++)
            {
                recordCount += CountRecords(ReportSettings.SuccessFiles[i]);
            }

            for (var i = 0; recordCount == 0 && i < ReportSettings.FailFiles.Count; i++)
            {
                recordCount += CountRecords(ReportSettings.FailFiles[i]);
            }

            return recordCount > 0;
        }

        /// <summary>
        /// Sums the records in every file the entry resolves to, using the same namespaces and
        /// XPath as GetReportTable. Any exception ends counting silently and returns the total
        /// reached so far, so an unreadable or malformed file can count as zero.
        /// </summary>
        private int CountRecords(InputFile inputFile)
        {
            var recordCount = 0;

            try
            {
                foreach (var file in inputFile.GetFiles())
                {
                    using (var stream = file.OpenRead())
                    {
                        var xmlDocument = new XmlDocument();
                        xmlDocument.Load(stream);

                        var namespaceManager = new XmlNamespaceManager(xmlDocument.NameTable);

                        // Prefixes registered here are the ones the record and condition XPath may
                        // use; an unregistered prefix would make SelectNodes throw.
                        foreach (var customNamespace in _reportHelper.GetNamespaces(inputFile))
                        {
                            namespaceManager.AddNamespace(customNamespace.Prefix, customNamespace.Uri);
                        }

                        var xmlDataType = _reportHelper.GetDataType(inputFile);

                        // An unrecognised data type contributes no records rather than failing.
                        if (xmlDataType != null)
                        {
                            // The conditions fragment is appended directly to the record path, so
                            // it narrows which record nodes are selected.
                            var recordXPath = xmlDataType.RecordXPath + _reportHelper.BuildConditionsXPath(inputFile.Conditions, inputFile.Fields, xmlDataType.ErrorXPath);
                            var records = xmlDocument.SelectNodes(recordXPath, namespaceManager);
                            recordCount += records.Count;
                        }
                    }
                }
            }
            catch { }

            return recordCount;
        }

        /// <summary>
        /// Requires _reportHelper to be set, as it is during RunInternal. Produces the HTML body: a
        /// header with workflow and start details, the success tables, then the fail tables, then a
        /// footer, all substituted for the %body% marker of the report template.
        /// </summary>
        public string GenerateEmailReport()
        {
            var outputHtml = new StringBuilder();

            string startedMessage;

            // The start details come from the current job record; if that lookup throws for any
            // reason, the start time of the first enabled task is used instead, or the current
            // time when no task is enabled, and the trigger is omitted.
            try
            {
                var jobRecord = Parent.Reporting.GetJob(Parent.Reporting.CurrentJobNumber);
                startedMessage = $"Workflow Started: {jobRecord.StartDate}<br/>Trigger: {jobRecord.Trigger}";
            }
            catch (Exception)
            {
                var firstEnabledTask = Parent.Tasks.FirstOrDefault(t => t.Enabled);
                var startDate = firstEnabledTask != null ? firstEnabledTask.LastBegan : DateTime.Now;
                startedMessage = $"Workflow Started: {startDate}";
            }

            EmailReportHelper.OutputHeader(outputHtml, ReportSettings.ReportName, Parent.Name, startedMessage);
            // GetReportTable returns an empty string for a file set with no records or an error,
            // so such sets add only a blank line.
            foreach (var inputFile in ReportSettings.SuccessFiles)
            {
                outputHtml.AppendLine(GetReportTable(inputFile, true));
            }

            foreach (var inputFile in ReportSettings.FailFiles)
            {
                outputHtml.AppendLine(GetReportTable(inputFile, false));
            }

            // The link comes from this class's HelpLink attribute; the literal is used only when
            // no such attribute is found.
            var url = (GetType().GetCustomAttribute(typeof(HelpLinkAttribute)) as HelpLinkAttribute)?.Link ?? "https://docs.vendor.example/workflow/";
            var footerMessage = $"You have received this message because your email address is listed in the <a href=\"{url}\" style=\"color:#c00000\">'{Name}'</a> task in the '{Parent.Name}' workflow. If you do not wish to receive these emails, please remove your email address from this task within Quaberia.";

            outputHtml.AppendLine("<table align=\"center\">");
            EmailReportHelper.OutputTableRow(outputHtml, false, $"<p style=\"font-size: 12px; color: #6E6E6E;\">{footerMessage}</p>");
            outputHtml.AppendLine("</table>");

            // Only the %body% marker is replaced; the rest of the template is kept as it is.
            return Resources.ReportEmailTemplate.Replace("%body%", outputHtml.ToString());
        }

        /// <summary>
        /// Returns a sub-header plus table for one file entry, or an empty string when no records
        /// match, the data type is unknown, or an error occurs. The table is built first and its
        /// record total decides whether anything is returned, so the sub-header can show the total,
        /// e.g. 2 and 5 records across two files give 7.
        /// </summary>
        private string GetReportTable(InputFile inputFile, bool success)
        {
            try
            {
                var xmlDataType = _reportHelper.GetDataType(inputFile);
                if (xmlDataType != null)
                {
                    var recordXPath = xmlDataType.RecordXPath + _reportHelper.BuildConditionsXPath(inputFile.Conditions, inputFile.Fields, xmlDataType.ErrorXPath);
                    var totalRecordsFound = 0;
                    var outputTable = new StringBuilder();

                    outputTable.AppendLine("<table align=\"center\">");

                    GetTableHeader(inputFile, success, outputTable);

                    outputTable.AppendLine("<tbody>");

                    foreach (var file in inputFile.GetFiles())
                    {
                        using (var stream = file.OpenRead())
                        {
                            var xmlDocument = new XmlDocument();
                            xmlDocument.Load(stream);

                            var namespaceManager = new XmlNamespaceManager(xmlDocument.NameTable);

                            foreach (var customNamespace in _reportHelper.GetNamespaces(inputFile))
                            {
                                namespaceManager.AddNamespace(customNamespace.Prefix, customNamespace.Uri);
                            }

                            var records = xmlDocument.SelectNodes(recordXPath, namespaceManager);

                            if (records.Count > 0)
                            {
                                GetTableSubHeader(inputFile, success, file, outputTable);
                                GetTableRows(inputFile, records, namespaceManager, xmlDataType.ErrorXPath, success, outputTable);
                                totalRecordsFound += records.Count;
                            }

                            // Incremented for every file opened, whether or not it had matching
                            // records.
                            OutCount++;
                        }
                    }

                    outputTable.AppendLine("</tbody>");
                    outputTable.AppendLine("</table>");

                    if (totalRecordsFound > 0)
                    {
                        var outputHeader = new StringBuilder();
                        OutputSubHeader(outputHeader, inputFile, totalRecordsFound, success);
                        return outputHeader.ToString() + outputTable.ToString();
                    }
                }
                else
                {
                    Parent.Log.Warning($"The type '{inputFile.Format} {inputFile.DataType}' was not recognised");
                }
            }
            catch (Exception e)
            {
                // Any failure drops the whole file entry from the report, even if earlier files
                // had rows, and raises ErrorCount by one.
                var successFail = success ? "success" : "fail";
                Parent.Log.Warning("An error occurred when processing the " + _reportHelper.GetFormatName(inputFile) + " " + _reportHelper.GetDataType(inputFile).Name + " " + successFail + " file, so it will not appear in the report: " + e.Message);
                Parent.Log.Error(e);
                ErrorCount++;
            }

            return String.Empty;
        }

        /// <summary>
        /// Writes one summary row above the table. The data type name is lower-cased and pluralized
        /// by count, so recordCount 3 with success gives '3 &lt;plural name&gt; successfully
        /// imported into &lt;format&gt;'.
        /// </summary>
        private void OutputSubHeader(StringBuilder html, InputFile inputFile, int recordCount, bool success)
        {
            var formatName = _reportHelper.GetFormatName(inputFile);
            // The "Quaberia XML" format is shown to recipients as "Sage".
            if (formatName == "Quaberia XML")
            {
                formatName = "Sage";
            }
            var dataName = _reportHelper.GetDataType(inputFile).Name.ToLower();
            dataName = IntegrationReportHelper.PluralizeDataTypeName(dataName, recordCount);

            string output;
            if (success)
            {
                output = $"{recordCount} {dataName} successfully imported into {formatName}";
            }
            else
            {
                output = $"{recordCount} {dataName} failed to import into {formatName}";
            }

            html.AppendLine("<table align=\"center\">");
            EmailReportHelper.OutputTableRow(html, false, output);
            html.AppendLine("</table>");
        }

        /// <summary>
        /// Column widths are percentages: success tables split 100 across the fields, fail tables
        /// give 40 to the Errors column and split 60 across the fields. For example four fields
        /// give 25% each on success, and 15% each plus 40% on fail; three success fields give 33.3
        /// after rounding to one decimal. With no fields a fail table has a single Errors column at
        /// 100% and a success table an empty row.
        /// </summary>
        private void GetTableHeader(InputFile inputFile, bool success, StringBuilder table)
        {
            var percentageColumnWidth = 100;

            table.AppendLine("<thead>");
            table.AppendLine("<tr>");
            
            if (inputFile.Fields.Count > 0)
            {
                percentageColumnWidth = 40;
                var percentage = Math.Round((success ? 100 : 100 - percentageColumnWidth) / (double)inputFile.Fields.Count, 1);

                foreach (var field in inputFile.Fields)
                {
                    table.AppendFormat("<td width=\"{0}%\">{1}</td>", percentage, field.Name);
                }
            }

            if (!success)
            {
                table.AppendFormat("<td width=\"{0}%\">Errors</td>", percentageColumnWidth);
            }
            
            table.AppendLine("</tr>");
            table.AppendLine("</thead>");

        }

        /// <summary>
        /// Adds a grey full-width row naming the source file, shown relative to the workflow
        /// working directory when it sits inside it. colspan matches the header: the field count
        /// plus one for the Errors column on fail tables. Nothing is added when the file has no
        /// path.
        /// </summary>
        private void GetTableSubHeader(InputFile inputFile, bool success, QuaberiaObject file, StringBuilder table)
        {
            var fileSource = (string)file.ToTaskReturnFile();

            if (!string.IsNullOrEmpty(fileSource))
            {
                if (fileSource.StartsWith(Parent.WorkingDirectory + "\\"))
                {
                    fileSource = fileSource.Replace(Parent.WorkingDirectory + "\\", String.Empty);
                }

                table.AppendLine("<tr>");
                var columnCount = inputFile.Fields.Count + (!success ? 1 : 0);
                table.AppendLine($"<td colspan=\"{columnCount}\" style=\"background-color: #e0e0e0; font-size: smaller;\">FILE: {fileSource}</td>");
                table.AppendLine("</tr>");
            }
        }

        /// <summary>
        /// Writes one row per record with a cell per field, in the same order as the header, then
        /// an Errors cell for fail tables.
        /// </summary>
        private void GetTableRows(InputFile inputFile, XmlNodeList records, XmlNamespaceManager namespaceManager, string errorXPath, bool success, StringBuilder table)
        {
            foreach (XmlNode record in records)
            {
                table.AppendLine("<tr>");
                foreach (var field in inputFile.Fields)
                {
                    // The field XPath is evaluated relative to the record node; a missing node
                    // still emits a cell via GetTableData(null), so columns stay aligned.
                    var fieldNode = record.SelectSingleNode(field.XPath, namespaceManager);
                    if (fieldNode != null)
                    {
                        if (field.Type != null)
                        {
                            var fieldValue = fieldNode.InnerText;
                            string fieldText = null;

                            // Typed values are parsed and reformatted; a value that does not
                            // parse, or a type without a case here, leaves fieldText null and the
                            // raw text is shown.
                            switch (field.Type)
                            {
                                case FieldTypeEnum.Number:
                                    if (decimal.TryParse(fieldValue, out decimal numericValue))
                                    {
                                        try
                                        {
                                            if (!string.IsNullOrWhiteSpace(field.Format))
                                            {
                                                // An invalid custom format string makes ToString
                                                // throw FormatException, which falls back to the
                                                // default formatting below.
                                                fieldText = numericValue.ToString(field.Format);
                                            }
                                            else
                                            {
                                                fieldText = numericValue.ToString();
                                            }
                                        }
                                        catch
                                        {
                                            fieldText = numericValue.ToString();
                                        }
                                    }    
                                    break;
                                case FieldTypeEnum.Boolean:
                                    if (bool.TryParse(fieldValue, out bool boolValue))
                                    {
                                        // Normalises accepted spellings such as 'true' or 'TRUE'
                                        // to 'True'.
                                        fieldText = boolValue.ToString();
                                    }                            
                                    break;
                                case FieldTypeEnum.DateTime:
                                    
                                    if (DateTime.TryParse(fieldValue, out DateTime dateTimeValue))
                                    {
                                        try
                                        {
                                            if (!string.IsNullOrWhiteSpace(field.Format))
                                            {
                                                fieldText = dateTimeValue.ToString(field.Format);
                                            }
                                            else
                                            {
                                                fieldText = dateTimeValue.ToString();
                                            }
                                        }
                                        catch
                                        {
                                            fieldText = dateTimeValue.ToString();
                                        }
                                    }                                
                                    break;
                            }

                            if (fieldText == null)
                            {
                                fieldText = fieldValue;
                            }

                            table.AppendLine(EmailReportHelper.GetTableData(fieldText));
                        }
                        else
                        {
                            // Fields without a type are shown as a reformatted date when their
                            // text parses as one under the current culture, otherwise as raw text.
                            if (DateTime.TryParse(fieldNode.InnerText, out DateTime dateTimeValue))
                            {
                                table.AppendLine(EmailReportHelper.GetTableData(dateTimeValue.ToString()));
                            }
                            else
                            {
                                table.AppendLine(EmailReportHelper.GetTableData(fieldNode.InnerText));
                            }
                        }
                    }
                    else
                    {
                        table.AppendLine(EmailReportHelper.GetTableData(null));
                    }
                }

                if (!success)
                {
                    // Several error nodes are HTML-encoded and separated by a blank line, e.g. two
                    // errors give 'first<br /><br />second'; a record with none gets a generic
                    // message naming the input format.
                    var errorNodes = record.SelectNodes(errorXPath, namespaceManager);
                    table.AppendLine("<td style=\"color: #c00000;\">");

                    if (errorNodes.Count > 0)
                    {
                        for (var i = 0; i < errorNodes.Count; i++)
                        {
                            var errorNode = errorNodes[i];

                            if (i != 0)
                            {
                                table.Append("<br /><br />");
                            }

                            table.Append(WebUtility.HtmlEncode(errorNode.InnerText));
                        }
                    }
                    else
                    {
                        table.AppendFormat("An unknown error caused the record to fail to import into {0}", inputFile.Format);
                    }

                    table.AppendLine("</td>");
                }
                table.AppendLine("</tr>");
            }
        }

        #endregion
    }
}
