/*
 * Sends one email through an SMTP connection chosen in the task settings, as a workflow task.
 * RunInternal connects, resolves and filters the recipient lists, and picks a sender, falling back
 * to the connection's username where needed. It then builds a MIME message with the body and any
 * file attachments and sends it, reconnecting and retrying on failure. RemoveInvalidEmails and
 * AddEmailAddresses work on the resolved lists, and GetFromName supplies an optional display name.
 * Upgrade moves older saved tasks, which kept SMTP details in the hidden properties, onto a saved
 * connection referenced by ConnectionPointer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Editors;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Internet.Email.Objects;
using MimeKit;

namespace Quaberia.Internet.Email {
    [Serializable]
    [System("Web", "Email")]
    [Task("Send Email", "Workflow")]
    [HelpLink("email/send-email.html")]
    public class SendEmail : Task {
        /// <summary>
        /// Assigned at the start of RunInternal so that RemoveInvalidEmails can log warnings; that
        /// helper therefore depends on RunInternal having run first.
        /// </summary>
        private ILog _log;

        #region Editor Properties
        [Category("Email Settings")]
        [DisplayName("From")]
        [Description("The email address to send from.")]
        public QuaberiaObject From { get; set; }

        /// <summary>
        /// The name to send the email from
        /// </summary>
        [Category("Email Settings")]
        [DisplayName("Name")]
        [Description("You can optionally include a name to send the email from, e.g Mr Person <mr.person@mycompany.com>.")]
        public QuaberiaObject FromName { get; set; }

        /// <summary>
        /// The email addresses to send to
        /// </summary>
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

        /// <summary>
        /// The subject line of the email
        /// </summary>
        [Category("Email Settings")]
        [DisplayName("Subject")]
        [Description("The subject of the email.")]
        public QuaberiaObject Subject { get; set; }

        /// <summary>
        /// The body of the email
        /// </summary>
        [Category("Email Settings")]
        [DisplayName("Body")]
        [Description("The body of the email.")]
        public QuaberiaObject Body { get; set; }

        /// <summary>
        /// The attachments
        /// </summary>
        [Category("Email Settings")]
        [DisplayName("Attachments")]
        [Description("List of file paths to send with the email.")]
        public QuaberiaObject Attachments { get; set; }

        [Category("Email Settings")]
        [DisplayName("HTML Body")]
        [Description("Set to true if you are sending HTML based emails.")]
        public bool HTMLBody { get; set; }

        /// <summary>
        /// Backing field for Retries, so the setter can clamp the value before it is stored.
        /// </summary>
        private int _retries;
        [Category("Email Settings")]
        [DisplayName("Retries")]
        [Description("The number of times to retry sending the email if an error occurs.")]
        public int Retries
        {
            get
            {
                return _retries;
            }
            set
            {
                // Negative values are stored as 0, so at least one send attempt always happens;
                // for example, -3 becomes 0, which means one attempt and no retries.
                _retries = value>=0 ? value : 0;
            }
        }

        /// <summary>
        /// The smtp connection we need to send the email
        /// </summary>
        [Category("SMTP Settings")]
        [DisplayName("SMTP Connection")]
        [Description("The SMTP server account to send the emails from.")]
        [Editor(typeof(ConnectionTypeEditor<BaseSmtpConnection>), typeof(System.Drawing.Design.UITypeEditor))]
        public ConnectionPointer<BaseSmtpConnection> ConnectionPointer { get; set; }
#endregion

        #region Deprecated Properties
        /// <summary>
        /// The properties in this region are hidden from the property grid and are read only by
        /// Upgrade, which turns them into a saved SMTP connection.
        /// </summary>
        [Browsable(false)]
        public QuaberiaObject SmtpServer { get; set; }

        [Browsable(false)]
        public QuaberiaObject SmtpUsername { get; set; }

        [Browsable(false)]
        public QuaberiaObject SmtpPassword { get; set; }

        [Browsable(false)]
        public int Port { get; set; }

        [Browsable(false)]
        public bool EnableSSL { get; set; }

        [Browsable(false)]
        public QuaberiaObject Timeout { get; set; }
        #endregion

        /// <summary>
        /// Every property starts out non-null so RunInternal can resolve it without null checks.
        /// Retries = 1 gives two send attempts by default, and the hidden SMTP fields hold the
        /// values Upgrade uses when nothing else was saved.
        /// </summary>
        public SendEmail()
            : base() {
            Name = "Send Email";
            From = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            FromName = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            To = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            Cc = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            Bcc = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            Subject = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            Body = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            HTMLBody = false;
            Attachments = new QuaberiaObject(QuaberiaObjectType.ListValue);
            Retries = 1;

            ConnectionPointer = new ConnectionPointer<BaseSmtpConnection>();

            SmtpServer = new QuaberiaObject(QuaberiaObjectType.StaticValue, "127.0.0.1");
            SmtpUsername = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            SmtpPassword = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            EnableSSL = false;
            Port = 25;
            Timeout = 6000;
        }

        /// <summary>
        /// Whatever the outcome, the task's success or failure is reported through LastResult,
        /// never by a thrown exception. The returned object is always a new empty QuaberiaObject.
        /// </summary>
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input) {
            _log = log;

            // set initial progress
            progress.Update(0);

            // the resulting output = not used at the moment we just return an empty variable
            QuaberiaObject output = new QuaberiaObject();

            // get the Smtp connection
            var connection = ConnectionPointer.GetConnection(Parent.ConnectionService);

            // A null connection means none was selected in the task settings, which is handled in
            // the final else branch.
            if (connection != null) {
                // When the connection cannot be opened the task fails, and no addresses are
                // resolved.
                if (connection.Connect(PersistentConnectionService.Instance, Parent.Log)) {
                    var streams = new List<Stream>();
                    try {
                        // Each field is resolved against the task input into a list of mailbox
                        // addresses. The sender list is not filtered here; it is checked on its
                        // own below.
                        var to = To.ToMailboxAddressList(input, log);
                        var cc = Cc.ToMailboxAddressList(input, log);
                        var bcc = Bcc.ToMailboxAddressList(input, log);
                        var from = From.ToMailboxAddressList(input, log);

                        // remove invalid emails
                        RemoveInvalidEmails(to);
                        RemoveInvalidEmails(cc);
                        RemoveInvalidEmails(bcc);

                        // check if we are using the Quaberia default connection
                        if (connection.Id == new Guid("65711ee8-265b-4d8c-bb79-ef4eb9bb9e4d") &&
                            connection.Title == "Quaberia SMTP Connection") {
                            // if we are the sender is the no-reply address
                            from = new QuaberiaObject("noreply@mailer.example").ToMailboxAddressList(input, log);
                        } else if (from.Count != 1 || !Validation.ValidateEmail.ValidEmailFormat(from[0].Address)) {
                            // Reached when the sender resolved to zero or several addresses, or to
                            // one with a bad format. The SMTP username is used as the sender only
                            // if it is itself a valid address. Otherwise the exception is caught
                            // below, logged, and the task fails.
                            if (Validation.ValidateEmail.ValidEmailFormat(connection.SmtpUsername)) {
                                from = new QuaberiaObject(QuaberiaObjectType.StaticValue, connection.SmtpUsername).ToMailboxAddressList(input, log);
                                log.Debug(String.Format("There wasn't a valid 'from' address provided so the task reverted to the Username on the SMTP connection ({0}).",
                                    connection.SmtpUsername), LogLevelEnum.Task);
                            } else
                                throw new Exception("You must provide a single valid email address on the 'From' address of the 'Send Email' task");
                        }

                        // check to see if we need to override the name on the from email
                        string fromName = GetFromName();

                        // A non-empty display name overrides the name on the single sender
                        // address, whichever way that address was chosen.
                        if (!String.IsNullOrEmpty(fromName))
                            from[0].Name = fromName;

                        // Only for non-remote connections: when every To address was empty or
                        // removed as invalid, the mail goes to the SMTP username instead, provided
                        // that is a valid address.
                        if (!connection.IsRemote && to.Count == 0 && Validation.ValidateEmail.ValidEmailFormat(connection.SmtpUsername)) {
                            to = new QuaberiaObject(QuaberiaObjectType.StaticValue, connection.SmtpUsername).ToMailboxAddressList(input, log);
                            log.Debug(String.Format("There wasn't a valid 'to' address provided so the task reverted to the Username on the SMTP connection ({0}).",
                                connection.SmtpUsername), LogLevelEnum.Task);
                        }

                        // Cc and Bcc alone are not enough. Without at least one To address the
                        // message is never built, and the task fails.
                        if (to.Count > 0) {
                            // construct the email
                            var builder = new MimeKit.BodyBuilder();
                            // The whole body is read into memory and stored as either the HTML
                            // part or the plain-text part, never both, depending on HTMLBody.
                            using (var stream = Body.OpenRead("Body"))
                            using (var reader = new StreamReader(stream)) {
                                if (HTMLBody)
                                    builder.HtmlBody = reader.ReadToEnd();
                                else
                                    builder.TextBody = reader.ReadToEnd();
                            }

                            // add attachments
                            var attachments = Attachments.ToAttachmentArray(input);
                            // Each entry is treated as a file path and read fully into memory;
                            // only its file name appears in the message. An unreadable or missing
                            // file throws, which ends the task as a failure.
                            foreach (QuaberiaObject attachment in attachments) {
                                byte[] attachmentBytes = System.IO.File.ReadAllBytes(attachment);
                                builder.Attachments.Add(Path.GetFileName(attachment), attachmentBytes);
                            }

                            // construct
                            var message = new MimeMessage();
                            // set subject
                            message.Subject = Subject;
                            // The body, with its attachments, must be built before the message is
                            // sent below.
                            message.Body = builder.ToMessageBody();

                            // from email address
                            message.From.Add(from[0]);

                            // add to, cc and bcc addresses
                            string emailAddresses = AddEmailAddresses(message, to, cc, bcc);

                            // send email
                            bool sent = false;
                            // Total attempts are Retries plus one. For example, with Retries = 1
                            // the counter starts at 2: the first failure leaves 1, so the task
                            // reconnects and tries again, and a second failure leaves 0, which
                            // ends the loop.
                            int retries = Retries + 1;
                            log.Info(String.Concat("Sending email to: ", emailAddresses));
                            do {
                                try {
                                    // the client should have been connected and authenticated
                                    connection.Client.Send(message);

                                    // Setting this ends the loop on the first success, even if
                                    // retries remain.
                                    sent = true;
                                } catch (Exception ex) {
                                    log.Error(ex);
                                    // Every failed attempt is logged as an error before the
                                    // counter drops.
                                    retries = retries - 1;

                                    if (retries > 0) {
                                        // The attempt number shown counts retries, not sends. With
                                        // Retries = 2, the first failure leaves a counter of 2,
                                        // which gives "attempt 1 of 2".
                                        log.Debug(String.Format("Sending failed, retrying (attempt {0} of {1})", (Retries - retries + 1), Retries), LogLevelEnum.Task);
                                        try {
                                            // Errors while closing are swallowed so that the
                                            // reconnect on the next line is still tried before the
                                            // next send.
                                            if (connection.IsOpen)
                                                connection.Close();
                                        } catch (Exception) {

                                        }             
                                        // The client is reopened so the next Send in the loop runs
                                        // on a fresh session.
                                        connection.Connect(PersistentConnectionService.Instance, Parent.Log);
                                    } else
                                        log.Debug("Sending failed, no more retires remaining", LogLevelEnum.Task);
                                }
                            } while (!sent && retries > 0);

                            // set the result based on whether the mail was sent or not
                            LastResult = sent ? ResultCode.Success : ResultCode.Fail;
                        } else {
                            // Every To address was missing or invalid, and no fallback to the SMTP
                            // username applied.
                            log.Error("Either no value was provided for the email recipient or the values did not resolve to valid email address(es) as such the email task will not run");
                            LastResult = ResultCode.Fail;
                        }
                    } catch (Exception ex) {
                        // This catches the missing-sender exception, address resolution errors,
                        // file reads and message building, so all of them end as a logged Fail.
                        log.Error(ex);
                        LastResult = ResultCode.Fail;
                    } finally {
                        foreach (Stream stream in streams)
                            stream.Close();
                    }
                } else
                    LastResult = ResultCode.Fail;
            } else {
                // Reached only when no connection is selected; a failed Connect above sets Fail
                // without logging here.
                log.Error(string.Format("No connection to {0} has been selected in the task settings.", "SMTP Server"));
                LastResult = ResultCode.Fail;
            }

            // finished
            progress.Complete();

            return output;
        }

        /// <summary>
        /// Removes entries in place, so the caller's lists shrink. Decrementing i after RemoveAt
        /// makes the entry that shifted into slot i get checked too: in [a, bad1, bad2, c], bad1 is
        /// removed at i = 1, the loop comes back to i = 1, and then finds bad2. An empty list is
        /// left unchanged.
        /// </summary>
        private void RemoveInvalidEmails(List<MimeKit.MailboxAddress> emails) {
            for (int i = 0; i < emails.Count; i++) {
                if (!Validation.ValidateEmail.ValidEmailFormat(emails[i].Address)) {
                    _log.Warning(string.Format("Email address '{0}' is not valid so will not be a recipient of the email", emails[i].Address));
                    emails.RemoveAt(i);
                    i--;
                }
            }
        }

        /// <summary>
        /// Adds To, Cc and Bcc in that order and builds the text of the "Sending email to" log
        /// line. For example, To x and Cc y give "x, CC: y". With no addresses at all the result is
        /// an empty string.
        /// </summary>
        private string AddEmailAddresses(MimeMessage message, List<MimeKit.MailboxAddress> toEmails, List<MimeKit.MailboxAddress> ccEmails, List<MimeKit.MailboxAddress> bccEmails) {
            StringBuilder b = new StringBuilder();
            // to
            foreach (MimeKit.MailboxAddress to in toEmails) {
                message.To.Add(to);
                // Each entry ends in ", " so that only the last separator needs trimming
                // afterwards.
                b.AppendFormat("{0}, ", to);
            }

            // Cc
            foreach (MimeKit.MailboxAddress to in ccEmails) {
                message.Cc.Add(to);
                b.AppendFormat("CC: {0}, ", to);
            }

            // Bcc
            foreach (MimeKit.MailboxAddress to in bccEmails) {
                message.Bcc.Add(to);
                b.AppendFormat("BCC: {0}, ", to);
            }

            // remove last comma
            if (b.Length > 2)
                b = b.Remove(b.Length - 2, 2);

            // Trimming the last two characters drops the final ", ". The length check skips the
            // trim when nothing was added.
            return b.ToString();
        }

        /// <summary>
        /// Returns an empty string when FromName is null or has no value. A list value gives its
        /// first element, an empty list gives an empty string, and any other value is converted to
        /// a string.
        /// </summary>
        private string GetFromName() {
            string fromName = "";

            if (FromName != null && FromName.HasValue) {
                if (FromName.Type == QuaberiaObjectType.ListValue) {
                    // The list is cast only when the type says it is a list, so a static value
                    // never goes through this cast.
                    List<string> list = (List<string>)FromName;
                    if (list != null && list.Any())
                        fromName = list[0];
                } else if (FromName.HasValue) {
                    fromName = FromName;
                }
            }

            return fromName;
        }

        /// <summary>
        /// Runs when the saved version calls for the 2.0.0 upgrade. It reads the hidden SMTP
        /// properties, turns them into an SmtpConnection, and points ConnectionPointer at the
        /// stored one.
        /// </summary>
        public override void Upgrade(Version serializedVersion) {
            Version v200 = new Version("2.0.0");

            if (base.ShouldUpgrade(serializedVersion, v200)) {
                // grab the current SMTP info
                var smtpServer = QuaberiaObjectHelper.GetObjectValue(SmtpServer, true);
                var smtpUsername = QuaberiaObjectHelper.GetObjectValue(SmtpUsername, true);
                var smtpPassword = QuaberiaObjectHelper.GetObjectValue(SmtpPassword, true);
                var smtpTimeout = QuaberiaObjectHelper.GetObjectValue(Timeout, true);

                // create a new connection
                var connection = new SmtpConnection() {
                    Title = String.Format("SMTP connection to {0}", smtpServer),
                    SmtpServer = smtpServer,
                    SmtpUsername = smtpUsername,
                    SmtpPassword = smtpPassword,
                    Port = Port,
                    EnableSSL = EnableSSL,
                    Timeout = smtpTimeout
                };
                // The new connection is saved through a ConnectionService that is disposed right
                // afterwards. SaveConnectionAvoidingDuplicates returns the connection to
                // reference, which may be an existing one instead of the one just built.
                try {
                    using (var connectionService = new ConnectionService()) {
                        // see if node already has a matching default connection in the node
                        SmtpConnection nodeConnection = (SmtpConnection)connectionService.SaveConnectionAvoidingDuplicates(connection);

                        // The pointer is replaced only after a successful save, so a failure
                        // leaves the earlier pointer in place.
                        ConnectionPointer = new ConnectionPointer<BaseSmtpConnection>(nodeConnection);
                    }

                    // version has been upgraded
                    serializedVersion = v200;
                } catch (Exception ex) {
                    // Errors are logged only when a runtime log is available; otherwise the
                    // failure passes silently and the task keeps its old settings.
                    if (RunTime.CanLog)
                        RunTime.ActiveWorkflow.Log.Error(new Exception("An error occurred which prevented the SMTP connection being converted to a newer format", ex));
                }
            }
        }
    }
}
