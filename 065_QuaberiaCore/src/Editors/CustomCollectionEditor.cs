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
            // The control indexes below assume the standard CollectionForm layout. Each cast is
            // checked, so a different layout silently skips the hooks.
            var layoutPanel = form.Controls[0] as TableLayoutPanel;

            if (layoutPanel != null)
            {
                //"Properties goup" has index 5
                if (layoutPanel.Controls[5] as PropertyGrid != null)
                {
                    (layoutPanel.Controls[5] as PropertyGrid).PropertyValueChanged += new PropertyValueChangedEventHandler(propertyGrid_PropertyValueChanged);
                }

                //"Properties" buttons group has index 1          
                if (layoutPanel.Controls[1] as TableLayoutPanel != null)
                {
                    var buttonsPanel = layoutPanel.Controls[1] as TableLayoutPanel;

                    //Add button has index 0 in buttons panel
                    if (buttonsPanel.Controls[0] as Button != null)
                    {
                        (buttonsPanel.Controls[0] as Button).Click += new EventHandler(Button_Click);
                    }

                    //Remove button has index 1 in buttons panel
                    if (buttonsPanel.Controls[1] as Button != null)
                    {
                        (buttonsPanel.Controls[1] as Button).Click += new EventHandler(Button_Click);
                    }
                }
            }
            
            return form;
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
