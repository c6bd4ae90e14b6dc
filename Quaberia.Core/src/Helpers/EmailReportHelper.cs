/*
 * Builds HTML emails and sends them over SMTP. There are three kinds: workflow run reports,
 * connection failure reports and connection expiry notices. Each public sender fills a MimeMessage
 * and calls a private body builder. The builder writes header and table rows into a StringBuilder
 * through OutputHeader, OutputTableRow and GetTableData, then swaps the result into the
 * ReportEmailTemplate resource at %body%. SendEmail finds the SMTP connection, sets the From
 * address, connects, authenticates if needed and sends, returning whether the send succeeded. The
 * senders catch exceptions and log them through the ILog they are given.
 */
namespace Quaberia.Core.Helpers
{
    using MailKit.Net.Smtp;
    using MimeKit;
    using System;
    using Quaberia.Core;
    using Quaberia.Core.Connections;
    using Quaberia.Core.Extensions;
    using Quaberia.Core.Interfaces;
    using Quaberia.Core.Log;
    using Quaberia.Core.Objects;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Data;
    using Quaberia.Core.Database;
    using Quaberia.Core.Properties;
    using Settings = Quaberia.Core.Settings;

    /// <summary>
    /// Holds only static members and one constant, so no state is shared between calls.
    /// </summary>
    public class EmailReportHelper
    {
        /// <summary>
        /// From address used unless a configured SMTP connection is found and a non-empty send-from
        /// address is also set.
        /// </summary>
        private const string DefaultFromAddress = "noreply@vendor.example";

        #region Workflow Reports

        /// <summary>
        /// Sends only when the workflow lists recipient addresses, which InternetAddressList.Parse
        /// reads as an address list. A parse error, or any error while building the body, lands in
        /// the catch below and is logged; no email goes out.
        /// </summary>
        public static void SendWorkflowReport(Workflow workflow, ReportingService reporting, int jobNumber, ILog log)
        {
            try
            {
                var toAddressString = workflow.EmailReportAddresses;

                if (!String.IsNullOrEmpty(toAddressString))
                {
                    var htmlBody = GetWorkflowReportHtmlBody(workflow, reporting, jobNumber);

                    var bodyBuilder = new BodyBuilder();
                    bodyBuilder.HtmlBody = htmlBody;

                    var message = new MimeMessage();

                    message.To.AddRange(InternetAddressList.Parse(toAddressString));

                    message.Subject = "Quaberia Workflow Report for '" + workflow.Name + "'";
                    message.Body = bodyBuilder.ToMessageBody();

                    // The true/false result is ignored here; SendEmail has already logged any
                    // failure.
                    SendEmail(message, log);
                }
                else
                {
                    log.Error("Unable to send the workflow report, no email addresses were specified in the workflow properties");
                }
            }
            catch (Exception ex)
            {
                log.Error("Unable to send the report due to the following error: " + ex.Message);
            }
        }

