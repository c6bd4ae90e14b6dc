using System.IO;
using System.Linq;
using System.Xml.Linq;
using Quaberia.Core.Objects;
using Quaberia.Documents.Csv;
using Quaberia.Documents.CSV;
using Quaberia.Tests.Shared;
using static Quaberia.Tests.Shared.TestFiles;
using Xunit;

namespace Quaberia.Documents.CSV.Tests
{
    public class CsvTaskTests
    {
        [Fact]
        public void CsvToXmlWritesARowPerRecordWithQuotedAndMultilineFields()
        {
            var dir = WorkflowHost.NewFolder("csv2xml");
            var input = Write(dir, "orders.csv", "Sku,Unit Price,,Note\nS-1,10.50,x,\"big, \"\"red\"\"\"\n\nS-2,4,y,\"two\nlines\"\nS-3,1,z,\nS-4,2,\"w\",\n");
            var output = Path.Combine(dir, "orders.xml");

            var run = WorkflowHost.SaveAndRun("csv2xml", null, new CsvToXml { InputFile = FileValue(input), OutputFile = FileValue(output), Root = "Orders", Row = "Order" });

            var task = run.Workflow.Tasks[0];
            Assert.Equal(ResultCode.Success, task.LastResult);
            Assert.Equal(4, task.OutCount);
            var rows = XDocument.Load(output).Root.Elements("Order").ToList();
            Assert.Equal(new[] { "Sku", "Unit_x0020_Price", "F3", "Note" }, rows[0].Elements().Select(e => e.Name.LocalName));
            Assert.Equal(new[] { "S-1", "10.50", "x", "big, \"red\"" }, rows[0].Elements().Select(e => e.Value));
            Assert.Equal(new[] { "S-2", "4", "y", "two\nlines" }, rows[1].Elements().Select(e => e.Value));
            Assert.Equal(new[] { "S-3", "1", "z", "" }, rows[2].Elements().Select(e => e.Value));
            Assert.Equal(new[] { "S-4", "2", "w", "" }, rows[3].Elements().Select(e => e.Value));
        }

        [Fact]
        public void CsvToXmlKeepsCharactersBeyondTheBasicPlane()
        {
            var dir = WorkflowHost.NewFolder("csv2xml-emoji");
            var input = Write(dir, "notes.csv", "Sku,Note\nS-1,Red \U0001F600 hat\n");
            var output = Path.Combine(dir, "notes.xml");

            var run = WorkflowHost.SaveAndRun("csv2xml-emoji", null, new CsvToXml { InputFile = FileValue(input), OutputFile = FileValue(output) });

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal("Red \U0001F600 hat", XDocument.Load(output).Root.Elements().Single().Element("Note").Value);
        }

        [Fact]
        public void CsvToXmlStopsWhenTwoColumnsWouldBeTheSameAttribute()
        {
            var dir = WorkflowHost.NewFolder("csv2xml-attr");
            var input = Write(dir, "orders.csv", "Sku;Sku\nS-1;A\nS-2;B\n");

            var run = WorkflowHost.SaveAndRun("csv2xml-attr", null, new CsvToXml { InputFile = FileValue(input), OutputFile = FileValue(Path.Combine(dir, "orders.xml")), QuaberiaSeparator = ";", ExportAsElements = false });

            var task = run.Workflow.Tasks[0];
            Assert.False(task.Success);
            Assert.Equal(1, task.ErrorCount);
        }

        [Fact]
        public void CsvRepeaterRunsItsTasksPerRowWithTheColumnsAsVariablesAndFailsWithoutRows()
        {
            var dir = WorkflowHost.NewFolder("repeat");
            var input = Write(dir, "jobs.tsv", $"Data\tOut\nalpha\t{dir}/alpha.xml\nbeta\t{dir}/beta.xml\n");
            var repeater = new CsvRepeaterTask { InputFile = FileValue(input), QuaberiaSeparator = "\\t" };
            repeater.Tasks.Add(new CsvToXml { InputFile = new QuaberiaObject(QuaberiaObjectType.VariableValue, "Data"), Headers = false, OutputFile = new QuaberiaObject(QuaberiaObjectType.VariableValue, "Out") });

            var stopped = new CsvRepeaterTask { InputFile = FileValue(Write(dir, "three.csv", "N\n1\n2\n3\n")) };
            stopped.Tasks.Add(new Tasks.StopRepeaterTask { StopAfter = 2 });

            var run = WorkflowHost.SaveAndRun("repeat", null, stopped, repeater, new CsvRepeaterTask { InputFile = FileValue(Write(dir, "header.csv", "Data,Out\n")) });

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(2, run.Workflow.Tasks[0].OutCount);
            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[1].LastResult);
            Assert.Equal(2, run.Workflow.Tasks[1].OutCount);
            Assert.Equal("alpha", XDocument.Load(Path.Combine(dir, "alpha.xml")).Root.Element("Row").Element("F1").Value);
            Assert.Equal("beta", XDocument.Load(Path.Combine(dir, "beta.xml")).Root.Element("Row").Element("F1").Value);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[2].LastResult);
        }
    }
}
