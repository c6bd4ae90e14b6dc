/*
 * Builds an editing form for a Connection object by reflection and writes the user's edits back
 * into that same object. Setting Connection clears the two-column table and adds a label and an
 * input control for each displayable property, in display order. It keeps the controls and
 * properties in two parallel lists that share one index. Reading Connection walks those lists and
 * converts each control's value into its property, so it must follow a set. Combo boxes fed by a
 * dynamic source get their starting selection later, in the Load handler, and constructor
 * arguments supply an optional message and logo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Quaberia.Core.Interfaces;
using System.Drawing;
using System.Reflection;
using System.ComponentModel;
using System.Resources;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;

namespace Quaberia.Core.Connections
{
    public class GenericConnectionEditor : UserControl, IConnectionEditor
    {
        #region Instance Variables

        /// <summary>
        /// Input controls, one per entry in _properties at the same index; the Connection getter
        /// pairs them by position.
        /// </summary>
        private List<Control> _controls;
        private List<PropertyInfo> _properties;
        /// <summary>
        /// Constructor arguments by position: 0 a message string, 1 a resource type, 2 a resource
        /// name.
        /// </summary>
        private object[] _args;
        private Connection _connection;
        /// <summary>
        /// Starting values for data-bound combo boxes, kept until Load and then emptied and set
        /// back to null; stays null when no such combo has a value.
        /// </summary>
        private Dictionary<ComboBox, object> _dynamicValueComboBoxesInitialValues;
        private IContainer components;
        private TableLayoutPanel controlsPanel;

        #endregion

        #region Constructor

        public GenericConnectionEditor(params object[] args)
        {
            // Handle the form's Load event
            this.Load += GenericConnectionEditor_Load;

            // Call UI designer's routine for setting up controls
            InitializeComponent();

            // Store any args passed to constructor (Message, LogoResourceClass, LogoResourceName)
            _args = args;

            //Set the column styles of the AutoSize to prevent double resizing
            this.controlsPanel.ColumnStyles[0] = new ColumnStyle(SizeType.AutoSize);
            // Both columns switch from the designer's 50 percent each to AutoSize, so each column
            // is sized by its content rather than by half the width.
            this.controlsPanel.ColumnStyles[1] = new ColumnStyle(SizeType.AutoSize);
        }

        #endregion

        #region IConnectionEditor Implementation

        public Connection Connection
        {
            // Copies each control's value into the matching property of the stored connection and
            // returns that same object; the setter must have run first so both lists exist.
            get
            {
                int index = 0;
                foreach (var property in _properties)
                {
                    try
                    {
                        // Three-state boxes for nullable bools report Indeterminate as an empty
                        // string; otherwise the value is passed as the text "True" or "False".
                        if (_controls[index] is CheckBox)
                        {
                            var checkbox = _controls[index] as CheckBox;
                            ConnectionHelper.SetPropertyValue(property, _connection, checkbox.CheckState == CheckState.Indeterminate ? String.Empty : checkbox.Checked.ToString());
                        }
                        else if (_controls[index] is ComboBox)
                        {
                            var combobox = _controls[index] as ComboBox;
                            // Data-bound combos give their ValueMember value; enum combos, filled
                            // through Items, and typed text outside the list give no
                            // SelectedValue, so Text is used: the enum name, or empty for the
                            // blank entry.
                            if (combobox.SelectedValue != null)
                            {
                                ConnectionHelper.SetPropertyValue(property, _connection, combobox.SelectedValue);
                            }
                            else
                            {
                                ConnectionHelper.SetPropertyValue(property, _connection, combobox.Text);
                            }
                        }
                        else
                        {
                            ConnectionHelper.SetPropertyValue(property, _connection, _controls[index].Text);
                        }
                    }
                    catch (FormatException)
                    {
                        // Rewraps a conversion failure with the control text, e.g. "'abc' is not a
                        // valid value for Port, expected Int32."; a nullable property shows its
                        // type as Nullable`1. Other exception types pass through unchanged.
                        throw new Exception(string.Format("'{0}' is not a valid value for {1}, expected {2}.", _controls[index].Text, property.GetDisplayName(), property.PropertyType.Name));
                    }
                    // Moves in step with the foreach so _controls[index] stays paired with
                    // property.
                    index++;
                }

                return _connection;
            }
            set
            {
                _connection = value;
                // Rebuilds every row from the new connection, with the controls showing its
                // current values.
                PopulateForm();
            }
        }

        public string Message
        {
            get
            {
                // Falls back to a fixed prompt when no first argument is given or it is not a
                // string.
                if (_args.Length > 0 && _args[0] is string)
                {
                    return _args[0] as string;
                }
                else
                {
                    return "Please enter the connection details";
                }
            }
        }

        public Bitmap Logo
        {
            get
            {
                Bitmap result = null;

                // Needs at least three arguments, with a Type at index 1 and a string name at
                // index 2; otherwise the result stays null.
                if (_args.Length > 2 && _args[1] is Type && _args[2] is string)
                {
                    try
                    {
                        Type resourceType = _args[1] as Type;
                        string resourceName = _args[2] as string;

                        // Searches the resource type for a static non-public ResourceManager
                        // property, as generated resource classes have, and uses the first one
                        // found to load the named object as a Bitmap.
                        foreach (PropertyInfo prop in resourceType.GetProperties(BindingFlags.Static | BindingFlags.NonPublic))
                        {
                            if (prop.PropertyType == typeof(ResourceManager))
                            {
                                result = (Bitmap)(prop.GetValue(null, null) as ResourceManager).GetObject(resourceName);
                                break;
                            }
                        }
                    }
                    catch
                    {
                        // Something bad happened, though very unlikley so we can just continue on the best we can
                    }
                }

                // Null when arguments are missing, when no ResourceManager property exists, or
                // when any lookup or cast throws.
                return result;
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Applies the starting selections saved by AddDynamicValueComboBoxInitialValue once the
        /// control loads, then drops the dictionary so a later Load does nothing.
        /// </summary>
        private void GenericConnectionEditor_Load(object sender, EventArgs e)
        {
            if (_dynamicValueComboBoxesInitialValues != null)
            {
                foreach (KeyValuePair<ComboBox, object> item in _dynamicValueComboBoxesInitialValues)
                {
                    ComboBox comboBox = item.Key;
                    // A list of strings, such as DefaultValues, has no value member: the item is
                    // its own value.
                    if (comboBox.DataSource is IList<string>)
                    {
                        comboBox.SelectedItem = item.Value;
                    }
                    else
                    {
                        // Other sources are matched through ValueMember.
                        comboBox.SelectedValue = item.Value;
                    }
                    // When no item matched, the saved value is shown as text, which keeps a value
                    // that is not in the list on an overtype combo.
                    if (comboBox.SelectedValue == null && item.Value != null)
                    {
                        comboBox.Text = item.Value.ToString();
                    }
                }
                _dynamicValueComboBoxesInitialValues.Clear();
                _dynamicValueComboBoxesInitialValues = null;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Each pass starts from empty lists, so the index pairing matches the rows just built.
        /// </summary>
        private void PopulateForm()
        {
            controlsPanel.Controls.Clear();
            controlsPanel.RowStyles.Clear();
            _controls = new List<Control>();
            _properties = new List<PropertyInfo>();

            // The table fills left to right, so each label lands in column 0 and its input in
            // column 1.
            foreach (var property in _connection.GetType().GetProperties().Where(p => p.ShouldDisplayProperty()).OrderBy(p => p.DisplayOrder()))
            {
                var control = GetPropertyControl(property);
                controlsPanel.Controls.Add(GetPropertyLabel(property));
                controlsPanel.Controls.Add(control);
                // Each property row is fixed at 30 pixels.
                controlsPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 30));
                _controls.Add(control);
                _properties.Add(property);
            }

            // A blank label in a 100 percent row takes up the leftover height, keeping the fixed
            // rows at the top.
            controlsPanel.Controls.Add(new Label());
            controlsPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
        }

        private Label GetPropertyLabel(PropertyInfo property)
        {
            var result = new Label();
            result.AutoSize = true;
            result.Text = property.GetDisplayName();
            // Top padding of 6 pixels lowers the label text toward the input beside it.
            result.Padding = new Padding(0, 6, 0, 0);

            string description = this.GetDescription(property);

            if (!String.IsNullOrEmpty(description))
            {
                var toolTip = new ToolTip();
                toolTip.SetToolTip(result, description);
            }

            return result;
        }

        /// <summary>
        /// Picks the input by checking in order: enum or nullable enum, bool or nullable bool, a
        /// ConnectionPropertyDynamicSourceValues attribute, then a text box for everything else.
        /// </summary>
        private Control GetPropertyControl(PropertyInfo property)
        {
            var result = default(Control);
            var value = property.GetValue(_connection, null);

            // Determine if type is a Nullable Type
            Type nullableType = null;
            // For Nullable<T>, nullableType holds T; it stays null for any other type.
            if (property.PropertyType.IsGenericType && property.PropertyType.GetGenericTypeDefinition() == typeof(Nullable<>))
            {
                nullableType = property.PropertyType.GetGenericArguments()[0];
            }

            if (property.PropertyType.IsEnum || (nullableType != null && nullableType.IsEnum))
            {
                // Wrap the Enum in a ComboBox
                var comboBox = new ComboBox();
                comboBox.DropDownStyle = ComboBoxStyle.DropDownList;

                if (nullableType != null)
                {
                    // A blank first item stands for null, so a nullable enum can be cleared.
                    comboBox.Items.Add(String.Empty);
                }

                foreach (var item in Enum.GetValues(nullableType != null ? nullableType : property.PropertyType))
                {
                    comboBox.Items.Add(item);
                }

                if (nullableType != null && value == null)
                {
                    comboBox.SelectedIndex = 0;
                }
                else
                {
                    // The value arrives boxed as the enum itself, so the conversion leaves it
                    // equal to one of the items added above.
                    comboBox.SelectedItem = Convert.ChangeType(value, nullableType != null ? nullableType : property.PropertyType);
                }

                result = comboBox;
            }
            else if (property.PropertyType == typeof(bool) || nullableType == typeof(bool))
            {
                // Wrap the bool in a CheckBox
                var checkBox = new CheckBox();
                if (nullableType != null)
                {
                    // Nullable bools use three states, with Indeterminate meaning null.
                    checkBox.ThreeState = true;
                    checkBox.CheckState = value == null ? CheckState.Indeterminate : ((bool)value ? CheckState.Checked : CheckState.Unchecked);
                }
                else
                {
                    checkBox.Checked = (bool)value;
                }

                result = checkBox;
            }
            else if (property.GetCustomAttributes(typeof(ConnectionPropertyDynamicSourceValues), true) is ConnectionPropertyDynamicSourceValues[] dynamicValues && dynamicValues.Length > 0)
            {
                // Only the first attribute found is used.
                ConnectionPropertyDynamicSourceValues dynamicValueSource = dynamicValues[0];
                var comboBox = new ComboBox();
                // Overtype allows typing values outside the list; otherwise the user must pick an
                // item.
                comboBox.DropDownStyle = dynamicValueSource.AllowOvertype() ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
                object dataList = dynamicValueSource.GetDataSource();
                comboBox.Name = property.Name;
                comboBox.DataSource = dataList;
                comboBox.DisplayMember = dynamicValueSource.GetDisplayMember();
                comboBox.ValueMember = dynamicValueSource.GetValueMember();
                comboBox.DataSource = dataList;
                // The selection is not set here; the value is saved and applied in the Load
                // handler.
                AddDynamicValueComboBoxInitialValue(comboBox, value);
                result = comboBox;
            }
            else
            {
                // Let's just wrap other controls in a TextBox
                bool isPassword = IsPassword(property);
                // Typed characters are masked when PasswordPropertyText is set to true.
                result = new TextBox()
                {
                    UseSystemPasswordChar = isPassword,
                    Text = value != null ? value.ToString() : String.Empty
                };
            }

            // A ReadOnly(true) attribute disables the input, but the getter still writes its shown
            // value back.
            result.Enabled = !IsReadOnly(property);

            string description = this.GetDescription(property);
            if (!String.IsNullOrEmpty(description))
            {
                var toolTip = new ToolTip();
                toolTip.SetToolTip(result, description);
            }

            result.Dock = DockStyle.Fill;

            return result;
        }

        /// <summary>
        /// Stores or replaces the saved value for one combo box, creating the dictionary on first
        /// use; null values are not saved, so those combos keep whatever selection binding gives
        /// them.
        /// </summary>
        private void AddDynamicValueComboBoxInitialValue(ComboBox comboBox, object initialValue)
        {
            // Only add the initial value if one actually exists
            if (initialValue != null)
            {
                // Manage the _dynamicValueComboBoxesInitialValues lifetime so it isn't
                // an unnecessary Dictionary for 99% of the time
                if (_dynamicValueComboBoxesInitialValues == null)
                {
                    _dynamicValueComboBoxesInitialValues = new Dictionary<ComboBox, object>();
                }

                if (_dynamicValueComboBoxesInitialValues.ContainsKey(comboBox))
                {
                    _dynamicValueComboBoxesInitialValues[comboBox] = initialValue;
                }
                else
                {
                    _dynamicValueComboBoxesInitialValues.Add(comboBox, initialValue);
                }
            }
        }

        /// <summary>
        /// Reads only the first ReadOnlyAttribute, inherited ones included; false when there is
        /// none.
        /// </summary>
        private bool IsReadOnly(PropertyInfo property)
        {
            var result = false;
            var attributes = property.GetCustomAttributes(typeof(ReadOnlyAttribute), true);

            if (attributes.Length > 0)
            {
                result = (attributes[0] as ReadOnlyAttribute).IsReadOnly;
            }

            return result;
        }

        private bool IsPassword(PropertyInfo property)
        {
            var result = false;
            // Reads only the first PasswordPropertyTextAttribute, inherited ones included; false
            // when there is none.
            var attributes = property.GetCustomAttributes(typeof(PasswordPropertyTextAttribute), true);
            if (attributes.Length > 0)
            {
                result = (attributes[0] as PasswordPropertyTextAttribute).Password;
            }

            return result;
        }

        /// <summary>
        /// Returns an empty string when no DescriptionAttribute is present, which callers treat as
        /// no tooltip.
        /// </summary>
        private string GetDescription(PropertyInfo property)
        {
            var result = string.Empty;
            var attributes = property.GetCustomAttributes(typeof(DescriptionAttribute), true);
            if (attributes.Length > 0)
            {
                result = (attributes[0] as DescriptionAttribute).Description;
            }

            return result;
        }

        #endregion

        #region Designer

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout with two 50 percent columns and two 50 percent rows, which the
        /// constructor and PopulateForm replace.
        /// </summary>
        private void InitializeComponent()
        {
            this.controlsPanel = new TableLayoutPanel();
            this.SuspendLayout();
            // 
            // controlsPanel
            // 
            this.controlsPanel.ColumnCount = 2;
            this.controlsPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.controlsPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.controlsPanel.Dock = DockStyle.Fill;
            this.controlsPanel.Location = new Point(0, 0);
            this.controlsPanel.Name = "controlsPanel";
            this.controlsPanel.RowCount = 1;
            this.controlsPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.controlsPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.controlsPanel.Size = new Size(432, 274);
            this.controlsPanel.TabIndex = 0;
            // 
            // GenericConnectionEditor
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.controlsPanel);
            this.Name = "GenericLoginConnectionEditor";
            this.Size = new Size(432, 274);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
