/*
 * A WinForms control that frames the editing of one dashboard element: a module/type header, a
 * title box, a remove button, and a panel that hosts a type-specific sub-editor. Setting Element
 * chooses the sub-editor from the DashboardElementEditorAttribute on the element's class, creates
 * it and docks it in the panel. Reading Element takes the element back from that sub-editor and
 * applies the title text. A mouse-down on the control or its type label starts a drag of the
 * control, and the remove button raises CloseClicked.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Quaberia.Dashboards.Core.Attributes;
using Quaberia.Dashboards.Core.Interfaces;
using Quaberia.Dashboards.Core.Objects;
using Quaberia.Dashboards.Core.Properties;

namespace Quaberia.Dashboards.Core.UI
{
    public partial class BaseDashboardElementEditorV2 : UserControl
    {
        /// <summary>
        /// Raised when the remove picture is clicked.
        /// </summary>
        public event EventHandler CloseClicked;

        private BaseDashboardElement _element;

        /// <summary>
        /// The constructor's parameters, handed to each sub-editor this control creates.
        /// </summary>
        private object[] _additionalParameters;

        public BaseDashboardElement Element
        {
            get
            {
                // Reads the element from the first control in the panel, so the setter must have
                // run first; the value returned is the sub-editor's element, with the title taken
                // from the text box.
                _element = ((IDashboardElementEditor)this.subEditorPanel.Controls[0]).Element;
                _element.Title = txtTitle.Text;

                return _element;
            }
            set
            {
                _element = value;
                DashboardElementInfo info = new DashboardElementInfo(_element.GetType());

                lblType.Text = info.ModuleName + " - " + info.TypeName;

                // The default title is "Module Type", for example "Sales Total"; when the module
                // is "Other", only the type name is used.
                if (String.IsNullOrEmpty(_element.Title))
                {
                    if (info.ModuleName != "Other")
                    {
                        _element.Title = info.ModuleName + " " + info.TypeName;
                    }
                    else
                    {
                        _element.Title = info.TypeName;
                    }
                }
    
                txtTitle.Text = _element.Title;

                // Clearing the panel keeps one sub-editor in it, which is the Controls[0] that the
                // getter reads.
                this.subEditorPanel.Controls.Clear();

                UserControl settingsEditor = this.GetEditorForElement(_element);

                settingsEditor.Dock = DockStyle.Fill;

                this.subEditorPanel.Controls.Add(settingsEditor);
            }
        }

        public BaseDashboardElementEditorV2(object[] additionalParameters)
        {
            this.InitializeComponent();

            _additionalParameters = additionalParameters;

            // A separate ToolTip with ShowAlways sets the remove button's text to "Remove
            // Element".
            ToolTip toolTip = new ToolTip
            {
                ShowAlways = true
            };
            toolTip.SetToolTip(this.pbClose, "Remove Element");
        }

        /// <summary>
        /// Uses the first matching attribute, inherited ones included. The editor type must be a
        /// concrete class that is both a UserControl and an IDashboardElementEditor; otherwise an
        /// exception is thrown.
        /// </summary>
        private UserControl GetEditorForElement(BaseDashboardElement element)
        { 
            Type type = element.GetType();

            object[] attributes = type.GetCustomAttributes(typeof(DashboardElementEditorAttribute), true);

            if (attributes.Length > 0)
            {
                Type editorType = ((DashboardElementEditorAttribute)attributes[0]).EditorType;
                if (editorType.IsClass
                    && !editorType.IsAbstract
                    && typeof(UserControl).IsAssignableFrom(editorType)
                    && typeof(IDashboardElementEditor).IsAssignableFrom(editorType))
                {
                    IDashboardElementEditor editor = (IDashboardElementEditor)Activator.CreateInstance(editorType);
                    // The element and the additional parameters are set on the editor before it is
                    // returned for docking.
                    editor.Element = element;

                    editor.AdditionalParameters = _additionalParameters;

                    UserControl editorControl = (UserControl)editor;
                    editorControl.AutoScroll = true;

                    return editorControl;
                }
            }

            throw new Exception($"No editor found for type {type}");
        }

        private void pbClose_Click(object sender, EventArgs e)
        {
            CloseClicked.Invoke(this, e);
        }

        /// <summary>
        /// Wired to this control's own MouseDown, so the sender dragged here is the editor itself.
        /// </summary>
        private void BaseDashboardElementEditor_MouseDown(object sender, MouseEventArgs e)
        {
            ((Control)sender).DoDragDrop(sender, DragDropEffects.All);
        }

        /// <summary>
        /// A press on the type label drags the whole editor, not just the label.
        /// </summary>
        private void lblType_MouseDown(object sender, MouseEventArgs e)
        {
            DoDragDrop(this, DragDropEffects.All);
        }

        private void pbClose_MouseEnter(object sender, EventArgs e)
        {
            // Swaps in the highlighted icon while the pointer is over the remove button; the
            // MouseLeave handler restores the normal one.
            this.pbClose.Image = Resources.close_window_2_highlight;
        }

        private void pbClose_MouseLeave(object sender, EventArgs e)
        {
            this.pbClose.Image = Resources.close_window_2;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // The border is drawn around the client area before base painting.
            ControlPaint.DrawBorder(e.Graphics, this.ClientRectangle, SystemColors.ActiveBorder, ButtonBorderStyle.Solid);
            base.OnPaint(e);
        }
    }
}
