using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using Quaberia.Core;
using Quaberia.Core.Helpers;
using Quaberia.Core.Objects;
using Quaberia.Documents.XML;
using Quaberia.Tests.Shared;
using Xunit;

namespace Quaberia.XsltFunctions.Tests
{
    public class MappingFunctionsTests
    {
        [Fact]
        public void XsltTransformLooksCarriersUpInTheNamedMapping()
        {
            WorkflowHost.Init();
            SerializeHelper.Serialize(Path.Combine(RunTime.DataDirectory, Quaberia.Core.Consts.Filename.DataMappings), new List<DataMapping>
            {
                new DataMapping { Name = "Carriers", Mappings = { new Mapping("DHL Express", "DHL"), new Mapping("Royal Mail Tracked 48", "RM48") } },
                new DataMapping { Name = "Warehouses", Mappings = { new Mapping("Leeds", "DHL") } }
            }, true);

            var folder = WorkflowHost.NewFolder("xslt");
            File.WriteAllText(Path.Combine(folder, "orders.xml"),
                "<Orders><Order carrier='DHL Express'/><Order carrier='DHL'/><Order carrier='Royal Mail'/><Order carrier='UPS'/></Orders>");
            File.WriteAllText(Path.Combine(folder, "map.xslt"), @"<xsl:stylesheet version='1.0' xmlns:xsl='http://www.w3.org/1999/XSL/Transform' xmlns:map='urn:MappingFunctions'>
  <xsl:template match='/Orders'>
    <Orders>
      <xsl:for-each select='Order'>
        <Order carrier='{@carrier}' from='{map:MapFromExists(""Carriers"", @carrier, true(), true())}' to='{map:MapToExists(""Carriers"", @carrier, true(), true())}'
               contained='{map:MapFromExists(""Carriers"", @carrier, false(), true())}' other='{map:MapToExists(""Warehouses"", @carrier, true(), true())}'/>
      </xsl:for-each>
    </Orders>
  </xsl:template>
</xsl:stylesheet>");

            var (workflow, log) = WorkflowHost.SaveAndRun("map-carriers", null, new XsltTransform
            {
                InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, Path.Combine(folder, "orders.xml")),
                XsltFile = new QuaberiaObject(QuaberiaObjectType.FileValue, Path.Combine(folder, "map.xslt")),
                OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, Path.Combine(folder, "mapped.xml"))
            });

            Assert.True(workflow.Tasks[0].LastResult == ResultCode.Success, log.All);
            var orders = XDocument.Load(Path.Combine(folder, "mapped.xml")).Root.Elements("Order");
            Assert.Equal(new[]
            {
                "DHL Express true false true false",
                "DHL false true true true",
                "Royal Mail false false true false",
                "UPS false false false false"
            }, System.Linq.Enumerable.Select(orders, o => string.Join(" ", (string)o.Attribute("carrier"), (string)o.Attribute("from"), (string)o.Attribute("to"), (string)o.Attribute("contained"), (string)o.Attribute("other"))));
        }
    }
}
