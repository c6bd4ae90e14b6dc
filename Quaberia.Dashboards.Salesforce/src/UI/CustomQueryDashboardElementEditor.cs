using System.Drawing;
using System.Windows.Forms;
using Quaberia.Core.Forms;
using Quaberia.Dashboards.Core.Interfaces;
using Quaberia.Dashboards.Core.Objects;
using Quaberia.Dashboards.Core.UI;
using Quaberia.Dashboards.Salesforce.DashboardElements;

namespace Quaberia.Dashboards.Salesforce.UI
{
    /// <summary>
    /// Edits the SOQL query of a custom query element in the query editor, and its target.
    /// </summary>
    public class CustomQueryDashboardElementEditor : NumericDashboardElementEditor, IDashboardElementEditor
    {
        private readonly TextBox txtQuery;

        public new BaseDashboardElement Element
        {
            get { return base.Element; }
            set
            {
                base.Element = value;
                txtQuery.Text = ((CustomQueryDashboardElement)value).CustomQuery?.ToString();
            }
        }

        public CustomQueryDashboardElementEditor()
        {
            txtQuery = new TextBox { Location = new Point(48, 34), Width = 150, ReadOnly = true };
            var btnEdit = new Button { Text = "...", Location = new Point(202, 33), Width = 30 };
            btnEdit.Click += (s, e) =>
            {
                var element = (CustomQueryDashboardElement)base.Element;
                using (var form = new QuaberiaObjectForm<QueryEditor>(element.CustomQuery, null, AdditionalParameters))
                {
                    if (form.ShowDialog(this) == DialogResult.OK)
                    {
                        element.CustomQuery = form.QuaberiaObject;
                        txtQuery.Text = element.CustomQuery?.ToString();
                    }
                }
            };
            Controls.Add(new Label { Text = "Query", Location = new Point(4, 37), AutoSize = true });
            Controls.Add(txtQuery);
            Controls.Add(btnEdit);
        }
    }
}
