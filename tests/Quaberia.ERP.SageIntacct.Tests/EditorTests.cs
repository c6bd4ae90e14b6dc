using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Quaberia.Core.Connections;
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

        [Fact]
        public void TheRelationshipFieldsEditorOfACompanyWithoutRelationshipsKeepsTheFieldsAfterItsRefresh()
        {
            IntacctCompany.Start();
            var settings = new QuaberiaSageIntacctLookupSettings { RelationshipFields = new List<string> { "CUSTOMER.NAME" } };
            var export = new ExportInvoices { ConnectionPointer = new ConnectionPointer<SageIntacctConnection>(IntacctCompany.SignedIn), LookupSettings = settings };

            var dialogs = GridEditor.Open(export, form =>
            {
                if (form.GetType().Name == "MessageBoxForm")
                {
                    form.DialogResult = DialogResult.OK;
                    return;
                }
                var refresh = form.Controls.Find("btnRefresh", true).Single();
                var timer = new Timer { Interval = 200 };
                timer.Tick += (s, e) =>
                {
                    if (refresh.Enabled && !Application.OpenForms.Cast<Form>().Any(f => f.Owner == form || f.GetType().Name == "MessageBoxForm"))
                    {
                        timer.Dispose();
                        form.DialogResult = DialogResult.OK;
                    }
                };
                timer.Start();
            }, "LookupSettings");

            Assert.Equal(new[] { "QuaberiaSageIntacctRelationshipFieldsEditorForm", "MessageBoxForm" }, dialogs.Select(d => d.GetType().Name));
            Assert.Equal(new[] { "CUSTOMER.NAME" }, export.LookupSettings.RelationshipFields);
        }
    }
}
