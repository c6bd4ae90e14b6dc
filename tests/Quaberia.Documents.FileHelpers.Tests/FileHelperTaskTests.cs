using System.IO;
using System.Linq;
using System.Xml.Linq;
using Quaberia.Core.Objects;
using Quaberia.Documents.FileHelpers;
using Quaberia.Tests.Shared;
using static Quaberia.Tests.Shared.TestFiles;
using Xunit;

namespace Quaberia.Documents.FileHelpers.Tests
{
    public class FileHelperTaskTests
    {
        private const string OrderClass = "[DelimitedRecord(\",\")] public class Order { public string Sku; public int Qty; }";

        [Fact]
        public void BasicConverterWritesTheGoodRecordsAsXmlAndTheBadOnesToTheErrorFile()
        {
            var dir = WorkflowHost.NewFolder("basic");
            var input = Write(dir, "orders.csv", "Sku,Qty\nS-1,2\nS-2,two\nS-3,5\n");
            var output = Path.Combine(dir, "orders.xml");
            var errors = Path.Combine(dir, "errors.xml");

            var run = WorkflowHost.SaveAndRun("basic", null,
                new BasicConverter { InputFile = FileValue(input), OutputFile = FileValue(output), ErrorFile = FileValue(errors), ConvertClass = OrderClass, SkipLines = 1 },
                new BasicConverter { InputFile = FileValue(input), OutputFile = FileValue(Path.Combine(dir, "none.xml")), ConvertClass = "public class Order {" });

            var task = run.Workflow.Tasks[0];
            Assert.Equal(ResultCode.Success, task.LastResult);
            Assert.Equal((3, 2, 1), (task.InCount, task.OutCount, task.ErrorCount));
            Assert.Equal(new[] { "S-1:2", "S-3:5" }, XDocument.Load(output).Root.Elements().Select(e => e.Elements().First().Value + ":" + e.Elements().Last().Value));
            Assert.Contains("S-2,two", File.ReadAllText(errors));
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[1].LastResult);
        }

        [Fact]
        public void MasterDetailConverterGroupsTheDetailLinesUnderTheirMaster()
        {
            var dir = WorkflowHost.NewFolder("master");
            var input = Write(dir, "customers.csv", "C,C1,Ann\nS-1,2\nS-2,3\nC,C2,Bob\nS-3,1\n");
            var output = Path.Combine(dir, "customers.xml");
            var master = "using FileHelpers.MasterDetail; [DelimitedRecord(\",\")] public class Customer { public string Kind; public string Id; public string Name;"
                + " public static RecordAction Select(string line) { return line.StartsWith(\"C,\") ? RecordAction.Master : RecordAction.Detail; } }";

            var run = WorkflowHost.SaveAndRun("master", null,
                new MasterDetailConverter { InputFile = FileValue(input), OutputFile = FileValue(output), ErrorFile = FileValue(Path.Combine(dir, "errors.xml")), MasterConvertClass = master, DetailConvertClass = OrderClass });

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var customers = XDocument.Load(output).Root.Elements().ToList();
            Assert.Equal(2, customers.Count);
            Assert.Equal(new[] { "S-1", "S-2" }, customers[0].Descendants("Sku").Select(s => s.Value));
            Assert.Equal(new[] { "S-3" }, customers[1].Descendants("Sku").Select(s => s.Value));
        }
    }
}
