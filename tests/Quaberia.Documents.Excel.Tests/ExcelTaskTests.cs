using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using MiniExcelLibs;
using Quaberia.Core.Objects;
using Quaberia.Documents.Excel;
using Quaberia.Tests.Shared;
using static Quaberia.Tests.Shared.TestFiles;
using Xunit;

namespace Quaberia.Documents.Excel.Tests
{
    public class ExcelTaskTests
    {
        /// <summary>Writes a workbook: each sheet is a header row of column names, then rows of values.</summary>
        private static string Workbook(string folder, string name, params (string Sheet, string[] Columns, object[][] Rows)[] sheets)
        {
            var path = Path.Combine(folder, name);
            var book = new Dictionary<string, object>();
            foreach (var sheet in sheets)
            {
                book[sheet.Sheet] = sheet.Rows.Select(r => sheet.Columns.Select((c, i) => (c, i)).ToDictionary(x => x.c, x => r[x.i])).ToList();
            }
            MiniExcel.SaveAs(path, book);
            return path;
        }

        private static string Orders(string dir) => Workbook(dir, "orders.xlsx",
            ("Orders", new[] { "Sku", "Qty" }, new[] { new object[] { "S-1", 2 }, new object[] { "S-2", 5 } }),
            ("Old Orders", new[] { "Sku", "Qty" }, new[] { new object[] { "S-0", 1 } }));

        [Fact]
        public void ExcelToXmlWritesTheWorksheetRowsAndFailsWithoutAWorksheetName()
        {
            var dir = WorkflowHost.NewFolder("excel-xml");
            var input = Orders(dir);
            var output = Path.Combine(dir, "orders.xml");

            var run = WorkflowHost.SaveAndRun("excel-xml", null,
                new ExcelToXmlTask { InputFile = FileValue(input), WorksheetName = "Orders", DataTableName = "Order", OutputFile = FileValue(output) },
                new ExcelToXmlTask { InputFile = FileValue(input), OutputFile = FileValue(Path.Combine(dir, "none.xml")) });

            Assert.True(run.Workflow.Tasks[0].Success);
            Assert.Equal(new[] { "S-1:2", "S-2:5" }, XDocument.Load(output).Root.Elements("Order").Select(o => o.Element("Sku").Value + ":" + o.Element("Qty").Value));
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[1].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("Worksheet Name"));
        }

        [Fact]
        public void ExcelToCsvQuotesEachCellFromTheStartLineOfASpeciallyNamedSheet()
        {
            var dir = WorkflowHost.NewFolder("excel-csv");
            var output = Path.Combine(dir, "old.csv");

            var run = WorkflowHost.SaveAndRun("excel-csv", null,
                new ExcelToCsvTask { InputFile = FileValue(Orders(dir)), WorksheetName = "Old Orders", IncludeHeaders = false, StartLine = 1, OutputFile = FileValue(output) });

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "\"S-0\",\"1\"," }, File.ReadAllLines(output));
            Assert.Contains(run.Log.Warnings, w => w.Contains("Old Orders"));

            // A double quote in a cell is doubled, so the field stays one field.
            var quoted = Workbook(dir, "quoted.xlsx", ("Items", new[] { "Name" }, new[] { new object[] { "Mug 5\" tall" } }));
            run = WorkflowHost.SaveAndRun("excel-csv-quoted", null, new ExcelToCsvTask { InputFile = FileValue(quoted), WorksheetName = "Items", OutputFile = FileValue(output) });
            Assert.Equal(new[] { "\"Mug 5\"\" tall\"," }, File.ReadAllLines(output));
        }

        [Fact]
        public void WorksheetAndRowRepeatersRunTheirTasksPerSheetAndRowWithVariables()
        {
            var dir = WorkflowHost.NewFolder("excel-repeat");
            var data = Orders(dir);
            var jobs = Workbook(dir, "jobs.xlsx",
                ("North", new[] { "Sheet", "Out" }, new[] { new object[] { "Orders", $"{dir}/n1.csv" }, new object[] { "Old Orders", $"{dir}/n2.csv" } }),
                ("South", new[] { "Sheet", "Out" }, new[] { new object[] { "Orders", $"{dir}/s1.csv" } }));
            var rows = new ExcelRepeaterTask { InputFile = FileValue(jobs), WorksheetName = new QuaberiaObject(QuaberiaObjectType.VariableValue, "TableName") };
            rows.Tasks.Add(new ExcelToCsvTask { InputFile = FileValue(data), WorksheetName = new QuaberiaObject(QuaberiaObjectType.VariableValue, "Sheet"), OutputFile = new QuaberiaObject(QuaberiaObjectType.VariableValue, "Out") });
            var sheets = new ExcelWorksheetRepeater { InputFile = FileValue(jobs) };
            sheets.Tasks.Add(rows);

            var run = WorkflowHost.SaveAndRun("excel-repeat", null, sheets);

            Assert.Equal(2, run.Workflow.Tasks[0].OutCount);
            Assert.Equal(2, File.ReadAllLines(Path.Combine(dir, "n1.csv")).Length);
            Assert.Equal(new[] { "\"S-0\",\"1\"," }, File.ReadAllLines(Path.Combine(dir, "n2.csv")));
            Assert.Equal(2, File.ReadAllLines(Path.Combine(dir, "s1.csv")).Length);
        }
    }
}
