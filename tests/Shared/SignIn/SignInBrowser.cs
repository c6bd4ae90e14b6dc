// Shared by the sign-in tests (included by name: it needs WinForms and Quaberia.Core's UI). Under
// Mono the WebBrowser of Quaberia.Core's BrowserDialog has no web engine, so the test plays the
// browser's part: when a BrowserDialog shows, it asks the stand-in for the dialog's Url without
// following the answer, and gives the dialog the address it was sent on to, as the WebBrowser's
// navigation would.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using Quaberia.Core.UI;

namespace Quaberia.Tests.Shared
{
    public static class SignInBrowser
    {
        /// <summary>The addresses the dialogs were sent on to, in order.</summary>
        public static List<Uri> Visited { get; } = new List<Uri>();

        /// <summary>
        /// Runs the action (e.g. a Sign In click) with every BrowserDialog it shows answered as a browser
        /// would; any other window it shows modally (the editor's message on a failed sign-in) is closed,
        /// so that the test fails at once instead of waiting on it.
        /// </summary>
        public static void Play(Action action)
        {
            var handled = new HashSet<Form>();
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (sender, e) =>
                {
                    foreach (var dialog in Application.OpenForms.OfType<BrowserDialog>().Where(d => d.Visible && !handled.Contains(d)).ToList())
                    {
                        handled.Add(dialog);
                        Navigate(dialog);
                    }
                    Application.OpenForms.OfType<Form>().Where(f => f.Modal && !(f is BrowserDialog)).ToList().ForEach(f => f.Close());
                };
                timer.Start();
                action();
            }
        }

        private static void Navigate(BrowserDialog dialog)
        {
            var navigating = typeof(BrowserDialog).GetMethod("Browser_Navigating", BindingFlags.Instance | BindingFlags.NonPublic);
            var url = new Uri(dialog.Url);
            // The browser follows each address it is sent on to, until the dialog takes one.
            for (var hop = 0; hop < 5 && dialog.DialogResult == DialogResult.None; hop++)
            {
                var request = (HttpWebRequest)WebRequest.Create(url);
                request.AllowAutoRedirect = false;
                string location = null;
                try
                {
                    using (var response = (HttpWebResponse)request.GetResponse()) location = response.Headers["Location"];
                }
                catch (WebException)
                {
                }
                if (location == null) break;
                url = new Uri(url, location);
                Visited.Add(url);
                navigating.Invoke(dialog, new object[] { dialog, new WebBrowserNavigatingEventArgs(url, "") });
            }
            // No page sends the browser on to the callback: the user closes the window.
            if (dialog.DialogResult == DialogResult.None) dialog.Close();
        }
    }
}
