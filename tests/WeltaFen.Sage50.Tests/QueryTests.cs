using System.IO;
using System.Linq;
using System.Xml.Linq;
using Quaberia.Core.Objects;
using Quaberia.Tests.Shared;
using WeltaFen.Sage50.Objects;
using Xunit;
using static Quaberia.Tests.Shared.TestFiles;
using static WeltaFen.Sage50.Tests.TestCompany;

namespace WeltaFen.Sage50.Tests
{
    /// <summary>The query exports: SQL through the company's ODBC data source, and a data object read field by field.</summary>
    public class QueryTests
    {
        public QueryTests()
        {
            new OrderTests();
        }

        [Fact]
        public void ExportQueryWritesTheRowsOfTheQueryAndFailsOnAnUnknownTable()
        {
            var folder = WorkflowHost.NewFolder("query");
            var query = new ExportQuery { ConnectionPointer = Connection, ExportType = ExportTypeEnum.All, OutputFile = FileValue(Path.Combine(folder, "stock.xml")),
                Select = new QuaberiaObject("STOCK_CODE, SALES_PRICE"), From = new QuaberiaObject("STOCK"), Where = new QuaberiaObject("SALES_PRICE > 2"), OrderBy = new QuaberiaObject("STOCK_CODE") };
            var broken = new ExportQuery { ConnectionPointer = Connection, ExportType = ExportTypeEnum.All, OutputFile = FileValue(Path.Combine(folder, "none.xml")),
                Select = new QuaberiaObject("*"), From = new QuaberiaObject("NO_SUCH_TABLE") };

            var (workflow, log) = WorkflowHost.SaveAndRun("query", null, query, broken);

            Assert.True(workflow.Tasks[0].Success, log.All);
            var rows = XDocument.Load(Path.Combine(folder, "stock.xml")).Root.Elements().ToList();
            Assert.Equal(new[] { "GADGET", "WIDGET" }, rows.Select(r => (string)r.Attribute("STOCK_CODE") ?? (string)r.Element("STOCK_CODE")));
            Assert.False(workflow.Tasks[1].Success);
            Assert.Contains(log.Errors, e => e.Contains("NO_SUCH_TABLE"));
        }

        [Fact]
        public void ExportSdoQueryWritesTheChosenFieldsOfTheMatchingRecords()
        {
            var file = Path.Combine(WorkflowHost.NewFolder("sdo-query"), "products.xml");
            var task = new ExportSdoQuery { ConnectionPointer = Connection, OutputFile = FileValue(file), ExportDataType = SdoExportDataTypeEnum.Product };
            task.ExportSettings.ExportType = ExportTypeEnum.All;
            task.Fields.AddRange(new[] { "STOCK_CODE", "DESCRIPTION", "SALES_PRICE" });
            task.Where.Add(new SdoWhereClause { Field = "ITEM_TYPE", Value = "1" });

            var (workflow, log) = WorkflowHost.SaveAndRun("sdo-query", null, task);

            Assert.True(workflow.Tasks[0].Success, log.All);
            var descriptions = XDocument.Load(file).Descendants("Field").Where(f => (string)f.Attribute("Name") == "DESCRIPTION").Select(f => f.Value).ToList();
            Assert.Contains("Widget", descriptions);
            Assert.Contains("Gadget", descriptions);
            // A price such as 2.5 reads as a date too, but stays a number.
            Assert.Contains("2.5", XDocument.Load(file).Descendants("Field").Where(f => (string)f.Attribute("Name") == "SALES_PRICE").Select(f => f.Value));
        }
    }
}
