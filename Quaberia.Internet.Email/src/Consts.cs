/*
 * Holds the public display strings for the email connector: the connector name, task names, a
 * label and help text for each setting, category headings and an error message. It is the other
 * part of the partial Consts class whose internal constants sit alongside it.
 */
using System.Collections.Generic;
using System.Linq;

namespace Quaberia.Internet.Email
{
    public static partial class Consts
    {
        public const string ConnectorName = "Email";
        public const string SmtpConnectionName = "SMTP Server";
        public const string EmailIntegrationReportCustomFormat = "Custom";

        /// <summary>
        /// The four task names match, member for member, the HelpLink paths of the same names,
        /// which is how each task is tied to its help page.
        /// </summary>
        public static class Task
        {
            public const string EmailIntegrationReport = "Send Integration Report";
            public const string EmailRepeater = "Email Repeater";
            public const string IfEmailExists = "If Email Exists";
            public const string SendEmail = "Send Email";
        }
        /// <summary>
        /// Every label here has a partner with the same name plus "Description", so a new setting
        /// needs both constants.
        /// </summary>
        public static class Setting
        {
            #region Send Integration Report
            public const string EmailIntegrationReportReportSettings = "Report Settings";
            public const string EmailIntegrationReportReportSettingsDescription = "Configuration settings for the integration report.";
            #endregion

            #region Send Email
            public const string SendEmailFrom = "From";
            public const string SendEmailFromDescription = "The email address to send from.";
            public const string SendEmailFromName = "Name";
            /// <summary>
            /// The example shows the display-name form, where the name comes before the address in
            /// angle brackets.
            /// </summary>
            public const string SendEmailFromNameDescription = "You can optionally include a name to send the email from, e.g Mr Person <mr.person@mycompany.com>.";
            public const string SendEmailTo = "To";
            /// <summary>
            /// To, Cc and Bcc each take either one address or a list.
            /// </summary>
            public const string SendEmailToDescription = "The email address or list of email addresses to send to.";
            public const string SendEmailCc = "Cc";
            public const string SendEmailCcDescription = "The email address or list of email addresses to send a CC to.";
            public const string SendEmailBcc = "Bcc";
            public const string SendEmailBccDescription = "The email address or list of email addresses to send a BCC to.";
            public const string SendEmailSubject = "Subject";
            public const string SendEmailSubjectDescription = "The subject of the email.";
            public const string SendEmailBody = "Body";
            public const string SendEmailBodyDescription = "The body of the email.";
            public const string SendEmailAttachments = "Attachments";
            public const string SendEmailAttachmentsDescription = "List of file paths to send with the email.";
            public const string SendEmailHtmlBody = "HTML Body";
            public const string SendEmailHtmlBodyDescription = "Set to true if you are sending HTML based emails.";
            public const string SendEmailRetries = "Retries";
            public const string SendEmailRetriesDescription = "The number of times to retry sending the email if an error occurs.";
            public const string SendEmailSmtpConnection = "SMTP Connection";
            public const string SendEmailSmtpConnectionDescription = "The SMTP server account to send the emails from.";
            #endregion

            // SMTP
            public const string SmtpServer = "Server";
            public const string SmtpServerDescription = "The URL, IP Address or FQDN of the SMTP server.";
            public const string SmtpUsername = "Username";
            public const string SmtpUsernameDescription = "The username for your SMTP server account. Leave blank if the server does not require authentication.";
            public const string SmtpPassword = "Password";
            public const string SmtpPasswordDescription = "The password for your SMTP server account. Leave blank if the server does not require authentication.";
            public const string SmtpPort = "Port";
            /// <summary>
            /// These are the common SMTP ports: 25 for server relay, 587 for submission with
            /// STARTTLS, and 465 for TLS from the start.
            /// </summary>
            public const string SmtpPortDescription = "The port number to use when connecting to the SMTP server. This is usually 25, 587 or 465.";
            public const string EncryptionMethod = "Encryption Method";
            public const string EncryptionMethodDescription = "Select the encryption method your server requires. 'Auto' will try to determine it based on the port.";
            public const string SmtpUseSsl = "Use SSL";
            public const string SmtpUseSslDescription = "Set to true if your server requires SSL/TLS to authenticate.";
            public const string SmtpTimeout = "Timeout";
            /// <summary>
            /// The value is in milliseconds, so a 30-second limit is entered as 30000.
            /// </summary>
            public const string SmtpTimeoutDescription = "Timeout value for the Email Client to use (in milliseconds).";
        }

        public class Category
        {
            // general settings
            public const string EmailSettings = "Email Settings";

            // SMTP server settings
            public const string SmtpSettings = "SMTP Settings";
        }

        public static class Error
        {
            /// <summary>
            /// The message covers two cases, an empty recipient value and values that do not
            /// resolve to valid addresses, and in both the task will not run.
            /// </summary>
            public const string INVALID_EMAIL = "Either no value was provided for the email recipient or the values did not resolve to valid email address(es) as such the email task will not run";
        }
    }
}