        /// <summary>
        /// The job summary is read outside any try, so if GetJob fails the whole report is dropped
        /// by the caller's catch. The task table and log sections each have their own try, so a
        /// failure there only swaps that section for an error paragraph.
        /// </summary>
        private static string GetWorkflowReportHtmlBody(Workflow workflow, ReportingService reporting, int jobNumber)
        {
            var job = reporting.GetJob(jobNumber);
            var html = new StringBuilder();
            // Each SendReport value completes this sentence; for example Always gives "...a report
            // when this workflow runs."
            var message = "<p>You have received this message because your email address is set to receive a report when this workflow ";

            if (workflow.EmailReport == Workflow.SendReport.Always)
            {
                message += "runs.";
            }

            if (workflow.EmailReport == Workflow.SendReport.OnFailure)
            {
                message += "fails.";
            }

            if (workflow.EmailReport == Workflow.SendReport.OnErrorFlag)
            {
                message += "has an error.";
            }

            message += " If you do not wish to receive these emails, you can change the notification settings for this workflow from within Quaberia.</p>";

            // The support contact paragraph is added only for the failure and error-flag settings,
            // not for Always.
            if (workflow.EmailReport == Workflow.SendReport.OnFailure || workflow.EmailReport == Workflow.SendReport.OnErrorFlag)
            {
                message += "<p>If the problem persists you can contact our support team using <a href=\"mailto:support@vendor.example\">support@vendor.example</a></p>";
            }

            // The workflow name is encoded because OutputHeader inserts text as raw HTML; message
            // is already HTML, so it is passed through unchanged.
            OutputHeader(html, "Workflow Report", HtmlEncode(workflow.Name), message);

            html.AppendLine("<table align=\"center\">");

            html.AppendLine("<thead><tr>");
            html.AppendLine("<th style=\"width:180px\">Key</th>");
            html.AppendLine("<th>Value</th>");
            html.AppendLine("</tr></thead>");
            OutputTableRow(html, true, "Workflow Name", HtmlEncode(workflow.Name));
            OutputTableRow(html, true, "Result", HtmlEncode(job.Result));
            // Start and end use the current culture's default DateTime format.
            OutputTableRow(html, true, "Start Time", job.StartDate.ToString());
            OutputTableRow(html, true, "End Time", job.EndDate.ToString());
            OutputTableRow(html, true, "Trigger", job.Trigger.ToString());

            html.AppendLine("</table>");

            try
            {
                var jobItems = reporting.GetJobItemsForJob(jobNumber);

                html.AppendLine("<table align=\"center\">");

                OutputTableRow(html, false, "The tasks that ran are shown in the table below.");

                html.AppendLine("</table>");

                html.AppendLine("<table align=\"center\">");

                html.AppendLine("<thead><tr>");
                html.AppendLine("<th style=\"width:180px\">Task</th>");
                html.AppendLine("<th style=\"width:60px\">Result</th>");
                html.AppendLine("<th>Start</th>");
                html.AppendLine("<th>End</th>");
                html.AppendLine("<th>Data In</th>");
                html.AppendLine("<th>Data Out</th>");
                html.AppendLine("<th>Data Errors</th>");
                html.AppendLine("</tr></thead>");

                foreach (var jobItem in jobItems)
                {
                    // Task rows show only the time part of start and end, while the summary table
                    // above shows full date and time. Text fields are encoded; the counts are
                    // numbers and need no encoding.
                    OutputTableRow(html, true, HtmlEncode(jobItem.TaskName), HtmlEncode(jobItem.Result), jobItem.StartDate.ToLongTimeString(), jobItem.EndDate.ToLongTimeString(), jobItem.InCount.ToString(), jobItem.OutCount.ToString(), jobItem.ErrorCount.ToString());
                }

                html.AppendLine("</table>");
            }
            catch (Exception ex)
            {
                html.AppendLine("<p>");
                html.Append("An error has prevented Quaberia from providing the task statuses in this email: ");
                html.AppendLine(HtmlEncode(ex.Message));
                html.AppendLine("</p>");
            }

            // Whether the log section appears depends on the workflow's EmailLog setting, decided
            // by ShouldIncludeSection.
            if (ShouldIncludeSection(workflow.EmailLog, workflow))
            {
                try
                {
                    using (LogService logService = new LogService())
                    {
                        var logs = logService.ListLogsForJob(jobNumber, -1);

                        if (logs.Rows.Count > 0)
                        {
                            html.AppendLine("<table align=\"center\">");

                            OutputTableRow(html, false, "Please see the log below for more detail about what took place.");

                            html.AppendLine("</table>");

                            // Removing Id here keeps it out of both the header and the cells that
                            // DataTableToHtml writes.
                            logs.Columns.Remove(logs.Columns["Id"]);

                            html.AppendLine(DataTableToHtml(logs));
                        }
                        else
                        {
                            html.AppendLine("<p>");
                            html.AppendLine("<br>No log messages were found for this run of the workflow.");
                            html.AppendLine("</p>");
                        }
                    }
                }
                catch (Exception ex)
                {
                    html.AppendLine("<p>");
                    html.Append("An error has prevented Quaberia from providing the log messages in this email: ");
                    html.AppendLine(HtmlEncode(ex.Message));
                    html.AppendLine("</p>");
                }
            }

            // String.Replace swaps every %body% in the template, not just the first.
            var template = Resources.ReportEmailTemplate;

            return template.Replace("%body%", html.ToString());
        }

