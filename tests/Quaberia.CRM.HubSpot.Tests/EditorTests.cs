using System.Linq;
using System.Windows.Forms;
using Quaberia.CRM.HubSpot.Tasks;
using Quaberia.Tests.Shared;
using Xunit;

namespace Quaberia.CRM.HubSpot.Tests
{
    public class EditorTests
    {
        public EditorTests() => WorkflowHost.InitDatabases();

        [Fact]
        public void AnAssociationAddedInTheAssociationsEditorGetsItsTask()
        {
            var export = new ExportObjects();

            var dialogs = GridEditor.Open(export, form =>
            {
                var buttons = form.Controls.OfType<Button>().ToList();
                buttons.Single(b => b.Text == "Add").PerformClick();
                buttons.Single(b => b.Text == "OK").PerformClick();
            }, "ObjectSettings", "Associations");

            Assert.Equal("Associations", dialogs.Single().Text);
            Assert.Same(export, export.ObjectSettings.Associations.Single().ParentTask);
        }
    }
}
