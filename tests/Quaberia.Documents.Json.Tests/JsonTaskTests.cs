using System.IO;
using System.Linq;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;
using Quaberia.Core.Objects;
using Quaberia.Documents.Json;
using Quaberia.Tests.Shared;
using static Quaberia.Tests.Shared.TestFiles;
using Xunit;

namespace Quaberia.Documents.Json.Tests
{
    public class JsonTaskTests
    {
        [Fact]
        public void JsonToXmlWrapsATopLevelArrayAndXmlToJsonTurnsItBack()
        {
            var dir = WorkflowHost.NewFolder("json");
            var input = Write(dir, "orders.json", "[{\"Sku\":\"S-1\",\"Qty\":\"2\"},{\"Sku\":\"S-2\",\"Qty\":\"5\"}]");
            var xml = Path.Combine(dir, "orders.xml");
            var json = Path.Combine(dir, "orders.out.json");

            var run = WorkflowHost.SaveAndRun("json", null,
                new JsonToXml { InputFile = FileValue(input), OutputFile = FileValue(xml), RootElementName = "Orders" },
                new XmlToJson { InputFile = new QuaberiaObject(QuaberiaObjectType.PreviousValue), OutputFile = FileValue(json), OmitRootObject = true });

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "S-1:2", "S-2:5" }, XDocument.Load(xml).Root.Elements("Orders").Select(o => o.Element("Sku").Value + ":" + o.Element("Qty").Value));
            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[1].LastResult);
            Assert.True(JToken.DeepEquals(JToken.Parse(File.ReadAllText(input)), JObject.Parse(File.ReadAllText(json))["Orders"]));
        }

        [Fact]
        public void CsvToXmlConvertsJsonUnderTheRootNameAndFailsOnInvalidJson()
        {
            var dir = WorkflowHost.NewFolder("json-root");
            var output = Path.Combine(dir, "order.xml");

            var run = WorkflowHost.SaveAndRun("json-root", null,
                new CsvToXml { InputFile = FileValue(Write(dir, "order.json", "{\"Id\":\"A1\",\"Lines\":[{\"Sku\":\"S-1\"},{\"Sku\":\"S-2\"}]}")), OutputFile = FileValue(output), RootElementName = "Order" },
                new JsonToXml { InputFile = FileValue(Write(dir, "bad.json", "{\"Id\":")), OutputFile = FileValue(Path.Combine(dir, "bad.xml")) });

            var root = XDocument.Load(output).Root;
            Assert.Equal("Order", root.Name.LocalName);
            Assert.Equal(new[] { "S-1", "S-2" }, root.Elements("Lines").Select(l => l.Element("Sku").Value));
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[1].LastResult);
        }
    }
}