        /// <summary>
        /// Turns characters such as &lt; and &amp; into entities, so plain text shows literally
        /// when placed in cells that take raw HTML.
        /// </summary>
        private static string HtmlEncode(string value)
        {
            return System.Net.WebUtility.HtmlEncode(value);
        }

        /// <summary>
        /// Maps a SendLog setting to yes or no using the workflow's LastResult and ErrorFlag. With
        /// OnFailure, a Cancelled result returns false even though it is not a success. Any value
        /// outside the three cases returns false.
        /// </summary>
        private static bool ShouldIncludeSection(Workflow.SendLog sectionSetting, Workflow workflow)
        {
            switch (sectionSetting)
            {
                case Workflow.SendLog.Always:
                    return true;
                case Workflow.SendLog.OnFailure:
                    return !workflow.LastResult.Success() && workflow.LastResult != ResultCode.Cancelled;
                case Workflow.SendLog.OnErrorFlag:
                    return workflow.ErrorFlag;
                default:
                    return false;
            }
        }
        /// <summary>
        /// Uses the SMTP connection whose id is set in Settings, if that id is not empty and the
        /// lookup finds it. Otherwise it falls back to the first remote connection of the SMTP
        /// type. With the fallback, the From address stays DefaultFromAddress, because the custom
        /// sender is only applied alongside the configured connection.
        /// </summary>
        public static bool SendEmail(MimeMessage message, ILog log)
        {
            bool isSent = false;
            var notificationsSender = DefaultFromAddress;

            // Declared dynamic, so SmtpServer, Port, EncryptionMethod, SmtpUsername, SmtpPassword
            // and Title are bound at runtime. A missing member throws when it is used.
            dynamic smtpInfo = null;

            // The service is disposed before sending; only the connection object it returned is
            // used afterwards.
            using (var connectionService = new ConnectionService())
            {
                var smtpConnectionId = Settings.Instance.SmtpConnectionId;

                if (smtpConnectionId != Guid.Empty)
                {
                    smtpInfo = connectionService.GetConnection(smtpConnectionId);

                    if (smtpInfo != null)
                    {
                        var emailSender = Settings.Instance.SmtpSendFromAddress;

                        if (!String.IsNullOrEmpty(emailSender))
                        {
                            notificationsSender = emailSender;
                        }
                    }
                }

                if (smtpInfo == null)
                {
                    smtpInfo = connectionService.FindRemoteConnection("Quaberia.Internet.Email.Objects.SmtpRemoteConnection");
                }

                if (smtpInfo == null)
                {
                    log.Error("Unable to send the email report, no SMTP details could be determined.");
                    return false;
                }
            }

            // Parse throws on a malformed sender, and this line is outside the try below, so that
            // error reaches the calling method's catch.
            message.From.Add(MailboxAddress.Parse(notificationsSender));

            using (SmtpClient smtpClient = new SmtpClient())
            {
                try
                {
                    // The timeout is 30000 milliseconds, which is 30 seconds for each MailKit
                    // operation. The allowed SSL/TLS protocols come from RunTime.
                    smtpClient.SslProtocols = RunTime.GetSslProtocols();
                    smtpClient.Timeout = 30000;
                    smtpClient.Connect(smtpInfo.SmtpServer, smtpInfo.Port, smtpInfo.EncryptionMethod);

                    // With no username the message is sent without authenticating.
                    if (!String.IsNullOrEmpty(smtpInfo.SmtpUsername))
                    {
                        smtpClient.Authenticate(smtpInfo.SmtpUsername, smtpInfo.SmtpPassword);
                    }

                    smtpClient.Send(message);

                    // message.To is written using the address list's own string form, listing
                    // every recipient.
                    log.Info(String.Format("Report email was sent to '{0}' using the '{1}' SMTP connection", message.To, smtpInfo.Title));

                    isSent = true;
                }
                catch (Exception ex)
                {
                    // Any failure from connecting through sending is logged, leaves isSent false,
                    // and the client is then disposed by the using block.
                    log.Error("Failed to send the workflow report", ex);
                }
            }

            return isSent;
        }

