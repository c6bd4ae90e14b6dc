using System;
using System.Linq;
using System.Windows.Forms;
using Quaberia.ERP.Sage50USV2023_0.Lookups;
using Quaberia.ERP.Sage50USV2023_0.Objects;

namespace Quaberia.ERP.Sage50USV2023_0.UI
{
	/// <summary>
	/// Dialog that edits the filters of an export: the list of filters, each added or edited with
	/// FieldFilterForm, and whether all or any of them must match. The caller reads the result from
	/// FieldFilterList once DialogResult is OK.
	/// </summary>
	public class FieldFilterListForm : Form
	{
		private readonly ListBox _filters = new ListBox { Dock = DockStyle.Fill };
		private readonly ComboBox _filterType = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Top };
		private readonly Type _recordType;

		public FieldFilterList FieldFilterList { get; private set; }

		public FieldFilterListForm(FieldFilterList list, Type recordType)
		{
			_recordType = recordType;
			FieldFilterList = new FieldFilterList { FilterType = list.FilterType };
			FieldFilterList.Filters.AddRange(list.Filters);

			Text = "Filters";
			Width = 520;
			Height = 360;
			StartPosition = FormStartPosition.CenterParent;

			var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
			var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
			var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
			var add = new Button { Text = "Add" };
			var edit = new Button { Text = "Edit" };
			var remove = new Button { Text = "Remove" };
			buttons.Controls.AddRange(new Control[] { cancel, ok, remove, edit, add });
			AcceptButton = ok;
			CancelButton = cancel;

			_filterType.DataSource = Enum.GetValues(typeof(FilterTypeEnum));
			_filterType.SelectedItem = FieldFilterList.FilterType;
			_filterType.SelectedIndexChanged += (s, e) => FieldFilterList.FilterType = (FilterTypeEnum)_filterType.SelectedItem;

			add.Click += (s, e) => EditFilter(new FieldFilter { Value = string.Empty }, -1);
			edit.Click += (s, e) => { if (_filters.SelectedIndex >= 0) EditFilter(FieldFilterList.Filters[_filters.SelectedIndex], _filters.SelectedIndex); };
			remove.Click += (s, e) => { if (_filters.SelectedIndex >= 0) { FieldFilterList.Filters.RemoveAt(_filters.SelectedIndex); RefreshList(); } };

			Controls.Add(_filters);
			Controls.Add(_filterType);
			Controls.Add(buttons);
			RefreshList();
		}

		private void EditFilter(FieldFilter filter, int index)
		{
			using (var form = new FieldFilterForm(filter, _recordType))
			{
				if (form.ShowDialog(this) == DialogResult.OK)
				{
					if (index < 0) FieldFilterList.Filters.Add(form.Filter);
					else FieldFilterList.Filters[index] = form.Filter;
					RefreshList();
				}
			}
		}

		private void RefreshList()
		{
			_filters.DataSource = null;
			_filters.DataSource = FieldFilterList.Filters.Select(f => $"{f.Property} {f.Operator} {(f.ValueIsProperty ? "[" + f.Value + "]" : f.Value)}").ToList();
		}
	}
}
