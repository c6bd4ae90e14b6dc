using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using MimeKit;
using Quaberia.Core;
using Quaberia.Core.Helpers;
using Quaberia.Core.Log;

namespace Quaberia.UI
{
    /// <summary>
    /// E-mails the start page figures through the SMTP connection of the options, as an HTML
    /// message or as a CSV attachment.
    /// </summary>
    public class SendStatisticsEmailForm : Form
    {
        private readonly TextBox _txtTo = new TextBox { Dock = DockStyle.Top };
        private readonly bool _html;
        private readonly string[] _labels = { "Today", "This Month", "This Year", "Total" };
        private readonly string[] _values;
        private readonly string _type;

        public SendStatisticsEmailForm(bool html, string type, string today, string thisMonth, string thisYear, string total)
        {
            _html = html;
            _type = type;
            _values = new[] { today, thisMonth, thisYear, total };

            var btnSend = new Button { Text = "&Send", Dock = DockStyle.Bottom };
            btnSend.Click += (s, e) => Send();
            Controls.Add(_txtTo);
            Controls.Add(new Label { Text = "Send the statistics to:", Dock = DockStyle.Top });
            Controls.Add(btnSend);
            ClientSize = new Size(360, 90);
            StartPosition = FormStartPosition.CenterParent;
            Text = "Send Statistics";
        }

        private void Send()
        {
            if (!MailboxAddress.TryParse(_txtTo.Text, out var to))
            {
                MessageBox.Show(this, "Enter the address to send the statistics to.", Consts.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            var message = new MimeMessage { Subject = _type + " statistics" };
            message.To.Add(to);
            var body = new BodyBuilder();
            var text = new StringBuilder();
            if (_html)
            {
                EmailReportHelper.OutputHeader(text, Consts.ApplicationName, _type + " statistics", string.Empty);
                text.Append("<table>");
                for (int i = 0; i < _labels.Length; i++)
                {
                    EmailReportHelper.OutputTableRow(text, true, _labels[i], _values[i]);
                }
                text.Append("</table>");
                body.HtmlBody = Quaberia.Core.Properties.Resources.ReportEmailTemplate.Replace("%body%", text.ToString());
            }
            else
            {
                text.AppendLine("\"Type\",\"" + string.Join("\",\"", _labels) + "\"");
                text.AppendLine("\"" + _type + "\",\"" + string.Join("\",\"", _values) + "\"");
                body.TextBody = _type + " statistics attached.";
                body.Attachments.Add("statistics.csv", Encoding.UTF8.GetBytes(text.ToString()));
            }
            message.Body = body.ToMessageBody();

            if (EmailReportHelper.SendEmail(message, new NullLog()))
            {
                Close();
            }
            else
            {
                MessageBox.Show(this, "The statistics could not be sent. Check the SMTP connection in the options.", Consts.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