        /// <summary>
        /// Writes one centred table. The logo row comes first, then the title as h1, then the
        /// subtitle as h2, then the message, each only if non-empty. The title row has no bottom
        /// border, the subtitle and message rows do. All values go in as raw HTML, so callers
        /// encode any plain text first.
        /// </summary>
        public static void OutputHeader(StringBuilder html, string title, string subTitle, string message)
        {
            html.AppendLine("<table align=\"center\">");
            OutputTableRow(html, false, "<img src=\"http://www.vendor.example/wp-content/uploads/2015/11/sitelogo100.png\" alt=\"Quaberia Logo\"/>");

            if (!String.IsNullOrEmpty(title))
            {
                OutputTableRow(html, false, string.Format("<h1>{0}</h1>", title));
            }

            if (!String.IsNullOrEmpty(subTitle))
            {
                OutputTableRow(html, true, string.Format("<h2>{0}</h2>", subTitle));
            }

            if (!String.IsNullOrEmpty(message))
            {
                OutputTableRow(html, true, message);
            }
            html.AppendLine("</table>");
        }

        /// <summary>
        /// Renders a DataTable as an HTML table with one header cell per column. A Date column is
        /// 180px wide, a Type column 60px, and every other column takes its width from the browser.
        /// </summary>
        private static string DataTableToHtml(DataTable table)
        {
            var html = new StringBuilder();

            html.AppendLine("<table align=\"center\">");

            html.AppendLine("<thead><tr>");

            foreach (DataColumn column in table.Columns)
            {
                if (column.ColumnName == "Date")
                {
                    html.AppendFormat("<th style=\"width:180px\">{0}</th>", HtmlEncode(column.ColumnName));
                }
                else if (column.ColumnName == "Type")
                {
                    html.AppendFormat("<th style=\"width:60px\">{0}</th>", HtmlEncode(column.ColumnName));
                }
                else
                {
                    html.AppendFormat("<th>{0}</th>", HtmlEncode(column.ColumnName));
                }
            }

            html.AppendLine("</tr></thead>");

            // add rows
            foreach (DataRow row in table.Rows)
            {
                html.AppendLine("<tr>");

                foreach (DataColumn column in table.Columns)
                {
                    if (column.ColumnName != "Id")
                    {
                        // Each value is turned into a string and encoded. A DBNull becomes an
                        // empty string, so the cell renders &nbsp; through GetTableData.
                        html.AppendLine(GetTableData(HtmlEncode(row[column].ToString())));
                    }
                }

                html.AppendLine("</tr>");
            }

            html.AppendLine("</table>");

            return html.ToString();
        }

        /// <summary>
        /// Writes one tr with a td per value, in order. When showBorder is false, each cell gets a
        /// style that removes its bottom border. With no values, the row is empty.
        /// </summary>
        public static void OutputTableRow(StringBuilder html, bool showBorder, params string[] values)
        {
            html.AppendLine("<tr>");

            foreach (var value in values)
            {
                html.AppendLine(GetTableData(value, 0, 0, !showBorder));
            }

            html.AppendLine("</tr>");
        }

        /// <summary>
        /// Builds the td attributes; colspan and rowspan are written only when above 1. For
        /// example, colspan 3 with hideBorder true gives &lt;td colspan="3" style="border-bottom:
        /// none" &gt;x&lt;/td&gt;. With no attributes it gives "&lt;td &gt;".
        /// </summary>
        public static string GetTableData(string value, int colspan = 0, int rowspan = 0, bool hideBorder = false)
        {
            var props = String.Empty;

            if (colspan > 1)
            {
                props = "colspan=\"" + colspan + "\" ";
            }

            if (rowspan > 1)
            {
                props += "rowspan=\"" + rowspan + "\" ";
            }

            if (hideBorder)
            {
                props += "style=\"border-bottom: none\" ";
            }

            // The value is written into the cell as raw HTML, so callers must encode any plain
            // text first. Null or empty becomes &nbsp; so the cell still renders with height and
            // borders.
            return String.Format("<td {0}>{1}</td>", props, (!String.IsNullOrEmpty(value) ? value : "&nbsp;"));
        }

        #endregion

