using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Quaberia.Core.Objects;
using Quaberia.Core.UI;

namespace Quaberia.Core.Forms
{
    /// <summary>
    /// Edits the items of a list value; each item is set in its own QuaberiaObjectForm.
    /// </summary>
    public class QuaberiaObjectListForm : Form
    {
        private readonly ListBox _lbItems;

        public QuaberiaObjectListForm(QuaberiaObject list)
        {
            _lbItems = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
            _lbItems.Items.AddRange(((List<QuaberiaObject>)list.Value).ToArray());
            _lbItems.DoubleClick += (s, e) => EditSelectedItem();

            var btnAdd = new Button { Text = "&Add" };
            btnAdd.Click += (s, e) => EditItem(-1);
            var btnEdit = new Button { Text = "&Edit" };
            btnEdit.Click += (s, e) => EditSelectedItem();
            var btnRemove = new Button { Text = "&Remove" };
            btnRemove.Click += (s, e) =>
            {
                if (_lbItems.SelectedIndex >= 0)
                {
                    _lbItems.Items.RemoveAt(_lbItems.SelectedIndex);
                }
            };
            var itemButtons = new FlowLayoutPanel { Dock = DockStyle.Right, FlowDirection = FlowDirection.TopDown, AutoSize = true };
            itemButtons.Controls.AddRange(new Control[] { btnAdd, btnEdit, btnRemove });

            var btnOk = new Button { Text = "&OK", DialogResult = DialogResult.OK };
            var btnCancel = new Button { Text = "&Cancel", DialogResult = DialogResult.Cancel };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            buttons.Controls.AddRange(new Control[] { btnCancel, btnOk });

            Controls.Add(_lbItems);
            Controls.Add(itemButtons);
            Controls.Add(buttons);
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            ClientSize = new Size(450, 350);
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "List Items";
        }

        /// <summary>
        /// The items as a list value.
        /// </summary>
        public QuaberiaObject List => new QuaberiaObject(QuaberiaObjectType.ListValue, _lbItems.Items.Cast<QuaberiaObject>().ToList());

        private void EditSelectedItem()
        {
            if (_lbItems.SelectedIndex >= 0)
            {
                EditItem(_lbItems.SelectedIndex);
            }
        }

        /// <summary>
        /// Edits the item at index, or adds a new one when index is -1.
        /// </summary>
        private void EditItem(int index)
        {
            using (var form = new QuaberiaObjectForm<TextEditor>(index < 0 ? new QuaberiaObject() : (QuaberiaObject)_lbItems.Items[index]))
            {
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    if (index < 0)
                    {
                        _lbItems.Items.Add(form.QuaberiaObject);
                    }
                    else
                    {
                        _lbItems.Items[index] = form.QuaberiaObject;
                    }
                }
            }
        }
    }
}
