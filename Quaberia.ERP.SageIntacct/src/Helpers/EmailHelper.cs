#region

using System;
using System.Text;
using MimeKit;
using Quaberia.Core.Helpers;
using Quaberia.Core.Properties;
using static Quaberia.Core.RunTime;
using Quaberia.ERP.SageIntacct.Model;

#endregion

namespace Quaberia.ERP.SageIntacct.Helpers
{
    /// <summary>
    /// Helper for sending emails and generating email bodies.
    /// </summary>
    public static class EmailHelper
    {
        /// <summary>
        /// Sends and email for the API limit warning reached.
        /// </summary>
        /// <param name="connection">
        /// The Sage Intacct '<see cref="SageIntacctConnection"/> connection.
        /// </param>
        /// <param name="month">
        /// The month that we are sending an email for.
        /// </param>
        /// <returns>
        /// '<c>true</c>' if the email was sent successfully; otherwise '<c>false</c>'.
        /// </returns>
        public static bool SendApiCallWarningLimitEmail(SageIntacctConnection connection, MonthsApiCalls month)
        {
            var limitEmail = new MimeMessage();

            long? warningLimit = connection.WarningLimit;
            long count = month.Count;

            // A null WarningLimit never sends, since the lifted `<=` with null is false. Count
            // counts as reaching the limit when equal: with a limit of 1000, a count of 1000
            // sends. WarningEmailSent keeps this to one email per month entry.
            if (warningLimit <= count && warningLimit != null && !month.WarningEmailSent)
            {
                limitEmail.Subject = $"Sage Intacct {month.Month} API Call Limit Warning for '{connection.Title}' Connection";

                var builder = new BodyBuilder();
                builder.HtmlBody = GenerateApiCallWarningLimitEmailBody(connection, month);
                limitEmail.Body = builder.ToMessageBody();

                // Recipients are separated by ';'. Empty or blank parts, such as the one left by
                // a trailing ';', are skipped; each other part goes to MailboxAddress.Parse.
                foreach (string recipient in connection.WarningEmailRecipient.Split(';'))
                {
                    if (string.IsNullOrWhiteSpace(recipient))
                    {
                        continue;
                    }

                    limitEmail.To.Add(MailboxAddress.Parse(recipient));
                }

                // The send result is stored on the month. A failed send leaves it false, so a
                // later call retries, while a success stops further warnings for that month.
                month.WarningEmailSent = EmailReportHelper.SendEmail(limitEmail, ActiveWorkflow.Log);
            }

            // This returns the stored flag, so it is also true when the email was sent on an
            // earlier call.
            return month.WarningEmailSent;
        }

        /// <summary>
        /// Generates the email body for warning limit reached.
        /// </summary>
        /// <param name="connection">
        /// The Sage Intacct '<see cref="SageIntacctConnection"/> connection.
        /// </param>
        /// <param name="month">
        /// The month that we are sending an email for.
        /// </param>
        /// <returns>
        /// The email body.
        /// </returns>
        private static string GenerateApiCallWarningLimitEmailBody(SageIntacctConnection connection, MonthsApiCalls month)
        {
            var sb = new StringBuilder();

            string mainMessage = $"<p>This is an email to notify you of the fact that your Sage Intacct connection in Quaberia has reached the warning limit for API calls for {month.Month}.</p>";
            mainMessage += $"<p>For more information on the Sage Intacct connection, you can visit our <a href=\"{{}}\">help site</a>.</p>";

            EmailReportHelper.OutputHeader(
                sb,
                $"Sage Intacct API Call Limit Warning ({month.Month})",
                connection.Title,
                mainMessage);

            sb.AppendLine("<table align=\"center\">");
            sb.AppendLine("<thead>");
            EmailReportHelper.OutputTableRow(sb, true, "Month", "Calls");
            sb.AppendLine("</thead>");
            sb.AppendLine("<tbody>");
            // Every month on the connection is listed, in stored order, and not just the month
            // that triggered the warning.
            for (var i = 0; i < connection.Months.Count; i++)
            {
                MonthsApiCalls apiCalls = connection.Months[i];
                // The current month is found by comparing names with DateTime.Now formatted as
                // "MMMM" under the current culture. Stored Month values must use the same
                // culture's full month names to be highlighted.
                if (apiCalls.Month == DateTime.Now.ToString("MMMM"))
                {
                    EmailReportHelper.OutputTableRow(
                        sb,
                        true,
                        $"<b>{apiCalls.Month}</b>",
                        $"<b>{apiCalls.Count}</b>");
                }
                else
                {
                    EmailReportHelper.OutputTableRow(sb, true, apiCalls.Month, $"{apiCalls.Count}");
                }
            }

            sb.AppendLine("</tbody>");
            sb.AppendLine("</table>");

            string optOutMessage = $"You have received this email notification because you are listed as a recipient on the '{connection.Title}' connection.";
            optOutMessage +=
                " You can opt out of these emails by disabling the notification option on the connection or removing your email from the recipients list.";
            optOutMessage +=
                " For more information on managing your Sage Intacct connection in Quaberia, see <a href=\"https://docs.example/workflow/documentation/sage-intacct/connection.html\" target=\"_blank\">here</a>.";

            sb.AppendLine("<table align=\"center\">");
            EmailReportHelper.OutputTableRow(
                sb,
                true,
                $"<p style=\"font-size: 12px; color: #6E6E6E;\">{optOutMessage}</p>");
            sb.AppendLine("</table>");

            string emailTemplate = Resources.ReportEmailTemplate;

            // The template marks the insertion point with "%body%", and the whole built HTML
            // replaces it.
            return emailTemplate.Replace("%body%", sb.ToString());
        }

    }
}