        #region Connection Messages

        /// <summary>
        /// Passes on the connection and message carried by the exception.
        /// </summary>
        public static void SendConnectionFailureReport(ConnectionException ex, Workflow workflow, ILog log)
        {
            SendConnectionFailureReport(ex.Connection, ex.Message, workflow, log);
        }

        /// <summary>
        /// Does nothing, and logs nothing, when the global notification setting is off or either
        /// argument is null. Missing recipient addresses are logged only at debug level.
        /// </summary>
        public static void SendConnectionFailureReport(Connection connection, string errorMessage, Workflow workflow, ILog log)
        {
            if (Settings.Instance.SendConnectionFailureNotifications && (connection != null) && (workflow != null))
            {
                if (!String.IsNullOrEmpty(workflow.EmailReportAddresses))
                {
                    try
                    {
                        // The type name is worked out here for the subject; the body builder works
                        // it out again itself.
                        var connectionTypeName = ConnectionHelper.GetConnectionTypeName(connection.GetType());
                        var htmlBody = GetConnectionReportHtmlBody(connection, workflow, errorMessage);

                        var bodyBuilder = new BodyBuilder();
                        bodyBuilder.HtmlBody = htmlBody;

                        var message = new MimeMessage();

                        message.To.AddRange(InternetAddressList.Parse(workflow.EmailReportAddresses));

                        message.Subject = "Quaberia Failed to Connect to " + connectionTypeName;

                        message.Body = bodyBuilder.ToMessageBody();

                        SendEmail(message, log);
                    }
                    catch (Exception ex)
                    {
                        log.Error("Unable to send the connection failure report due to the following error: " + ex.Message);
                    }
                }
                else
                {
                    log.Debug("Connection failure report not sent: No email address has been provided in the workflow properties.", LogLevelEnum.Task);
                }
            }
        }

        /// <summary>
        /// Builds the failure body: an intro with a help link, a key/value table of workflow,
        /// connection, error and time, then a small grey footer. The connection title and error
        /// text are encoded; the type name and help URL go in as they are.
        /// </summary>
        private static string GetConnectionReportHtmlBody(Connection connection, Workflow workflow, string errorMessage)
        {
            var connectionTypeName = ConnectionHelper.GetConnectionTypeName(connection.GetType());
            var helpUrl = ConnectionHelper.GetConnectionHelpLink(connection.GetType());
            var html = new StringBuilder();
            var message = string.Format("<p>Quaberia tried to connect to {0}, but the connection was unsuccessful. See below for more information about the cause of the problem.</p>", connectionTypeName);

            message += string.Format("<p>If the problem persists, please try updating your connection info in Quaberia. You can find more information on how to do this <a href=\"{0}\">here</a>.</p>", helpUrl);

            OutputHeader(html, "Connection Report", HtmlEncode(connection.Title), message);

            html.AppendLine("<table align=\"center\">");

            html.AppendLine("<thead>");

            // The Key/Value header is written as ordinary td cells inside thead, not as th cells.
            OutputTableRow(html, true, "Key", "Value");

            html.AppendLine("</thead>");
            html.AppendLine("<tbody>");

            OutputTableRow(html, true, "Workflow Name", HtmlEncode(workflow.Name));
            OutputTableRow(html, true, "Connection Name", HtmlEncode(connection.Title));
            OutputTableRow(html, true, "Error", HtmlEncode(errorMessage));
            // This is local time when the body is built, not a time taken from the failure itself.
            OutputTableRow(html, true, "Time", DateTime.Now.ToString());

            html.AppendLine("</tbody>");
            html.AppendLine("</table>");

            var footerMessage = "You have received this message because Quaberia is set to send connection failure notifications, and your email address is listed for this workflow.";

            footerMessage += " If you do not wish to receive these emails, you can remove your email address from the workflow, or turn off the send connection failure notifications setting.";

            html.AppendLine("<table align=\"center\">");

            // This footer row has no bottom border, unlike the expiry footer, which is written
            // with a border.
            OutputTableRow(html, false, String.Format("<p style=\"font-size: 12px; color: #6E6E6E;\">{0}</p>", footerMessage));

            html.AppendLine("</table>");

            var template = Resources.ReportEmailTemplate;

            return template.Replace("%body%", html.ToString());
        }

