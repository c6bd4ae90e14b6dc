namespace Quaberia.ERP.Sage50US.UI
{
    using System;
    using System.Linq;
    using System.Windows.Forms;

    using Quaberia.ERP.Sage50US.Lookups;
    using Quaberia.ERP.Sage50US.Objects;

    /// <summary>
    /// Edits the filters of an export: the list of filters, each edited in a property grid, and
    /// whether all or any of them must match. The record type names the fields offered.
    /// </summary>
    public class FieldFilterListForm : Form
    {
        private readonly ListBox _filters = new ListBox { Dock = DockStyle.Left, Width = 220 };
        private readonly PropertyGrid _grid = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false };
        private readonly ComboBox _filterType = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Top };

        public FieldFilterList FieldFilterList { get; private set; }

        public FieldFilterListForm(FieldFilterList list, Type recordType)
        {
            FieldFilterList = new FieldFilterList { FilterType = list.FilterType };
            FieldFilterList.Filters.AddRange(list.Filters);

            Text = "Filters" + (recordType == null ? string.Empty : " - " + recordType.Name);
            Width = 640;
            Height = 400;
            StartPosition = FormStartPosition.CenterParent;

            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var add = new Button { Text = "Add" };
            var remove = new Button { Text = "Remove" };
            buttons.Controls.AddRange(new Control[] { cancel, ok, remove, add });
            AcceptButton = ok;
            CancelButton = cancel;

            _filterType.DataSource = Enum.GetValues(typeof(FilterTypeEnum));
            _filterType.SelectedItem = FieldFilterList.FilterType;
            _filterType.SelectedIndexChanged += (s, e) => FieldFilterList.FilterType = (FilterTypeEnum)_filterType.SelectedItem;

            add.Click += (s, e) =>
            {
                var filter = new FieldFilter();
                FieldFilterList.Filters.Add(filter);
                RefreshList(filter);
            };
            remove.Click += (s, e) =>
            {
                if (_filters.SelectedItem is FieldFilter filter)
                {
                    FieldFilterList.Filters.Remove(filter);
                    RefreshList(FieldFilterList.Filters.LastOrDefault());
                }
            };
            _filters.SelectedIndexChanged += (s, e) => _grid.SelectedObject = _filters.SelectedItem;
            _grid.PropertyValueChanged += (s, e) => RefreshList(_grid.SelectedObject as FieldFilter);

            Controls.Add(_grid);
            Controls.Add(_filters);
            Controls.Add(_filterType);
            Controls.Add(buttons);
            RefreshList(FieldFilterList.Filters.FirstOrDefault());
        }

        private void RefreshList(FieldFilter selected)
        {
            _filters.DataSource = null;
            _filters.DataSource = FieldFilterList.Filters;
            _filters.SelectedItem = selected;
            _grid.SelectedObject = selected;
        }
    }
}
