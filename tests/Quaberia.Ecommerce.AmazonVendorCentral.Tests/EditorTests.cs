using System.Linq;
using System.Windows.Forms;
using Quaberia.Tasks.UI;
using Quaberia.Tests.Shared;
using Xunit;

namespace Quaberia.Ecommerce.AmazonVendorCentral.Tests
{
    public class EditorTests
    {
        public EditorTests() => WorkflowHost.InitDatabases();

        [Fact]
        public void TheAutoMappingEditorOpensOnTheTasksMapping()
        {
            var export = new ExportPurchaseOrders();
            var mapping = export.AutoMapping;

            var dialogs = GridEditor.Open(export, form => form.DialogResult = DialogResult.Cancel, "AutoMapping");

            // The form says first that the Auto Mapper's library of XSLTs is not installed.
            Assert.IsType<AutoMapperConfigForm>(dialogs.Last());
            Assert.Same(mapping, export.AutoMapping);
        }
    }
}