        /// <summary>
        /// Sends one notice per connection returned by the service. A connection is marked as
        /// notified only when SendEmail reports success, so a failed send leaves it unmarked. Each
        /// connection has its own try, so an error on one is logged and the loop moves on to the
        /// next.
        /// </summary>
        public static void SendConnectionExpiryNotifications(ConnectionService connectionService, ILog log)
        {
            var connections = connectionService.GetExpiringConnectionsToNotify();

            foreach (var expiryNotificationConnection in connections)
            {
                try
                {
                    // Recipients come from the connection's expiry notification addresses,
                    // converted to mailbox addresses by an extension method.
                    var toAddresses = ConnectionHelper.GetExpiryNotificationAddressCollection(expiryNotificationConnection).ToMailboxAddressList();
                    var connectionTypeName = ConnectionHelper.GetConnectionTypeName(expiryNotificationConnection.GetType());
                    var htmlBody = GetConnectionExpiryHtmlBody(expiryNotificationConnection);

                    var bodyBuilder = new BodyBuilder();
                    bodyBuilder.HtmlBody = htmlBody;

                    var message = new MimeMessage();

                    // The expiry date in the subject uses the current culture's short date format.
                    message.Subject = "Your " + connectionTypeName + " Connection Expires On " + expiryNotificationConnection.ExpiryDate.ToShortDateString();
                    message.Body = bodyBuilder.ToMessageBody();

                    foreach (var toAddress in toAddresses)
                    {
                        message.To.Add(toAddress);
                    }

                    if (SendEmail(message, log))
                    {
                        connectionService.MarkExpiryNotificationAsSent(expiryNotificationConnection);
                    }
                }
                catch (Exception ex)
                {
                    log.Error("Unable to send the connection expiry notification due to the following error: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Casts the notice target to Connection to read its Title; a type that is not a Connection
        /// throws, and the caller's loop catches it.
        /// </summary>
        private static string GetConnectionExpiryHtmlBody(IExpiryNotificationConnection expiryNotificationConnection)
        {
            var connection = (Connection)expiryNotificationConnection;
            var connectionTypeName = ConnectionHelper.GetConnectionTypeName(expiryNotificationConnection.GetType());
            var helpUrl = ConnectionHelper.GetConnectionHelpLink(expiryNotificationConnection.GetType());
            var html = new StringBuilder();
            var message = "<p>Your " + connectionTypeName + " connection in Quaberia is due to expire soon. To prevent any disruption to your integration, you will need to update it before it expires.</p>";

            message += string.Format("<p>You can find more information about how to update this connection <a href=\"{0}\">here</a>.</p>", helpUrl);

            OutputHeader(html, "Connection Expiry", HtmlEncode(connection.Title), message);

            html.AppendLine("<table align=\"center\">");

            html.AppendLine("<thead>");

            OutputTableRow(html, true, "Key", "Value");

            html.AppendLine("</thead>");
            html.AppendLine("<tbody>");

            OutputTableRow(html, true, "Connection Name", HtmlEncode(connection.Title));
            // The type name goes in unencoded, as in the intro paragraph.
            OutputTableRow(html, true, "Connection Type", connectionTypeName);
            OutputTableRow(html, true, "Expiry Date", expiryNotificationConnection.ExpiryDate.ToString());

            html.AppendLine("</tbody>");
            html.AppendLine("</table>");

            var footerMessage = "You have received this message because Quaberia is set to send connection expiry notifications for this connection, and your email address is listed as a recipient.";

            footerMessage += " If you do not wish to receive these emails, please remove your email address from the connection, or turn off the expiry notifications for this connection within Quaberia.";

            html.AppendLine("<table align=\"center\">");

            // Unlike the failure report's footer, this row is written with its bottom border.
            OutputTableRow(html, true, String.Format("<p style=\"font-size: 12px; color: #6E6E6E;\">{0}</p>", footerMessage));

            html.AppendLine("</table>");

            var template = Resources.ReportEmailTemplate;

            return template.Replace("%body%", html.ToString());
        }

        #endregion
    }
}
