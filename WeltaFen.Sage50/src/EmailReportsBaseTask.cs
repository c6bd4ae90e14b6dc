/*
 * Emails one rendered Sage 50 report per query row and tracks how each row ended. EmailReports
 * first checks every setting in PreValidate, then takes the subclass query from GetQuery, ANDs in
 * the user Where filters and exports the rows to an XML file. Each row goes to
 * GenerateAndSendReport, which renders a PDF using the subclass criteria and file name, can
 * overlay a background, and checks the address. It then either sends the PDF or counts an error
 * and may send a failure notification, and calls SetFlags so the subclass can mark the record.
 * InCount, OutCount and ErrorCount are shared between these steps and drive progress, while
 * Upgrade moves older inline SMTP settings into a stored connection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using System.Net.Mail;
using System.Xml;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Editors;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Core.Progress;
using Quaberia.Database.SqlBuilder;
using Quaberia.Database.SqlBuilder.Converters;
using Quaberia.Database.SqlBuilder.Objects;
using Quaberia.Filesystem;
using Quaberia.Internet.Email;
using Quaberia.Internet.Email.Objects;
using Quaberia.Internet.Email.Validation;
using Quaberia.Sage.Reporting.Sage50;
using Quaberia.Sage.Sage50;

namespace WeltaFen.Sage50
{
    /// <summary>
    /// Shared workflow: query Sage, render one PDF per row, optionally overlay a background,
    /// validate the address, email it, then let the subclass flag the record.
    /// </summary>
    [Serializable]
    public abstract class EmailReportsBaseTask : Sage50Base
    {
        protected enum ReportType
        {
            Statement = 0,
            Invoice = 1
        }

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public EmailReportsBaseTask()
        {
            ReportFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            AddBackground = false;
            BackgroundFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            Body = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            From = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            Cc = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            Bcc = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            HtmlBody = false;
            Subject = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            CheckSMTPServer = false;
            StrongValidation = false;
            SendFailureEmail = false;
            SendFailureEmailTo = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            // Sending uses only SmtpConnectionPointer; the inline SmtpServer, username, password,
            // port and timeout defaults below are read only by Upgrade, which copies them into a
            // stored connection.
            SmtpConnectionPointer = new ConnectionPointer<BaseSmtpConnection>();
            SmtpServer = new QuaberiaObject(QuaberiaObjectType.StaticValue, "127.0.0.1");
            SmtpUsername = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            SmtpPassword = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            SmtpPort = 25;
            SmtpTimeout = (QuaberiaObject)6000;
            TestMode = false;
            RetainGeneratedReports = false;
            SendToFrom = false;
            // An empty list means the AddRange in EmailReports adds no extra filters by default.
            Where = new List<Where>();
        }

        #endregion Constructors

        #region Abstract Properties

        /// <summary>
        /// The subclass supplies the word placed in warnings, error logs, notification bodies and
        /// test-mode subjects; XmlIgnore keeps it out of the saved settings.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        [Browsable(false)]
        public abstract string ReportTypeName { get; }

        #endregion Abstract Properties

        #region Abstract Methods

        /// <summary>
        /// Must return a query with at least one WhereClause, or the user's Where filters are never
        /// applied.
        /// </summary>
        protected abstract SelectQuery GetQuery();

        /// <summary>
        /// Called once per row with that row's XML node; the returned variables become the Criteria
        /// of the report export, so they decide which record the PDF shows.
        /// </summary>
        protected abstract List<Variable> GetReportCriteria(XmlNode node);

        /// <summary>
        /// Must be unique per row, because each file is deleted after sending unless retained.
        /// </summary>
        protected abstract string GetReportFilename(XmlNode node);

        #endregion Abstract Methods

        #region Public Properties

        /// <summary>
        /// Applies only to the per-row PDFs; the query result file is kept or deleted according to
        /// TestMode instead.
        /// </summary>
        [Category("Report Settings")]
        [DisplayName("Retain Generated Reports")]
        [Description("Set to true if you would like the generated reports to remain in the Quaberia working Workflow directory (i.e. for archiving) or set to false if you would like the generated reports to be deleted by Quaberia once they have been emailed.")]
        public bool RetainGeneratedReports { get; set; }

        [Category("Report Settings")]
        [DisplayName("Report File")]
        [Description("The path to the report you want to run.")]
        public QuaberiaObject ReportFile { get; set; }

        /// <summary>
        /// When true, PreValidate also requires BackgroundFile to exist, and a failed merge stops
        /// the email for that row.
        /// </summary>
        [Category("Report Settings")]
        [DisplayName("Add Background")]
        [Description("Set to true to add a background to each page generated. This can be used to add a letterhead or watermark.")]
        public bool AddBackground { get; set; }

        [Category("Report Settings")]
        [DisplayName("Background File")]
        [Description("The PDF file to use as the background in each page generated.")]
        public QuaberiaObject BackgroundFile { get; set; }

        /// <summary>
        /// These filters are appended to every WhereClause that GetQuery returns, so they narrow
        /// the subclass query and cannot widen it.
        /// </summary>
        [Category("Report Settings")]
        [DisplayName("Where Clauses")]
        [Description("Allows you to set filters which control when to send the reports.")]
        [TypeConverter(typeof(WhereListConverter))]
        [NotifyParentProperty(true)]
        public List<Where> Where { get; set; }

        [Category("Email Settings")]
        [DisplayName("Body")]
        [Description("The body of the emails.")]
        public QuaberiaObject Body { get; set; }

        /// <summary>
        /// Must parse to exactly one address in PreValidate, because it is the sender of every
        /// mail, the sender passed to SMTP address checks, and the recipient in test mode or with
        /// SendToFrom.
        /// </summary>
        [Category("Email Settings")]
        [DisplayName("From")]
        [Description("The email address to send from.")]
        public QuaberiaObject From { get; set; }

        /// <summary>
        /// Cc and Bcc are set on every message SendEmail builds, including failure notifications.
        /// </summary>
        [Category("Email Settings")]
        [DisplayName("Cc")]
        [Description("The email address to send a carbon copy to.")]
        public QuaberiaObject Cc { get; set; }

        [Category("Email Settings")]
        [DisplayName("Bcc")]
        [Description("The email address to send a blind carbon copy.")]
        public QuaberiaObject Bcc { get; set; }

        [Category("Email Settings")]
        [DisplayName("HTML Body")]
        [Description("Set to true if you are sending HTML based emails.")]
        public bool HtmlBody { get; set; }

        [Category("Email Settings")]
        [DisplayName("Subject")]
        [Description("The subject of the emails.")]
        public QuaberiaObject Subject { get; set; }

        /// <summary>
        /// Chooses between a live check against the recipient's server (ValidateEmailAddress) and a
        /// format-only check (ValidEmailFormat).
        /// </summary>
        [Category("Email Settings")]
        [DisplayName("Validate Against SMTP Server")]
        [Description("Attempts to contact the destination SMTP server and validate the email address.")]
        public bool CheckSMTPServer { get; set; }

        /// <summary>
        /// Read only when CheckSMTPServer is true, where it turns UNABLE_TO_DETERMINE from a send
        /// into a refusal.
        /// </summary>
        [Category("Email Settings")]
        [DisplayName("Strong Validation")]
        [Description("Sometimes validating against the destination SMTP server is not possible, if Strong Validation is turned on then the outcome of the conditional test will be false in these cases.")]
        public bool StrongValidation { get; set; }

        [Category("Failure Notification Settings")]
        [DisplayName("Send Failure Notification")]
        [Description("Set to true to send an email notification if a report could not be emailed to a customer.")]
        public bool SendFailureEmail { get; set; }

        /// <summary>
        /// Validated only when SendFailureEmail is true, and then it needs at least one address
        /// with no upper limit.
        /// </summary>
        [Category("Failure Notification Settings")]
        [DisplayName("Send To")]
        [Description("The email address or list of addresses to send an email notification to.")]
        public QuaberiaObject SendFailureEmailTo { get; set; }

        /// <summary>
        /// PreValidate fails when this resolves to no connection, so no row is processed without an
        /// SMTP account.
        /// </summary>
        [Category("Connection Settings")]
        [DisplayName("SMTP Connection")]
        [Description("The SMTP server account to send the emails from.")]
        [Editor(typeof(ConnectionTypeEditor<BaseSmtpConnection>), typeof(UITypeEditor))]
        public ConnectionPointer<BaseSmtpConnection> SmtpConnectionPointer { get; set; }

        /// <summary>
        /// Hidden inline SMTP fields from the older settings format; the shown code reads them only
        /// in Upgrade, EnableSSL included.
        /// </summary>
        [Browsable(false)]
        public QuaberiaObject SmtpServer { get; set; }

        [Browsable(false)]
        public QuaberiaObject SmtpUsername { get; set; }

        [Browsable(false)]
        public QuaberiaObject SmtpPassword { get; set; }

        [Browsable(false)]
        public int SmtpPort { get; set; }

        [Browsable(false)]
        public bool EnableSSL { get; set; }

        [Browsable(false)]
        public QuaberiaObject SmtpTimeout { get; set; }

        /// <summary>
        /// Besides redirecting mail to From and skipping the flags, test mode adds the real
        /// recipient to the subject and keeps queryResult.xml after the run.
        /// </summary>
        [Category("Test Mode")]
        [DisplayName("Use Test Mode")]
        [Description("Sends emails to the 'From' address instead of the customer's address, and will not set the 'Emailed' or 'Printed' flags in Sage.")]
        public bool TestMode { get; set; }

        /// <summary>
        /// Unlike TestMode, the subject is left unchanged, flags are still passed as true, and the
        /// query result file is deleted.
        /// </summary>
        [Category("Email Settings")]
        [DisplayName("Send To 'From' Address")]
        [Description("Sends emails to the 'From' address instead of the customer's address, and will set the 'Emailed' or 'Printed' flags in Sage.")]
        public bool SendToFrom { get; set; }

        #endregion Public Properties

        #region Protected Methods

        /// <summary>
        /// Returns Failed if settings do not pre-validate, NoRecords for an empty result, Cancelled
        /// on cancel, and otherwise Success even when individual reports failed; per-row failures
        /// show only in ErrorCount and the log.
        /// </summary>
        protected ResultCode EmailReports(IProgress progress)
        {
            // Nothing is queried or sent when any setting fails validation; every problem has
            // already been logged by then.
            if (PreValidate())
            {
                progress.Update(0);

                SelectQuery query = GetQuery();
                // When GetQuery returns several clauses, each one receives the full user list.
                foreach (var clause in query.WhereClause)
                {
                    // The user filters are ANDed into every clause the subclass built.
                    clause.Where.AddRange(Where);
                }

                // Fixed relative name, so concurrent runs in the same working directory would
                // overwrite each other's results.
                QuaberiaObject outFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "queryResult.xml");

                // Root "rows" and Row "row" must match the XPath used when the file is read back,
                // or no rows are found.
                ExportQuery exportTask = new ExportQuery() { Parent = Parent, ConnectionPointer = ConnectionPointer, OutputFile = outFile, Query = query.GenerateQuery(), Root = "rows", Row = "row" };
                exportTask.Run(new NullProgress(), Parent.Log);

                // On export failure the export task's own result code is returned, and no XML is
                // loaded.
                if (exportTask.Success)
                {
                    XmlDocument doc = new XmlDocument();
                    doc.Load(outFile);

                    XmlNodeList nodeList = doc.SelectNodes(@"/rows/row");
                    // InCount is the progress denominator, and it is non-zero everywhere the
                    // division below runs.
                    InCount = nodeList.Count;
                    if (InCount == 0)
                    {
                        // An empty result returns straight away, before the result-file deletion
                        // further down.
                        return ResultCode.NoRecordsProcessed;
                    }
                    else
                    {
                        foreach (XmlNode node in nodeList)
                        {
                            // Cancellation is checked only between rows, so a row already started
                            // finishes and rows already sent keep their flags.
                            if (progress.Cancelled)
                            {
                                // The query result file is kept in test mode for inspection.
                                if (!TestMode)
                                    DeleteFile(outFile);

                                Parent.Log.Debug("Task cancelled.");
                                return ResultCode.Cancelled;
                            }

                            // Each call adds exactly one to OutCount or ErrorCount, whichever way
                            // the row ends, so the percentage reaches 100 after the last row.
                            GenerateAndSendReport(node, progress);
                            // Percent of rows finished. Example: 3 sent plus 1 error out of 8 rows
                            // gives 50.
                            progress.Update((int)(((float)(OutCount + ErrorCount) / (float)InCount) * 100));
                        }
                    }

                    // Deleted only after every row has been handled.
                    if (!TestMode)
                        DeleteFile(outFile);

                    progress.Complete();
                    return ResultCode.Success;
                }
                else
                {
                    progress.Complete();
                    return exportTask.LastResult;
                }
            }
            else
            {
                progress.Complete();
                return ResultCode.Fail;
            }
        }

        /// <summary>
        /// Renders, optionally merges, checks and sends one row's report; every path ends by adding
        /// one to either OutCount or ErrorCount.
        /// </summary>
        private void GenerateAndSendReport(XmlNode node, IProgress progress)
        {
            string accRef = node.Attributes["ACCOUNT_REF"].Value;
            // The name comes from the subclass and is relative, so the PDF is written into the
            // working directory.
            QuaberiaObject outFile = new QuaberiaObject(QuaberiaObjectType.FileValue, GetReportFilename(node));

            //Generate the report
            ExportReportBase exportReport = new ExportReportBase()
            {
                Parent = Parent,
                ConnectionPointer = ConnectionPointer,
                Criteria = GetReportCriteria(node),
                OutputFile = outFile,
                ReportExportType = ReportExportTypeEnum.PDF,
                ReportFile = ReportFile
            };

            // The report is run once per row, with this row's criteria, and exported as PDF to the
            // file named above.
            exportReport.Run(new NullProgress(), Parent.Log);

            if (exportReport.Success)
            {
                // Stays false when no background is requested, which is why the condition below
                // tests !AddBackground first.
                bool bgAdded = false;

                //Add background to report
                if (AddBackground)
                {
                    // Input and output are the same path, so the PDF is overwritten in place.
                    MergePdfTask mergeTask = new MergePdfTask() { Parent = Parent, InputFile = outFile, BackgroundFile = BackgroundFile, OutputFile = outFile };
                    mergeTask.Run(new NullProgress(), Parent.Log);
                    bgAdded = mergeTask.Success;
                }

                // When the background merge fails, the email is skipped and the report is counted
                // as an error without any failure notification.
                if (!AddBackground || (AddBackground && bgAdded))
                {
                    // In test mode or with SendToFrom set, the From address is validated and used
                    // instead of the customer's address.
                    string emailAddr = GetEmail(node);

                    // Starts false, so INCORRECT_SYNTAX, INVALID, UNKNOWN_ERROR and any response
                    // the switch does not list all block the send.
                    bool doSend = false;
                    if (CheckSMTPServer)
                    {
                        // From is passed as the sender identity for the live check against the
                        // recipient's server.
                        var res = ValidateEmail.ValidateEmailAddress(emailAddr, From);
                        switch (res)
                        {
                            case EmailValidationResponse.VALID:
                                doSend = true;
                                break;

                            // Untestable means the address could not be checked; it is rejected
                            // only under StrongValidation.
                            case EmailValidationResponse.UNABLE_TO_DETERMINE:
                                if (StrongValidation)
                                {
                                    doSend = false;
                                    Parent.Log.Warning(String.Format("Email address '{0}' for the account {1} cannot be verified. The {2} was not sent.", emailAddr, accRef, ReportTypeName));
                                }
                                else
                                {
                                    doSend = true;
                                }
                                break;

                            case EmailValidationResponse.INCORRECT_SYNTAX:
                                Parent.Log.Warning(String.Format("Email address '{0}' for the account {1} is not in the correct format. The {2} was not sent.", emailAddr, accRef, ReportTypeName));
                                break;

                            case EmailValidationResponse.INVALID:
                                Parent.Log.Warning(String.Format("Email address '{0}' for the account {1} is invalid. The {2} was not sent.", emailAddr, accRef, ReportTypeName));
                                break;

                            case EmailValidationResponse.UNKNOWN_ERROR:
                                Parent.Log.Warning(String.Format("An unknown error occurred while attempting to verify the email address '{0}' for the account {1}. The {2} was not sent.", emailAddr, accRef, ReportTypeName));
                                break;
                        }
                    }
                    else
                    {
                        // Without the server check only the address format is tested, so a
                        // well-formed but unknown address is still sent to.
                        doSend = ValidateEmail.ValidEmailFormat(emailAddr);
                        if (!doSend)
                            Parent.Log.Warning(String.Format("Email address '{0}' for the account {1} is not in the correct format. The {2} was not sent.", emailAddr, accRef, ReportTypeName));
                    }

                    // Exactly one of these branches runs per row, which keeps the
                    // one-count-per-row rule.
                    if (doSend)
                    {
                        SendReportToCustomer(node, outFile);
                    }
                    else
                    {
                        // This message quotes the customer address even when GetEmail returned
                        // From.
                        string body = String.Format("The email address '{0}' for the account {1} is not valid. The {2} was not sent.", node.Attributes["E_MAIL"].Value, accRef, ReportTypeName);
                        // SetFlags(false, false) leaves the record unflagged, so it is retried on
                        // the next run.
                        if (SendFailureNotification(node, body, outFile))
                            SetFlags(node, false, false);
                    }
                }
                else
                {
                    //Report generation success, background failure
                    ErrorCount++;
                }

                // Deletion runs after both success and failure paths, so the failure notification
                // has already attached the file.
                if (!RetainGeneratedReports)
                    DeleteFile(outFile);
            }
            else
            {
                // Generation failure sends no notification and calls no SetFlags, so the record
                // stays as it was and appears again next run.
                Parent.Log.Error("Failed to generate the " + ReportTypeName + " for the account " + accRef);
                ErrorCount++;
            }
        }

        /// <summary>
        /// The address is worked out again through GetEmail, so it matches the one the caller
        /// validated.
        /// </summary>
        private bool SendReportToCustomer(XmlNode node, QuaberiaObject reportOutputFile)
        {
            string emailAddr = GetEmail(node);
            string subject = Subject;
            // In test mode the subject names the real recipient, since the mail itself goes to
            // From.
            if (TestMode)
                subject = String.Format("{0} (Test {1} for {2})", subject, ReportTypeName, node.Attributes["E_MAIL"].Value);

            // Body and the PDF attachment are the same for every customer; only the recipient and,
            // in test mode, the subject change.
            bool sendSuccess = SendEmail(new QuaberiaObject(emailAddr), new QuaberiaObject(subject), Body, reportOutputFile);
            if (sendSuccess)
            {
                OutCount++;
                Parent.Log.Debug(String.Format("Sent {0} for account {1} to '{2}'", ReportTypeName, node.Attributes["ACCOUNT_REF"].Value, emailAddr));
                // Both flags are passed as true only after a successful send; what gets written is
                // left to the subclass override.
                SetFlags(node, true, true);
                return sendSuccess;
            }
            else
            {
                // The notification names the customer's own E_MAIL even when the mail went to
                // From.
                string body = String.Format("Failed to send the {0} for account {1} to '{2}'. Please see the workflow log for more details about the error.", ReportTypeName, node.Attributes["ACCOUNT_REF"].Value, node.Attributes["E_MAIL"].Value);
                if (SendFailureNotification(node, body, reportOutputFile))
                    SetFlags(node, false, false);
                return sendSuccess;
            }
        }

        /// <summary>
        /// The base does nothing. It is called with true, true after a send and with false, false
        /// after a failure notification was sent, and subclasses override it to mark records.
        /// </summary>
        protected virtual void SetFlags(XmlNode node, bool printed, bool emailed)
        {
        }

        /// <summary>
        /// From is converted from its setting to a string here; any other row address comes
        /// straight from the E_MAIL attribute.
        /// </summary>
        private string GetEmail(XmlNode node)
        {
            if (TestMode || SendToFrom)
                return From;
            else
                return node.Attributes["E_MAIL"].Value;
        }

        /// <summary>
        /// Always counts one error, even when notifications are off. It returns true only when a
        /// notification was actually sent.
        /// </summary>
        private bool SendFailureNotification(XmlNode node, string body, QuaberiaObject reportOutputFile)
        {
            ErrorCount++;

            if (SendFailureEmail)
            {
                // The failed report PDF is attached to the notification.
                bool sendSuccess = SendEmail(SendFailureEmailTo, new QuaberiaObject(@"Quaberia '" + Name + "' Task Notification"), body, reportOutputFile);
                if (!sendSuccess)
                {
                    string accRef = node.Attributes["ACCOUNT_REF"].Value;
                    Parent.Log.Error("Failed to send a failure notification email to '" + (string)SendFailureEmailTo + "' for the account " + accRef);
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// One helper builds both customer emails and failure notifications, so From, Cc, Bcc and
        /// HtmlBody always come from the task settings and only To, Subject, Body and the
        /// attachment vary.
        /// </summary>
        private bool SendEmail(QuaberiaObject to, QuaberiaObject subject, QuaberiaObject body, QuaberiaObject attachment)
        {
            SendEmail email = new SendEmail()
            {
                Parent = Parent,
                ConnectionPointer = SmtpConnectionPointer,
                Attachments = attachment,
                Body = body,
                Bcc = Bcc,
                Cc = Cc,
                From = From,
                HTMLBody = HtmlBody,
                Subject = subject,
                To = to
            };
            email.Run(new NullProgress(), Parent.Log);
            // The result of the email task is returned as-is; callers use it to pick between
            // counting a send and sending a notification.
            return email.Success;
        }

        /// <summary>
        /// Runs the delete task and ignores its outcome, so a failed deletion does not change the
        /// row's result.
        /// </summary>
        private void DeleteFile(QuaberiaObject file)
        {
            DeleteFile delete = new DeleteFile() { Parent = Parent, InputFile = file };
            delete.Run(new NullProgress(), Parent.Log);
        }

        /// <summary>
        /// Checks every setting and logs every problem before returning, rather than stopping at
        /// the first one.
        /// </summary>
        private bool PreValidate()
        {
            // Cleared by any failing check but never set back, so a single problem fails the whole
            // run.
            bool success = true;

            //Check connections
            //Sage
            if (ConnectionPointer.GetConnection(Parent.ConnectionService) == null)
            {
                Parent.Log.Error(String.Format("No connection to {0} has been selected in the task settings.", "Sage 50"));
                success = false;
            }

            //SMTP
            if (SmtpConnectionPointer.GetConnection(Parent.ConnectionService) == null)
            {
                Parent.Log.Error(string.Format("No connection to {0} has been selected in the task settings.", "an SMTP server"));
                success = false;
            }

            //Check files exist
            //ReportFile
            string reportFile = QuaberiaObjectHelper.GetObjectValue(ReportFile, false, true, false);
            // The path is resolved through QuaberiaObjectHelper before the file existence check.
            if (!File.Exists(reportFile))
            {
                Parent.Log.Error(@"The report file '" + reportFile + "' does not exist.");
                success = false;
            }

            //BackgroundFile
            string bkgFile = QuaberiaObjectHelper.GetObjectValue(BackgroundFile, false, true, false);
            // The background path is resolved every time but checked only when a background is
            // requested, so a missing file is fine while AddBackground is false.
            if (AddBackground && !File.Exists(bkgFile))
            {
                Parent.Log.Error(@"The background file '" + bkgFile + "' does not exist.");
                success = false;
            }

            //Check emails validate sytactically
            //From
            if (!ValidateEmailList(From, "From", 1, 1))
                success = false;

            //Cc
            if (!ValidateEmailList(Cc, "Cc"))
                success = false;

            //Bcc
            if (!ValidateEmailList(Bcc, "Bcc"))
                success = false;

            //SendFailureTo
            if (SendFailureEmail)
            {
                // A notification list is required only when notifications are on; it needs at
                // least one address and has no upper limit.
                if (!ValidateEmailList(SendFailureEmailTo, "Send Failure Email To", 1))
                    success = false;
            }

            return success;
        }

        /// <summary>
        /// Null bounds skip the count checks, and an empty list passes when minCount is null.
        /// </summary>
        private bool ValidateEmailList(QuaberiaObject emails, string fieldName, int? minCount = null, int? maxCount = null)
        {
            bool success = true;

            // The setting is parsed into addresses first; the counts below are taken from this
            // collection, so From holding two addresses fails its limit of one.
            MailAddressCollection maList = emails.ToMailAddressCollection(new QuaberiaObject(), Parent.Log);
            if (minCount != null && maList.Count < minCount)
            {
                Parent.Log.Error(String.Format(@"The {0} address must contain at least {1} email addresses.", fieldName, minCount));
                success = false;
            }

            if (maxCount != null && maList.Count > maxCount)
            {
                Parent.Log.Error(String.Format(@"The {0} address must contain no more than {1} email addresses.", fieldName, minCount));
                success = false;
            }

            // Each parsed address is also format-checked, so one list can fail both the count and
            // the format checks and log each problem.
            foreach (var address in maList)
            {
                if (!ValidateEmail.ValidEmailFormat(address.Address))
                {
                    Parent.Log.Error("The " + fieldName + " address " + address.Address + " is not valid.");
                    success = false;
                }
            }

            return success;
        }

        /// <summary>
        /// Settings saved before 2.0.0 held inline SMTP fields; this moves them into a stored
        /// connection, reusing a matching one if it exists.
        /// </summary>
        public override void Upgrade(Version serializedVersion)
        {
            Version v2 = new Version("2.0.0");
            if (ShouldUpgrade(serializedVersion, v2))
            {
                SmtpConnection smtpConnection = new SmtpConnection()
                {
                    Title = string.Format("SMTP connection to {0}", SmtpServer),
                    SmtpServer = SmtpServer,
                    SmtpUsername = SmtpUsername,
                    SmtpPassword = SmtpPassword,
                    Port = SmtpPort,
                    EnableSSL = EnableSSL,
                    Timeout = SmtpTimeout
                };

                try
                {
                    // The connection service is disposed as soon as the connection has been saved
                    // and the pointer rebuilt.
                    using (var service = new Quaberia.Core.Connections.ConnectionService())
                    {
                        // The pointer wraps whatever connection the save returns, which may be an
                        // existing stored match rather than the new object.
                        var existing = (SmtpConnection)service.SaveConnectionAvoidingDuplicates(smtpConnection);
                        SmtpConnectionPointer = new ConnectionPointer<Quaberia.Internet.Email.Objects.BaseSmtpConnection>(existing);
                    }
                    // Only the local parameter is reassigned here.
                    serializedVersion = v2;
                }
                catch (Exception ex)
                {
                    // A conversion failure is only logged, leaving the pointer unset; PreValidate
                    // will then report that no SMTP connection is selected.
                    if (RunTime.CanLog)
                        RunTime.ActiveWorkflow.Log.Error(new Exception("An error occurred which prevented the SMTP connection being converted to a newer format", ex));
                }
            }
        }

        #endregion Protected Methods
    }
}
