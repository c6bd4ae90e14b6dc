using System.Linq;
using System.Windows.Forms;
using Quaberia.Tests.Shared;
using Xunit;
using static WeltaFen.Sage50.Tests.TestCompany;

namespace WeltaFen.Sage50.Tests
{
    /// <summary>The tasks' own property editors, opened as the designer's property grid opens them.</summary>
    public class PropertyEditorTests
    {
        public PropertyEditorTests()
        {
            Connection.ToString();
        }

        [Fact]
        public void DefaultAccountReferenceDropDownListsTheCompanysCustomers()
        {
            var task = new ImportInvoices { ConnectionPointer = Connection };
            var workspace = Open();
            foreach (var customer in new[] { ("LIST01", "Alder Ltd"), ("LIST02", "Birch plc"), ("LIST03", "Cedar & Co") })
            {
                Add(workspace, "SalesRecord", ("ACCOUNT_REF", customer.Item1), ("NAME", customer.Item2), ("CURRENCY", 1));
            }
            workspace.Disconnect();
            string[] listed = null;

            bool opened = GridEditor.Open(task, window =>
            {
                var grid = Grids(window).Single();
                listed = grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value.ToString().Trim()).ToArray();
                window.Hide();
            }, "DefaultAccountReference").Any();

            Assert.True(opened);
            Assert.Equal(Records("SalesRecord").Select(r => r.Text("ACCOUNT_REF")).OrderBy(r => r), listed.OrderBy(r => r));
        }

        [Fact]
        public void MaskEditorOpensOnANewTaskAndKeepsTheMaskTyped()
        {
            var task = new ImportCustomers();
            bool opened = GridEditor.WithUsers(() => GridEditor.Open(task, window =>
            {
                window.Controls.Find("txtValue", true).Cast<TextBox>().Single().Text = "W?????";
                window.Controls.Find("btnOk", true).Cast<Button>().Single().PerformClick();
            }, "AutoGenerateAccountReferences", "QuaberiaObjectMask").Any());

            Assert.True(opened);
            Assert.Equal("W?????", task.AutoGenerateAccountReferences.QuaberiaObjectMask.Value);
        }

        static System.Collections.Generic.IEnumerable<DataGridView> Grids(Control root)
        {
            foreach (Control child in root.Controls)
            {
                if (child is DataGridView grid) yield return grid;
                foreach (var inner in Grids(child)) yield return inner;
            }
        }
    }
}
