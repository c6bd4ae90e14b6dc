using System.Linq;
using System.Windows.Forms;
using Quaberia.Core.Forms;
using Quaberia.Tests.Shared;
using Xunit;

namespace Quaberia.Documents.XML.Tests
{
    public class MappingEditorTests
    {
        [Fact]
        public void MappingsTypedIntoTheNewRowsOfTheMappingEditorAreKept()
        {
            var task = new XmlToCsv();

            bool opened = GridEditor.Open(task, window =>
            {
                var grid = window.Controls.OfType<DataGridView>().Single();
                var cell = grid.GetCellDisplayRectangle(0, grid.NewRowIndex, true);
                GridEditor.Use(grid, cell.Location + new System.Drawing.Size(5, 5), () => grid.Rows.Count == 4,
                    () => window.Controls.OfType<FlowLayoutPanel>().Single().Controls.OfType<Button>().Single(b => b.Text == "&OK").PerformClick(),
                    "sku", "{Tab}", "code", "{Tab}", "{Tab}", "{Tab}", "total", "{Tab}", "{Tab}", "{Tab}", "{Tab}", "id", "{Tab}");
            }, "Mappings").Any();

            Assert.True(opened);
            Assert.Equal(new[] { "sku:code", "total:total", "id:id" }, task.Mappings.Select(m => m.From + ":" + m.To));
        }
    }
}
