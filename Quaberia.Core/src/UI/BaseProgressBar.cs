using System.Windows.Forms;

namespace Quaberia.Core.UI
{
    /// <summary>
    /// A progress bar with a status line above it, for work that runs on the UI thread: each call
    /// repaints at once.
    /// </summary>
    public class BaseProgressBar : UserControl
    {
        private readonly Label _label;
        private readonly ProgressBar _progressBar;

        public BaseProgressBar()
        {
            _progressBar = new ProgressBar { Dock = DockStyle.Bottom, Height = 20 };
            _label = new Label { Dock = DockStyle.Fill, AutoEllipsis = true, TextAlign = System.Drawing.ContentAlignment.BottomLeft };
            Controls.Add(_label);
            Controls.Add(_progressBar);
        }

        /// <summary>
        /// Sets the percentage done (0 to 100).
        /// </summary>
        public void SetProgress(int percent)
        {
            _progressBar.Value = percent;
            _progressBar.Refresh();
        }

        public void SetText(string text)
        {
            _label.Text = text;
            _label.Refresh();
        }
    }
}
