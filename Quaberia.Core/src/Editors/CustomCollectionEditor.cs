using System;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Quaberia.Core.Editors
{
    /// <summary>
    /// http://www.codeproject.com/Articles/10740/Editing-collections-in-PropertyGrids-using-UITypeE
    /// 
    /// Seems to be the only real workaround for the .NET Framework.
    /// </summary>
    public class CustomCollectionEditor : CollectionEditor
    {
        /// <summary>
        /// Static, so every editor instance raises the same event. Handlers stay subscribed until
        /// they are removed.
        /// </summary>
        public static event EventHandler CollectionModified;

        public CustomCollectionEditor(Type type) : base(type)
        {
        }

        protected override CollectionForm CreateCollectionForm()
        {
            var form = base.CreateCollectionForm();
            // The Properties grid and the Add and Remove buttons are found by type and text anywhere in
            // the form: .NET's CollectionForm and Mono's lay them out differently.
            HookControls(form);
            
            return form;
        }

        private void HookControls(Control parent)
        {
            foreach (Control control in parent.Controls)
            {
                if (control is PropertyGrid)
                {
                    (control as PropertyGrid).PropertyValueChanged += new PropertyValueChangedEventHandler(propertyGrid_PropertyValueChanged);
                }
                else if (control is Button && (control.Text.Replace("&", "") == "Add" || control.Text.Replace("&", "") == "Remove"))
                {
                    control.Click += new EventHandler(Button_Click);
                }
                HookControls(control);
            }
        }
        
        /// <summary>
        /// Raised with null args for add and remove, and with the grid's args for property edits.
        /// </summary>
        private void Button_Click(object sender, EventArgs e)
        {
            if (CollectionModified != null)
            {
                CollectionModified(this, null);
            }
        }

        private void propertyGrid_PropertyValueChanged(object sender, PropertyValueChangedEventArgs e)
        {
            if (CollectionModified != null)
            {
                CollectionModified(this, e);
            }
        }
    }
}
