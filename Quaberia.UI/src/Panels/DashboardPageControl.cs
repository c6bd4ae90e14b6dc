using System;
using System.Drawing;
using System.Windows.Forms;
using Quaberia.Dashboards.Core;

namespace Quaberia.UI.Panels
{
    /// <summary>
    /// A page tile on the dashboard tab: the page name and its last result. Clicking selects it,
    /// double clicking opens it, F2 renames it and dragging moves it among the pages.
    /// </summary>
    public class DashboardPageControl : UserControl
    {
        private readonly Label _lblName = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };
        private readonly Label _lblStatus = new Label { Dock = DockStyle.Bottom, Height = 18, TextAlign = ContentAlignment.MiddleCenter, Visible = false };
        private readonly TextBox _txtName = new TextBox { Dock = DockStyle.Top, Visible = false };
        private BaseDashboardTask _page;

        public event EventHandler PageSelected;
        public event EventHandler PageDoubleClick;
        public event EventHandler PageModified;

        public DashboardPageControl()
        {
            Size = new Size(150, 110);
            Margin = new Padding(8);
            BorderStyle = BorderStyle.FixedSingle;
            BackColor = SystemColors.Window;
            Controls.Add(_lblName);
            Controls.Add(_txtName);
            Controls.Add(_lblStatus);

            foreach (Control control in new Control[] { this, _lblName, _lblStatus })
            {
                control.MouseDown += (s, e) => Focus();
                control.DoubleClick += (s, e) => PageDoubleClick?.Invoke(this, EventArgs.Empty);
                control.MouseMove += (s, e) => { if (e.Button == MouseButtons.Left && !IsRenaming) DoDragDrop(this, DragDropEffects.Move); };
            }
            _txtName.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Enter) EndRename(true);
                else if (e.KeyCode == Keys.Escape) EndRename(false);
            };
            _txtName.Leave += (s, e) => EndRename(true);
        }

        public BaseDashboardTask Page
        {
            get { return _page; }
            set
            {
                _page = value;
                RefreshThumbnail();
            }
        }

        /// <summary>
        /// The tile has the focus.
        /// </summary>
        public bool IsSelected => ContainsFocus;

        public bool IsRenaming => _txtName.Visible;

        /// <summary>
        /// Shows the page's last result, while the dashboard runs.
        /// </summary>
        public bool StatusIconVisible
        {
            get { return _lblStatus.Visible; }
            set { _lblStatus.Visible = value; }
        }

        public void RefreshThumbnail()
        {
            _lblName.Text = _page?.Name;
            _lblStatus.Text = _page?.LastResult.ToString();
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            BackColor = SystemColors.GradientInactiveCaption;
            PageSelected?.Invoke(this, EventArgs.Empty);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            BackColor = SystemColors.Window;
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.F2 && !IsRenaming)
            {
                _txtName.Text = _page.Name;
                _txtName.Visible = true;
                _txtName.Focus();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void EndRename(bool keep)
        {
            if (!IsRenaming)
            {
                return;
            }
            _txtName.Visible = false;
            if (keep && !string.IsNullOrWhiteSpace(_txtName.Text) && _txtName.Text != _page.Name)
            {
                _page.Name = _txtName.Text;
                RefreshThumbnail();
                PageModified?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
