using System.IO;
using System.Linq;
using System.Xml.Linq;
using Quaberia.Core.Objects;
using Quaberia.Tests.Shared;
using Xunit;

namespace Quaberia.EPOS.Winparf.Tests
{
    public class ConvertToXmlTests
    {
        [Fact]
        public void ConvertToXmlGroupsSalesLinesUnderTheirHeaderKeepsPaymentsAndStockAndListsLinesItCannotRead()
        {
            WorkflowHost.InitDatabases();
            var folder = WorkflowHost.NewFolder("ConvertToXml");
            var input = Path.Combine(folder, "winparf.txt");
            File.WriteAllLines(input, new[]
            {
                "ARTMAG;1;2;3;S09;1",
                "SH;20240131-S01-0042;20240131;1015;SP7;CUST9;0042;25.50",
                "SA;20240131-S01-0042;x;MUG-1;2;12.00;10.00;V1",
                "SG;20240131-S01-0042;x;GIFT;1;1.50;1.25;V0",
                "SP;20240131-S01-0042;CARD;25.50;EUR;25.50;REF1",
                "SH;20240201-S02-0007;20240201;0930;SP3;;0007;9.99",
                "SA;20240201-S02-0007;x;PEN-2;3;3.33;2.78;V1",
                "SP;20240201-S02-0007;CASH;9.99;EUR;9.99;",
                "SH;2024-02-02-S01-0050;2024-02-02;1000;SP7;CUST9;0050;5.00",
                "SP;20240203;CARD;1.00;EUR;1.00;REF9",
                "AD;20240131;1200;W1;IT5;MUG-1;-1;jdoe;BRK;Breakage",
                "EX;20240131;1300;W1;W2;IT5;MUG-1;4;jdoe",
                "IS;20240131;1400;W2;IT6;PEN-2;10;12;jdoe",
                "ARTICLE;a;b;c;d;e;f;MUG-1",
                "ARTMAG;1;2;3;S01;7",
                "ARTMAG;1;2;3;S02;3"
            });
            var task = new ConvertToXml
            {
                InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, input),
                OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, Path.Combine(folder, "winparf.xml"))
            };

            var run = WorkflowHost.SaveAndRun("winparf-convert-to-xml", null, task);

            var ran = run.Workflow.Tasks[0];
            Assert.Equal(ResultCode.Success, ran.LastResult);
            Assert.Equal((16, 8, 3), (ran.InCount, ran.OutCount, ran.ErrorCount));
            var xml = XElement.Load((string)task.OutputFile.Value);
            var headers = xml.Element("SalesHeaders").Elements("SalesHeader").ToArray();
            Assert.Equal(new[] { "S01", "S02" }, headers.Select(h => (string)h.Element("StoreId")));
            Assert.Equal("2024-01-31T00:00:00", (string)headers[0].Element("TransactionDate"));
            Assert.Equal("25.50", (string)headers[0].Element("OrderTotal"));
            var lines = headers[0].Element("SalesLines").Elements("SalesLine").ToArray();
            Assert.Equal(new[] { "MUG-1", "GIFT" }, lines.Select(l => (string)l.Element("StockCode")));
            Assert.Equal(new[] { "0042", "0042" }, lines.Select(l => (string)l.Element("SequenceNumber")));
            Assert.Equal("PEN-2", (string)headers[1].Element("SalesLines").Element("SalesLine").Element("StockCode"));
            Assert.Equal(new[] { "CARD", "CASH" }, xml.Element("SalesPayments").Elements().Select(p => (string)p.Element("PaymentType")));
            Assert.Equal("Breakage", (string)xml.Element("StockAdjustments").Element("StockAdjustment").Element("AdjustmentReasonName"));
            Assert.Equal("W2", (string)xml.Element("StockTransfers").Element("StockTransfer").Element("WarehouseTo"));
            Assert.Equal("10", (string)xml.Element("StockTakes").Element("StockTake").Element("CountedStock"));
            var article = xml.Element("StockArticles").Element("StockArticle");
            Assert.Equal("MUG-1", (string)article.Element("StockCode"));
            Assert.Equal(new[] { "S01:7", "S02:3" }, article.Element("StockLocations").Elements().Select(l => (string)l.Element("StoreId") + ":" + (string)l.Element("Quantity")));
            var errors = xml.Element("ParseErrors").Elements("ParseError").Select(e => (string)e.Element("Line")).ToArray();
            Assert.Equal(new[] { "ARTMAG;1;2;3;S09;1", "SH;2024-02-02-S01-0050;2024-02-02;1000;SP7;CUST9;0050;5.00", "SP;20240203;CARD;1.00;EUR;1.00;REF9" }, errors);

            // A folder given as the input file fails the task.
            task.InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, folder);
            run = WorkflowHost.SaveAndRun("winparf-convert-to-xml-missing", null, task);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("is a directory"));
        }
    }
}
