using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Linq;
using System.Reflection;
using System;

using Quaberia.CRM.HubSpot.Objects;
using Quaberia.CRM.HubSpot.Tasks;

namespace Quaberia.CRM.HubSpot.UI
{
    public class ObjectExportSettingsCollectionEditor : CollectionEditor
    {
        public ObjectExportSettingsCollectionEditor(Type type) : base(type)
        {

        }

        protected override object CreateInstance(Type itemType)
        {
            var o = base.CreateInstance(itemType);
            o?.GetType().GetProperty("ParentTask")?.SetValue(o, ((ObjectExportSettings)Context.Instance).ParentTask);
            return o;
        }

        protected override CollectionForm CreateCollectionForm()
        {
            var f = base.CreateCollectionForm();
            f.Text = "Associations";

            // Assumes the edited instance is always ObjectExportSettings; another type throws
            // here.
            var v = (ObjectExportSettings)Context.Instance;

            // The context type exposes its owning PropertyGrid only through a
            // non-public-by-contract "OwnerGrid" property, so it is read by reflection; when
            // absent, ParentTask keeps its prior value.
            var pg = (System.Windows.Forms.PropertyGrid)(Context?.GetType().GetProperties().FirstOrDefault(p => p.Name == "OwnerGrid")?.GetValue(Context));
            if (pg != null)
            {
                if (pg.SelectedObject is ExportObjects et)
                {
                    v.ParentTask = et;
                }
            }            
            // Associations are re-parented on every Add click; newly added items receive the task
            // when created, and existing items are simply reassigned. Mono's collection form names no
            // control "addButton"; its Add button is the field doAdd.
            var addButton = f.Controls.Find("addButton", true).FirstOrDefault() ?? (System.Windows.Forms.Control)f.GetType().GetField("doAdd", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
            addButton.Click += (sender, e) =>
            {
                foreach(var a in v.Associations)
                {
                    a.ParentTask = v.ParentTask;
                }
                // Mono's form keeps an added item in its own list until OK: the item its grid shows.
                if (f.Controls.OfType<System.Windows.Forms.PropertyGrid>().FirstOrDefault()?.SelectedObject is ObjectExportSettings added)
                {
                    added.ParentTask = v.ParentTask;
                }
            };
            return f;
        }
    }
}
