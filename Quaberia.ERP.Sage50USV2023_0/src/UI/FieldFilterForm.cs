/*
 * Edits one FieldFilter in a modal dialog. The constructor fills both field lists from the record
 * type's field names, binds the operator and type lists to their enums, and then loads the
 * filter's current values. The two radio buttons switch between a typed literal (txtValue,
 * converted to the type chosen in cmbType) and another field's name (cmbFieldValue). Choosing a
 * text-matching operator forces the literal mode. The OK button builds a fresh filter through
 * Filter, reports conversion errors, runs Validate, and closes with OK only when both succeed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using Quaberia.ERP.Sage50USV2023_0.Lookups;
using Quaberia.ERP.Sage50USV2023_0.Objects;
using Quaberia.ERP.Sage50USV2023_0.Extensions;

namespace Quaberia.ERP.Sage50USV2023_0.UI
{
	/// <summary>
	/// Dialog that edits one FieldFilter; the caller reads the result from Filter once DialogResult
	/// is OK.
	/// </summary>
	public class FieldFilterForm : Form
	{
		/// <summary>
		/// Choices shown in cmbType. GetSelectedType and TypeToEnum map between these and CLR
		/// types, with String as the fallback both ways.
		/// </summary>
		enum TypeEnum
		{
			String,
			Integer,
			Decimal,
			Date,
			Boolean
		}

		private FieldFilter _filter;
		private System.ComponentModel.IContainer components = null;
		private Label label1;
		private Label label2;
		private RadioButton rbValue;
		private RadioButton rbField;
		private TextBox txtValue;
		private ComboBox cmbOperator;
		private Button btnCancel;
		private Button btnOk;
		private Label label3;
		private Panel panel1;
		private ComboBox cmbType;
		private ComboBox cmbField;
		private ComboBox cmbFieldValue;

		/// <summary>
		/// filter and its Value must not be null, since Value.ToString() is called below.
		/// </summary>
		public FieldFilterForm(FieldFilter filter, Type recordType)
		{
			InitializeComponent();

            _filter = filter;

            string[] fields = recordType.GetFieldNames().ToArray();
            cmbField.Items.AddRange(fields);
            cmbField.SelectedIndex = -1;

			// Binding here raises cmbOperator_SelectedIndexChanged before cmbType is bound, so
			// that handler's null check on cmbType skips this first call.
			cmbOperator.DataSource = Enum.GetValues(typeof(OperatorEnum));
			cmbType.DataSource = Enum.GetValues(typeof(TypeEnum));
			cmbFieldValue.Items.AddRange(fields);
            cmbFieldValue.SelectedIndex = -1;

			// Setting Text rather than SelectedItem lets a property name that is not in the list
			// still appear, because cmbField stays editable.
			cmbField.Text = _filter.Property;
			cmbOperator.SelectedItem = _filter.Operator;
			// Both radio buttons sit in panel1, so checking one unchecks the other. Their
			// CheckedChanged handlers then enable the matching inputs.
			if (_filter.ValueIsProperty)
			{
				rbField.Checked = true;
				cmbFieldValue.Text = _filter.Value.ToString();
			}
			else
			{
				rbValue.Checked = true;
				// Setting the type clears txtValue through cmbType_SelectedIndexChanged, so the
				// text must be set after it. Types other than the four mapped ones show as String.
				cmbType.SelectedItem = TypeToEnum(_filter.Value.GetType());
				txtValue.Text = _filter.Value.ToString();
			}
		}


		private Type GetSelectedType()
		{
			// Each case gives the target type for Convert.ChangeType. For example, Integer yields
			// int, so the text "42" becomes the boxed value 42.
			switch ((TypeEnum)cmbType.SelectedValue)
			{
				case TypeEnum.Boolean: return typeof(bool);
				case TypeEnum.Date: return typeof(DateTime);
				case TypeEnum.Decimal: return typeof(decimal);
				case TypeEnum.Integer: return typeof(int);
				default: return typeof(string);
			}
		}

		/// <summary>
		/// This is the inverse of GetSelectedType. Any other type, for example long or double, maps
		/// to String.
		/// </summary>
		private TypeEnum TypeToEnum(Type type)
		{
			if (type == typeof(bool))
			{
				return TypeEnum.Boolean;
			}
			else if (type == typeof(DateTime))
			{
				return TypeEnum.Date;
			}
			else if (type == typeof(decimal))
			{
				return TypeEnum.Decimal;
			}
			else if (type == typeof(int))
			{
				return TypeEnum.Integer;
			}
			else
			{
				return TypeEnum.String;
			}
		}

		public FieldFilter Filter
		{
			get
			{
				// A new FieldFilter is built on each read. Convert.ChangeType throws if the text
				// does not parse as the chosen type, e.g. "abc" as Integer.
				return new FieldFilter
                {
                    Property = cmbField.Text,
                    Operator = (OperatorEnum)cmbOperator.SelectedValue,
					ValueIsProperty = rbField.Checked,
					Value = rbField.Checked
								? (object)cmbFieldValue.Text
								: Convert.ChangeType(txtValue.Text, GetSelectedType())
				};
			}
		}

		/// <summary>
		/// This handler and rbField_CheckedChanged both fire on a switch, which keeps exactly one
		/// input group usable.
		/// </summary>
		private void rbValue_CheckedChanged(object sender, EventArgs e)
		{
			txtValue.Enabled = rbValue.Checked;
			cmbType.Enabled = rbValue.Checked;
			cmbFieldValue.Enabled = !rbValue.Checked;
		}

		private void rbField_CheckedChanged(object sender, EventArgs e)
		{
			txtValue.Enabled = !rbField.Checked;
			cmbType.Enabled = !rbField.Checked;
			cmbFieldValue.Enabled = rbField.Checked;
		}

		/// <summary>
		/// Runs when focus leaves the text box. It uses the same conversion as Filter, so a bad
		/// entry is flagged before OK is pressed.
		/// </summary>
		private void txtValue_Leave(object sender, EventArgs e)
		{
			try
			{
				// Only warns; focus still moves on and the text is kept.
				Convert.ChangeType(txtValue.Text, GetSelectedType());
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, string.Format("The value entered is not a valid {0}: {1}", 
							cmbType.SelectedValue.ToString().ToLower(), ex.Message));
			}
		}

		/// <summary>
		/// Text typed for the previous type is dropped rather than left to fail conversion later.
		/// </summary>
		private void cmbType_SelectedIndexChanged(object sender, EventArgs e)
		{
			txtValue.Text = string.Empty;
		}

		/// <summary>
		/// Runs on every operator change, including the constructor's assignment after both lists
		/// are bound.
		/// </summary>
		private void cmbOperator_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (cmbType.SelectedValue != null)
			{
				OperatorEnum o = (OperatorEnum)cmbOperator.SelectedValue;
				// These operators take only a typed value, so comparing against another field is
				// blocked.
				if (o == OperatorEnum.Contains || o == OperatorEnum.StartsWith || o == OperatorEnum.EndsWith)
				{
					rbField.Enabled = false;
					rbValue.Checked = true;
				}
				else
				{
					rbField.Enabled = true;
				}
			}
		}

		/// <summary>
		/// The dialog stays open on a conversion error or a failed Validate. Cancel closes without
		/// this handler, through the button's DialogResult.
		/// </summary>
		private void btnOk_Click(object sender, EventArgs e)
		{
			string message;
			FieldFilter filter;
			try
			{
				filter = Filter;
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, string.Format("The value entered is not a valid {0}: {1}", 
							cmbType.SelectedValue.ToString().ToLower(), ex.Message));
				return;
			}
			if (filter.Validate(out message))
			{
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
			else
			{
				// Validate supplies the reason through its out parameter, and the reason is shown
				// as is.
				MessageBox.Show(message);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds and lays out the controls and wires every event handler used above. The panel
		/// groups the two radio buttons with their inputs.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new Label();
			this.label2 = new Label();
			this.rbValue = new RadioButton();
			this.rbField = new RadioButton();
			this.txtValue = new TextBox();
			this.cmbOperator = new ComboBox();
			this.btnCancel = new Button();
			this.btnOk = new Button();
			this.label3 = new Label();
			this.panel1 = new Panel();
			this.cmbFieldValue = new ComboBox();
			this.cmbType = new ComboBox();
			this.cmbField = new ComboBox();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new Point(12, 58);
			this.label1.Name = "label1";
			this.label1.Size = new Size(60, 13);
			this.label1.TabIndex = 7;
			this.label1.Text = "Field Name";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new Point(12, 107);
			this.label2.Name = "label2";
			this.label2.Size = new Size(62, 13);
			this.label2.TabIndex = 6;
			this.label2.Text = "Comparison";
			// 
			// rbValue
			// 
			this.rbValue.AutoSize = true;
			this.rbValue.Location = new Point(3, 5);
			this.rbValue.Name = "rbValue";
			this.rbValue.Size = new Size(52, 17);
			this.rbValue.TabIndex = 1;
			this.rbValue.TabStop = true;
			this.rbValue.Text = "Value";
			this.rbValue.UseVisualStyleBackColor = true;
			this.rbValue.CheckedChanged += new EventHandler(this.rbValue_CheckedChanged);
			// 
			// rbField
			// 
			this.rbField.AutoSize = true;
			this.rbField.Location = new Point(3, 31);
			this.rbField.Name = "rbField";
			this.rbField.Size = new Size(47, 17);
			this.rbField.TabIndex = 4;
			this.rbField.TabStop = true;
			this.rbField.Text = "Field";
			this.rbField.UseVisualStyleBackColor = true;
			this.rbField.CheckedChanged += new EventHandler(this.rbField_CheckedChanged);
			// 
			// txtValue
			// 
			this.txtValue.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.txtValue.Location = new Point(148, 4);
			this.txtValue.Name = "txtValue";
			this.txtValue.Size = new Size(199, 20);
			this.txtValue.TabIndex = 3;
			this.txtValue.Leave += new EventHandler(this.txtValue_Leave);
			// 
			// cmbOperator
			// 
			this.cmbOperator.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.cmbOperator.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbOperator.FormattingEnabled = true;
			this.cmbOperator.Location = new Point(80, 104);
			this.cmbOperator.Name = "cmbOperator";
			this.cmbOperator.Size = new Size(279, 21);
			this.cmbOperator.TabIndex = 2;
			this.cmbOperator.SelectedIndexChanged += new EventHandler(this.cmbOperator_SelectedIndexChanged);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new Point(284, 226);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(75, 23);
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// btnOk
			// 
			this.btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnOk.Location = new Point(203, 226);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new Size(75, 23);
			this.btnOk.TabIndex = 4;
			this.btnOk.Text = "Ok";
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += new EventHandler(this.btnOk_Click);
			// 
			// label3
			// 
			this.label3.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.label3.Location = new Point(12, 9);
			this.label3.Name = "label3";
			this.label3.Size = new Size(347, 43);
			this.label3.TabIndex = 1;
			this.label3.Text = "Enter the name of the field, select select a comparison to perform. Then, enter the either a value or another field to compare it to.";
			// 
			// panel1
			// 
			this.panel1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.panel1.Controls.Add(this.cmbFieldValue);
			this.panel1.Controls.Add(this.rbValue);
			this.panel1.Controls.Add(this.rbField);
			this.panel1.Controls.Add(this.cmbType);
			this.panel1.Controls.Add(this.txtValue);
			this.panel1.Location = new Point(12, 150);
			this.panel1.Name = "panel1";
			this.panel1.Size = new Size(347, 52);
			this.panel1.TabIndex = 3;
			// 
			// cmbFieldValue
			// 
			this.cmbFieldValue.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.cmbFieldValue.FormattingEnabled = true;
			this.cmbFieldValue.Location = new Point(68, 30);
			this.cmbFieldValue.Name = "cmbFieldValue";
			this.cmbFieldValue.Size = new Size(279, 21);
			this.cmbFieldValue.TabIndex = 9;
			// 
			// cmbType
			// 
			this.cmbType.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbType.FormattingEnabled = true;
			this.cmbType.Location = new Point(68, 4);
			this.cmbType.Name = "cmbType";
			this.cmbType.Size = new Size(74, 21);
			this.cmbType.TabIndex = 2;
			this.cmbType.SelectedIndexChanged += new EventHandler(this.cmbType_SelectedIndexChanged);
			// 
			// cmbField
			// 
			this.cmbField.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.cmbField.FormattingEnabled = true;
			this.cmbField.Location = new Point(80, 55);
			this.cmbField.Name = "cmbField";
			this.cmbField.Size = new Size(279, 21);
			this.cmbField.TabIndex = 8;
			// 
			// FieldFilterForm
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(371, 261);
			this.Controls.Add(this.cmbField);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.cmbOperator);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FieldFilterForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Filter";
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
    }
}
