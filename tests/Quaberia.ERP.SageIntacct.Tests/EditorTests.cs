using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Quaberia.ERP.SageIntacct.Model;
using Quaberia.ERP.SageIntacct.Tasks;
using Quaberia.Tests.Shared;
using Xunit;

namespace Quaberia.ERP.SageIntacct.Tests
{
    public class EditorTests
    {
        public EditorTests() => WorkflowHost.InitDatabases();

        [Fact]
        public void TheRelationshipFieldsEditorWithoutAConnectionKeepsTheLookupSettings()
        {
            var settings = new QuaberiaSageIntacctLookupSettings { RelationshipFields = new List<string> { "CUSTOMER.NAME" } };
            var export = new ExportInvoices { LookupSettings = settings };

            var dialogs = GridEditor.Open(export, form => form.DialogResult = DialogResult.OK, "LookupSettings");

            Assert.Equal("MessageBoxForm", dialogs.Single().GetType().Name);
            Assert.Same(settings, export.LookupSettings);
        }
    }
}
