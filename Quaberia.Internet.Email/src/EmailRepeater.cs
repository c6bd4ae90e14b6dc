/*
 * Repeater task that reads every message in a POP3 mailbox and runs its child tasks once per
 * message. For each message it can save the attachments to a per-message folder, then publishes
 * the message's fields as workflow context variables for the child tasks to read. After the loop
 * it can delete the messages whose tasks succeeded and the attachment folders, then settles the
 * final result code. Upgrade turns the hidden server, port and login properties of older saved
 * tasks into a stored Pop3Connection that ConnectionPointer refers to.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Xml.Serialization;
using MailKit;
using MailKit.Security;
using MimeKit;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Editors;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Core.Serializers;
using Quaberia.Internet.Email.Objects;
using Task = Quaberia.Core.Task;

namespace Quaberia.Internet.Email
{
    /// <summary>
    /// The five hidden properties below are read only by Upgrade; a run reaches the server through
    /// ConnectionPointer alone.
    /// </summary>
    [Serializable]
    [SystemAttribute("Web", "Email")]
    [TaskAttribute("Email Repeater", "Workflow")]
    [HelpLink("email/email-repeater.html")]
    public class EmailRepeater : Task, IRepeater, ILicense, IContextVariableTask
    {
        #region Properties
        
        /// <summary>
        /// Deprecated
        /// </summary>
        [Browsable(false)]
        public QuaberiaObject Server { get; set; }

        /// <summary>
        /// Deprecated
        /// </summary>
        [Browsable(false)]
        public int Port { get; set; }

        /// <summary>
        /// Deprecated
        /// </summary>
        [Browsable(false)]
        public QuaberiaObject Username { get; set; }

        /// <summary>
        /// Deprecated
        /// </summary>
        [Browsable(false)]
        public QuaberiaObject Password { get; set; }

        /// <summary>
        /// Deprecated
        /// </summary>
        [Browsable(false)]
        public bool SSL { get; set; }

        /// <summary>
        /// Resolved through the parent's connection service at run time; if no connection is found,
        /// the run logs an error and fails.
        /// </summary>
        [Category("Email Settings")]
        [DisplayName("POP3 Connection")]
        [Description("The POP3 account to retrieve emails from.")]
        [Editor(typeof(ConnectionTypeEditor<Pop3Connection>), typeof(System.Drawing.Design.UITypeEditor))]
        public ConnectionPointer<Pop3Connection> ConnectionPointer { get; set; }
        
        /// <summary>
        /// Only messages whose child tasks succeeded are deleted, and nothing is deleted when the
        /// run is cancelled.
        /// </summary>
        [Category("Email Settings")]
        [DisplayName("Delete Messages")]
        [Description("Set this option to True if you require the application to remove messages from the server once downloaded")]
        public bool DeleteMessages { get; set; }
         
        /// <summary>
        /// Run in order against each message, with that message's context variables set.
        /// </summary>
        [Browsable(false)]
        [XmlArrayItem("Task", typeof(TaskSerializer))]
        public List<Task> Tasks { get; set; }
        
        /// <summary>
        /// Each message gets its own subfolder here; an empty value turns off both saving and the
        /// later cleanup.
        /// </summary>
        [Category("Attachment Settings")]
        [DisplayName("Attachments Directory")]
        [Description("Enter the directory to save any attachments, if blank attachments will not be saved.")]
        public QuaberiaObject AttachmentsDirectory { get; set; }

        /// <summary>
        /// Cleanup removes every subdirectory of the attachments directory, including folders left
        /// by earlier runs; files lying directly in it stay.
        /// </summary>
        [Category("Attachment Settings")]
        [DisplayName("Delete Attachments")]
        [Description("Set to True to delete all attachments downloaded to the attachments directory once the task has finished.")]
        public bool DeleteAttachments { get; set; }

        #endregion

        #region Constructors

        public EmailRepeater()
        {
            Name = "Email Repeater";
            Server = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            Username = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            Password = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            // 110 is the standard unencrypted POP3 port; Upgrade copies this and SSL into the new
            // connection when an older task is converted.
            Port = 110;
            SSL = false;
            DeleteMessages = false;
            Tasks = new List<Task>();
            // Starts empty, so a new task saves no attachments until a directory is set.
            AttachmentsDirectory = new QuaberiaObject(QuaberiaObjectType.UriValue);      
            DeleteAttachments = true;

            ConnectionPointer = new ConnectionPointer<Pop3Connection>();

        }

        #endregion

        #region Overrides

        /// <summary>
        /// The returned object is always a new empty one; the outcome is reported through
        /// LastResult and the In, Out and Error counters.
        /// </summary>
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);

            QuaberiaObject rtnVal = new QuaberiaObject();

            var connection = ConnectionPointer.GetConnection(Parent.ConnectionService);

            if(connection != null)
            {
                // A failed connect sets Fail without logging anything here and leaves the counters
                // unchanged.
                if (connection.Connect(PersistentConnectionService.Instance, Parent.Log))
                {
                    // The directory value is read once, so every message in this run uses the same
                    // base folder.
                    string attachmentsDir = AttachmentsDirectory;
                    try
                    {
                        // InCount holds the count at the start, while the loop condition reads
                        // Count again on every pass.
                        InCount = connection.Client.Count;

                        if (InCount > 0)
                        {
                            // Zero-based indexes of successfully handled messages, handed to
                            // DeleteMessages after the loop.
                            var processed = new List<int>();
                            for (int i = 0; i < connection.Client.Count; i++)
                            {
                                if (progress.Cancelled)
                                {
                                    log.Debug("Task cancelled.");
                                    LastResult = ResultCode.Cancelled;
                                    break;
                                }
                                MimeMessage msg = connection.Client.GetMessage(i);

                                // Stays empty when no directory is set, so the AttachmentDirectory
                                // variable is then an empty string.
                                string attDir = string.Empty;
                            if (!String.IsNullOrEmpty(attachmentsDir))
                                {
                                     attDir =  GetAttachmentOutputDirectory(attachmentsDir, msg);
                                     DownloadAttachemnts(msg, attDir, log);
                                }

                                // The variables are replaced for each message, so child tasks
                                // never see fields left over from the previous one.
                                RunTime.ActiveWorkflow.ContextVariables = GetContextVariables(msg, attDir);

                                // The child tasks receive the parent's previous output as input,
                                // not anything built from the message.
                                LastResult = Tasks.Run(Parent, progress, log, Parent.PreviousOutput, ChildTasksCanResume());
                                if (LastResult.Success())
                                    processed.Add(i);

                                // Break is how a sub-task ends the loop early. It counts as
                                // success, and processing carries on to the delete steps below.
                                if (LastResult == ResultCode.Break)
                                {
                                    log.Debug("Stop repeater called explicitly by a sub-task.");
                                    LastResult = ResultCode.Success;
                                    break;
                                }

                                // A Break exits before this point, so that message is counted in
                                // neither OutCount nor ErrorCount.
                                if (LastResult.Success())
                                    OutCount++;
                                else
                                {
                                    ErrorCount++;
                                    // With BreakOnFailure the loop stops at the first failed
                                    // message, and later messages stay unread and undeleted.
                                    if (BreakOnFailure)
                                        break;
                                }
                            }

                            // A cancelled run skips deleting messages and attachments and leaves
                            // LastResult as Cancelled. Downloaded items therefore stay on the
                            // server and on disk.
                            if (!progress.Cancelled)
                            {
                                // Only the messages whose tasks succeeded are deleted. Failed messages
                                // and ones skipped after a Break or BreakOnFailure break stay on the server.
                                if (DeleteMessages)
                                    connection.Client.DeleteMessages(processed);

                                // Runs after DeleteMessages, and only when a directory was set and
                                // DeleteAttachments is true.
                                if (AttachmentsDirectory.IsNotNullOrEmpty() && DeleteAttachments)
                                {
                                    DeleteAllSubDirectories(attachmentsDir);
                                }

                                // A Break On Failure break keeps the failed message's result. Otherwise
                                // a run with failed messages still ends as Success unless an exception was thrown.
                                if (LastResult.Success() || !BreakOnFailure)
                                    LastResult = ResultCode.Success;
                            }
                        }
                        else
                            LastResult = ResultCode.SuccessNoData;
                    }
                    catch (Exception ex)
                    {
                        // Any exception from reading, saving or deleting fails the whole run, and
                        // steps after the throwing one are skipped.
                        log.Error(ex);
                        LastResult = ResultCode.Fail;
                    }
                }
                else
                {
                    LastResult = ResultCode.Fail;
                }
            }
            else
            {
                log.Error("You must set a POP3 connection.");
                LastResult = ResultCode.Fail;
            }

            // Reached whenever the connection lookup and connect calls return normally, whatever
            // the result code.
            progress.Complete();
            return rtnVal;
        }

        /// <summary>
        /// For To, From, Cc and Bcc only the first address is used, and a missing list leaves that
        /// variable out entirely rather than empty. DateSent is the raw Date header text, while
        /// Date is the parsed date turned into a string.
        /// </summary>
        private List<Variable> GetContextVariables(MimeMessage msg, string outputDirectory)
        {
            var rtnVal = new List<Variable>();

            rtnVal.Add(SetVariable("Id", msg.MessageId));
            if(msg.To != null && msg.To.Count > 0)
            rtnVal.Add(SetVariable("To", GetEmailAddress(msg.To[0])));
            if (msg.From != null && msg.From.Count > 0)
            {
                rtnVal.Add(SetVariable("From", GetEmailAddress(msg.From[0])));
                rtnVal.Add(SetVariable("FromName", msg.From[0].Name));
            }
            if (msg.Cc != null && msg.Cc.Count > 0)
            rtnVal.Add(SetVariable("Cc", GetEmailAddress(msg.Cc[0])));
            if (msg.Bcc != null && msg.Bcc.Count > 0)
            rtnVal.Add(SetVariable("Bcc", GetEmailAddress(msg.Bcc[0])));
            rtnVal.Add(SetVariable("DateSent", msg.Headers[HeaderId.Date]));
            rtnVal.Add(SetVariable("Date", msg.Date));
            rtnVal.Add(SetVariable("Subject", msg.Subject));
            rtnVal.Add(SetVariable("BodyText", msg.TextBody ?? string.Empty));
            rtnVal.Add(SetVariable("BodyTextHtml", msg.HtmlBody ?? string.Empty));         
            rtnVal.Add(new Variable("AttachmentDirectory", outputDirectory, false));

            return rtnVal;
        }

        /// <summary>
        /// These names have to match the keys GetContextVariables sets, so a variable added there
        /// should be listed here too.
        /// </summary>
        public IEnumerable<string> GetContextVariableNames()
        {
            return new List<string>
            {
                "Id",
                "To",
                "From",
                "FromName",
                "Cc",
                "Bcc",
                "DateSent",
                "Date",
                "Subject",
                "BodyText",
                "BodyTextHtml",
                "AttachmentDirectory"
            };
        }

        private string GetEmailAddress(InternetAddress internetAddress)
        {
           if(internetAddress is MailboxAddress addr)
            {
                return addr.Address;
            }
           else if(internetAddress is GroupAddress group)
            {
                if(group.Members.Count > 0)
                {
                    if(group.Members[0] is MailboxAddress firstAddr)
                    {
                        return firstAddr.Address;
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// A null value becomes an empty string, so variables such as Subject exist even when the
        /// header is absent.
        /// </summary>
        private Variable SetVariable(string key, object obj)
        {
            string val = string.Empty;
            if (obj != null) val = obj.ToString();
            return new Variable(key, val, false);
        }

        /// <summary>
        /// The message id, stripped of characters invalid in file names, becomes the folder name.
        /// Messages with the same id share one folder. A message without an id gets a folder of
        /// its own under a new unique name.
        /// </summary>
        private string GetAttachmentOutputDirectory(string attachmentDirectory, MimeMessage message)
        {
            string invalidChars = new string(Path.GetInvalidFileNameChars());
            Regex removeInvalidChars = new Regex(string.Format("[{0}]", Regex.Escape(invalidChars)));
            // A missing id is replaced by a new GUID without dashes. Trailing dots and spaces are
            // trimmed because Windows does not accept folder names ending with them.
            string messageId = removeInvalidChars.Replace(message.MessageId ?? Guid.NewGuid().ToString("N"), "").TrimEnd('.', ' ');
            string outputDirectory = Path.Combine(attachmentDirectory, messageId);
            // CreateDirectory does nothing if the folder already exists, which is how messages
            // with the same id end up sharing one folder.
            Directory.CreateDirectory(outputDirectory);
            return outputDirectory;
        }

        /// <summary>
        /// Attached messages are saved whole as .eml files; other parts are saved with their
        /// transfer encoding decoded. Path.GetFileName keeps only the last segment of the name
        /// given in the message, so each file is written directly into the output directory.
        /// File.Create replaces an existing file, so attachments with the same name leave only the
        /// last one written.
        /// </summary>
        private void DownloadAttachemnts(MimeMessage msg, string outputDirectory, ILog log)
        {
            foreach (MimeEntity attachment in msg.Attachments)
            {
                var rfc822 = attachment as MessagePart;

                if (rfc822 != null)
                {
                    var fileName = Path.GetFileName(attachment.ContentDisposition?.FileName);

                    if (string.IsNullOrEmpty(fileName))
                        fileName = "attached-message.eml";

                    using (var stream = File.Create(Path.Combine(outputDirectory, fileName)))
                        rfc822.Message.WriteTo(stream);
                }
                else
                {
                    var part = attachment as MimePart;

                    if (part != null)
                    {
                        var fileName = Path.GetFileName(part.FileName);

                        if (string.IsNullOrEmpty(fileName))
                            fileName = "attachment";

                        using (var stream = File.Create(Path.Combine(outputDirectory, fileName)))
                            part.Content.DecodeTo(stream);
                    }
                }
            }
        }

        /// <summary>
        /// Each subdirectory is deleted with everything inside it; files directly in the given
        /// directory are left alone.
        /// </summary>
        private void DeleteAllSubDirectories(string outputDirectory)
        {
            foreach (string dir in Directory.EnumerateDirectories(outputDirectory)) 
            {  
                Directory.Delete(dir, true);
            }  
        }

        #endregion

        #region Override Methods

        /// <summary>
        /// When ShouldUpgrade accepts the saved version against 2.0.0, the hidden legacy settings
        /// are copied into a Pop3Connection. SaveConnectionAvoidingDuplicates stores it, and
        /// ConnectionPointer is pointed at the connection it returns. If saving throws, the error
        /// is logged when logging is available, and ConnectionPointer stays as it was.
        /// </summary>
        public override void Upgrade(Version serializedVersion)
        {
            Version updatedVersion = new Version("2.0.0");

            if (ShouldUpgrade(serializedVersion, updatedVersion))
            {
                string serverAddress = QuaberiaObjectHelper.GetObjectValue(Server,true);
                string username = QuaberiaObjectHelper.GetObjectValue(Username, true);
                string password = QuaberiaObjectHelper.GetObjectValue(Password, true);


                Pop3Connection connection = new Pop3Connection()
                {
                    Title = $"POP3 connection to {serverAddress}",
                    Server = serverAddress,
                    Username = username,
                    Password = password,
                    Port = Port,
                    SSL = SSL
                };

                try
                {
                    using (var svc = new ConnectionService())
                    {
                        var savedConn = (Pop3Connection)svc.SaveConnectionAvoidingDuplicates(connection);

                        this.ConnectionPointer = new ConnectionPointer<Pop3Connection>(savedConn);

                    }
                    
                    serializedVersion = updatedVersion;
                }
                catch (Exception ex)
                {
                    if (RunTime.CanLog)
                    {
                        RunTime.ActiveWorkflow.Log.Error(new Exception("An error occurred which prevented the SMTP connection being converted to a newer format", ex));
                    }
                }
            }
        }

        #endregion
    }
}
