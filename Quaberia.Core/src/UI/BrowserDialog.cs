using System;
using System.Windows.Forms;

namespace Quaberia.Core.UI
{
    /// <summary>
    /// A sign-in window: shows Url in a browser and closes with OK as soon as the browser is sent
    /// to an address containing CallbackUrl, which it keeps in SuccessUri.
    /// </summary>
    public class BrowserDialog : Form
    {
        private readonly WebBrowser _browser;

        public string Url { get; set; }

        public string CallbackUrl { get; set; }

        public Uri SuccessUri { get; private set; }

        /// <summary>
        /// Shows the address the browser is at in the title bar.
        /// </summary>
        public bool ShowUrl { get; set; }

        public BrowserDialog()
        {
            Text = "Sign in";
            Width = 800;
            Height = 700;
            StartPosition = FormStartPosition.CenterParent;
            _browser = new WebBrowser { Dock = DockStyle.Fill, ScriptErrorsSuppressed = true };
            _browser.Navigating += Browser_Navigating;
            _browser.Navigated += (sender, e) => { if (ShowUrl) Text = e.Url.ToString(); };
            Controls.Add(_browser);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            _browser.Navigate(Url);
        }

        /// <summary>
        /// The callback page itself is never loaded; its address carries the sign-in result.
        /// </summary>
        private void Browser_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            if (!string.IsNullOrEmpty(CallbackUrl) && e.Url.ToString().Contains(CallbackUrl))
            {
                e.Cancel = true;
                SuccessUri = e.Url;
                DialogResult = DialogResult.OK;
                Close();
            }
        }
    }
}
