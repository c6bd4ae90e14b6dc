using System.Drawing;
using System.Windows.Forms;

namespace Quaberia.Core.UI
{
    /// <summary>
    /// A tool strip text box that stretches over the width its strip leaves free (shared between
    /// several of them), and shows a grey cue while it is empty and not focused.
    /// </summary>
    public class ToolStripSpringTextBox : ToolStripTextBox
    {
        private readonly Label _cueLabel;

        public ToolStripSpringTextBox()
        {
            _cueLabel = new Label { ForeColor = SystemColors.GrayText, BackColor = TextBox.BackColor, Cursor = Cursors.IBeam, Visible = false };
            _cueLabel.Click += (s, e) => TextBox.Focus();
            TextBox.Controls.Add(_cueLabel);
            TextBox.ClientSizeChanged += (s, e) => _cueLabel.Size = TextBox.ClientSize;
            TextBox.TextChanged += (s, e) => UpdateCue();
            TextBox.GotFocus += (s, e) => UpdateCue();
            TextBox.LostFocus += (s, e) => UpdateCue();
        }

        /// <summary>
        /// The hint shown in the empty box.
        /// </summary>
        public string Cue
        {
            get { return _cueLabel.Text; }
            set
            {
                _cueLabel.Text = value;
                UpdateCue();
            }
        }

        private void UpdateCue()
        {
            _cueLabel.Visible = !string.IsNullOrEmpty(_cueLabel.Text) && TextBox.TextLength == 0 && !TextBox.Focused;
        }

        protected override void OnBoundsChanged()
        {
            // The text box is stretched over the whole item; Mono would keep its first width.
            TextBox.Width = Width;
            base.OnBoundsChanged();
        }

        public override Size GetPreferredSize(Size constrainingSize)
        {
            // On the overflow menu or a vertical strip the box keeps its default size.
            if (Owner == null || IsOnOverflow || Owner.Orientation == Orientation.Vertical)
            {
                return DefaultSize;
            }

            int width = Owner.DisplayRectangle.Width;
            if (Owner.OverflowButton.Visible)
            {
                width -= Owner.OverflowButton.Width + Owner.OverflowButton.Margin.Horizontal;
            }

            int springBoxCount = 0;
            // Each item counts as the strip's layout measures it: Mono places and sizes the items
            // only after it has asked this size, so their overflow and width are from the last layout.
            foreach (ToolStripItem item in Owner.Items)
            {
                if (!item.Available)
                {
                    continue;
                }
                if (item is ToolStripSpringTextBox)
                {
                    springBoxCount++;
                    width -= item.Margin.Horizontal;
                }
                else
                {
                    width -= (item.AutoSize ? item.GetPreferredSize(constrainingSize).Width : item.Width) + item.Margin.Horizontal;
                }
            }

            if (springBoxCount > 1)
            {
                width /= springBoxCount;
            }

            Size size = base.GetPreferredSize(constrainingSize);
            size.Width = width < DefaultSize.Width ? DefaultSize.Width : width;
            return size;
        }
    }
}
