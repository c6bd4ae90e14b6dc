using System;
using System.Drawing;
using System.Windows.Forms;
using Quaberia.Core;
using Quaberia.Core.Helpers;

namespace Quaberia.App
{
    /// <summary>
    /// The start-up screen. Once shown it runs StartupHelper.Load on its own thread, which writes
    /// each start-up step to the status label, and closes when Load returns.
    /// </summary>
    public class Splash : Form
    {
        private readonly string[] _args;
        private readonly Label lblStatus;

        public Splash(string[] args)
        {
            _args = args;

            lblStatus = new Label { Name = "lblStatus", Dock = DockStyle.Bottom, Height = 28, TextAlign = ContentAlignment.MiddleLeft, Padding = new Padding(8, 0, 0, 0) };
            Controls.Add(new Label { Text = "Quaberia Workflow " + RunTime.GetFriendlyVersion(), Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter, Font = new Font(Font.FontFamily, 16F, FontStyle.Bold) });
            Controls.Add(lblStatus);
            BackColor = Color.White;
            ClientSize = new Size(420, 180);
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Quaberia Workflow";
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            Refresh();

            StartupHelper.Load(_args, lblStatus);

            // A refused licence has already closed every form through Application.Exit.
            if (!IsDisposed)
            {
                Close();
            }
        }
    }
}
