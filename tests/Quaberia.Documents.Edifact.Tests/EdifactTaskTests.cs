using System.IO;
using System.Linq;
using System.Xml.Linq;
using Quaberia.Core;
using Quaberia.Core.Objects;
using Quaberia.Documents.Edifact.Tasks;
using Quaberia.Tests.Shared;
using static Quaberia.Tests.Shared.TestFiles;
using Xunit;

namespace Quaberia.Documents.Edifact.Tests
{
    public class EdifactTaskTests
    {
        private static readonly string[] Orders =
        {
            "UNA:+.? '",
            "UNB+UNOA:2+5000000000001:14+5000000000002:14+240131:1200+REF42'",
            "UNH+1+ORDERS:D:96A:UN'", "BGM+220+PO1001+9'", "NAD+BY+5000000000001::9++ACME?+SONS'", "LIN+1++ITEM-A:IN'", "QTY+21:12'", "UNT+6+1'",
            "UNH+2+ORDERS:D:96A:UN'", "BGM+220+PO1002+9'", "LIN+1++ITEM-B:IN'", "QTY+21:3'", "UNT+5+2'",
            "UNZ+2+REF42'"
        };

        [Fact]
        public void AnInterchangeIsReadAsXmlAndWrittenBackAsEdifact()
        {
            var folder = WorkflowHost.NewFolder("edifact");
            File.WriteAllText(Path.Combine(folder, "orders.edi"), string.Concat(Orders));

            var run = WorkflowHost.SaveAndRun("edifact", null,
                new EdifactToXml { InputFile = FileValue(Path.Combine(folder, "orders.edi")), OutputFile = FileValue(Path.Combine(folder, "orders.xml")) },
                new XmlToEdifact { InputFile = FileValue(Path.Combine(folder, "orders.xml")), OutputFile = FileValue(Path.Combine(folder, "orders-out.edi")) });

            Assert.True(run.Log.Errors.Count == 0, run.Log.All);
            Assert.All(run.Workflow.Tasks, t => Assert.Equal(ResultCode.Success, t.LastResult));
            XNamespace ns = "www.edifabric.com/edifact";
            var messages = XDocument.Load(Path.Combine(folder, "orders.xml")).Root.Descendants(ns + "M_ORDERS").ToList();
            Assert.Equal(new[] { "PO1001", "PO1002" }, messages.Select(m => m.Elements(ns + "S").First(s => (string)s.Attribute("Tag") == "BGM").Elements(ns + "E").ElementAt(1).Value));
            Assert.Contains(messages[0].Descendants(ns + "C"), c => c.Value == "ACME+SONS");
            Assert.Equal(Orders, File.ReadAllLines(Path.Combine(folder, "orders-out.edi")));
        }

        [Fact]
        public void BrokenEnvelopesAreRejectedAndWrittenOnlyWithoutValidation()
        {
            var folder = WorkflowHost.NewFolder("edifact-bad");
            File.WriteAllText(Path.Combine(folder, "cut.edi"), string.Concat(Orders.Take(8)));
            File.WriteAllText(Path.Combine(folder, "orders.edi"), string.Concat(Orders).Replace("UNT+5+2'", "UNT+4+3'"));

            var run = WorkflowHost.SaveAndRun("edifact-bad", null,
                new EdifactToXml { InputFile = FileValue(Path.Combine(folder, "cut.edi")), OutputFile = FileValue(Path.Combine(folder, "cut.xml")) },
                new EdifactToXml { InputFile = FileValue(Path.Combine(folder, "orders.edi")), OutputFile = FileValue(Path.Combine(folder, "orders.xml")) },
                new XmlToEdifact { InputFile = FileValue(Path.Combine(folder, "orders.xml")), OutputFile = FileValue(Path.Combine(folder, "checked.edi")) },
                new XmlToEdifact { InputFile = FileValue(Path.Combine(folder, "orders.xml")), OutputFile = FileValue(Path.Combine(folder, "unchecked.edi")), ValidateInput = false });

            Assert.Equal(new[] { ResultCode.Fail, ResultCode.Success, ResultCode.Fail, ResultCode.Success }, run.Workflow.Tasks.Select(t => t.LastResult).ToArray());
            Assert.Contains(run.Log.Errors, e => e.StartsWith("Validation error at position 2: UNT gives 4 segments but the message has 5."));
            Assert.Contains(run.Log.Errors, e => e.StartsWith("Validation error at position 2: UNT reference '3' differs from UNH's '2'."));
            Assert.Equal("", File.ReadAllText(Path.Combine(folder, "checked.edi")));
            Assert.Contains("UNT+4+3'", File.ReadAllLines(Path.Combine(folder, "unchecked.edi")));
        }
    }
}
