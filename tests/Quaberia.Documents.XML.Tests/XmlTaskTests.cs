using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Quaberia.Core.Extensions;
using Quaberia.Core.Objects;
using Quaberia.Documents.XML;
using Quaberia.Tests.Shared;
using static Quaberia.Tests.Shared.TestFiles;
using Xunit;

namespace Quaberia.Documents.XML.Tests
{
    public class XmlTaskTests
    {
        private const string Orders = "<Root version=\"2\"><Orders><Order id=\"A1\"><Sku>S-1</Sku><Total>10.50</Total></Order><Order id=\"A2\"><Sku>S-\"2\"</Sku><Total>4</Total></Order><Order id=\"A3\"><Sku>S-3</Sku><Total>1.5</Total></Order></Orders></Root>";

        [Fact]
        public void XsltTransformAppliesTheStylesheetWithItsParametersAndFailsOnAnEmptyInput()
        {
            var dir = WorkflowHost.NewFolder("xslt");
            var input = Write(dir, "orders.xml", Orders);
            var xslt = Write(dir, "lines.xslt", "<xsl:stylesheet version=\"1.0\" xmlns:xsl=\"http://www.w3.org/1999/XSL/Transform\"><xsl:param name=\"currency\"/><xsl:param name=\"channel\"/>"
                + "<xsl:template match=\"/\"><Lines><xsl:for-each select=\"//Order\"><Line ref=\"{@id}\" amount=\"{Total} {$currency}\"/></xsl:for-each></Lines></xsl:template></xsl:stylesheet>");
            var output = Path.Combine(dir, "lines.xml");
            var task = new XsltTransform { InputFile = FileValue(input), XsltFile = FileValue(xslt), OutputFile = FileValue(output) };
            task.Parameters.Add(new Variable("currency", "GBP"));

            var run = WorkflowHost.SaveAndRun("xslt", null, task,
                new XsltTransform { InputFile = FileValue(Write(dir, "empty.xml", "")), XsltFile = FileValue(xslt), OutputFile = FileValue(Path.Combine(dir, "none.xml")) });

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "A1:10.50 GBP", "A2:4 GBP", "A3:1.5 GBP" }, XDocument.Load(output).Root.Elements("Line").Select(l => l.Attribute("ref").Value + ":" + l.Attribute("amount").Value));
            // A parameter the stylesheet declares without a value is warned of unless it is given; the second task gives none.
            Assert.Equal(2, run.Log.Warnings.Count(w => w.Contains("'channel'")));
            Assert.Single(run.Log.Warnings, w => w.Contains("'currency'"));
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[1].LastResult);
        }

        [Fact]
        public void XmlSplitWritesRecordLimitRecordsPerFileInsideTheSourceAncestors()
        {
            var dir = WorkflowHost.NewFolder("split");
            var input = Write(dir, "orders.xml", Orders);
            var folder = Directory.CreateDirectory(Path.Combine(dir, "splits")).FullName;

            var run = WorkflowHost.SaveAndRun("split", null,
                new XMLSplitTask { InputFile = FileValue(input), XPathQuery = "/Root/Orders/Order", RecordLimit = 2, OutputFolder = new QuaberiaObject(QuaberiaObjectType.UriValue, folder) },
                new XMLSplitTask { InputFile = FileValue(input), XPathQuery = "/Root/", OutputFolder = new QuaberiaObject(QuaberiaObjectType.UriValue, folder) });

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(2, run.Workflow.Tasks[0].OutCount);
            var first = XDocument.Load(Path.Combine(folder, "orders_1.xml")).Root;
            Assert.Equal("2", first.Attribute("version").Value);
            Assert.Equal(new[] { "A1", "A2" }, first.Element("Orders").Elements("Order").Select(o => (string)o.Attribute("id")));
            Assert.Equal(new[] { "A3" }, XDocument.Load(Path.Combine(folder, "orders_2.xml")).Root.Element("Orders").Elements("Order").Select(o => (string)o.Attribute("id")));
            Assert.Equal(2, Directory.GetFiles(folder).Length);
            // A query of one level would split out the whole document again.
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[1].LastResult);
        }

        [Fact]
        public void PrefixedDocumentsAreSplitPastManyOtherNodesMergedAndConvertedWithoutMappings()
        {
            var dir = WorkflowHost.NewFolder("prefixed");
            var input = Write(dir, "orders.xml", "<o:Root xmlns:o=\"urn:orders\"><o:Orders>" + string.Concat(Enumerable.Repeat("<o:Note/>", 200000))
                + "<o:Order id=\"A1\"><o:Sku>S-1</o:Sku></o:Order><o:Order id=\"A2\"><o:Sku>S-2</o:Sku></o:Order></o:Orders></o:Root>");
            var folder = Directory.CreateDirectory(Path.Combine(dir, "splits")).FullName;
            var merged = Path.Combine(dir, "merged.xml");
            var csv = Path.Combine(dir, "orders.csv");
            var toCsv = new XmlToCsv { InputFile = FileValue(Write(dir, "one.xml", "<o:Orders xmlns:o=\"urn:orders\"><o:Order id=\"A1\"><o:Sku>S-1</o:Sku></o:Order></o:Orders>")), OutputFile = FileValue(csv), XPath = "/o:Orders/o:Order" };
            toCsv.Namespaces.Add(new Variable("o", "urn:orders"));

            var run = WorkflowHost.SaveAndRun("prefixed", null,
                new XMLSplitTask { InputFile = FileValue(input), XPathQuery = "/o:Root/o:Orders/o:Order", RecordLimit = 1, OutputFolder = new QuaberiaObject(QuaberiaObjectType.UriValue, folder) },
                new XmlMergeTask { InputFiles = new QuaberiaObject(QuaberiaObjectType.ListValue, new List<string> { Path.Combine(folder, "orders_1.xml"), Path.Combine(folder, "orders_2.xml") }), OutputFile = FileValue(merged) },
                toCsv);

            Assert.Empty(run.Log.Errors);
            XNamespace o = "urn:orders";
            Assert.Equal("S-2", XDocument.Load(Path.Combine(folder, "orders_2.xml")).Root.Element(o + "Orders").Element(o + "Order").Element(o + "Sku").Value);
            Assert.Equal(new[] { "A1", "A2" }, XDocument.Load(merged).Root.Descendants(o + "Order").Select(e => (string)e.Attribute("id")));
            Assert.Equal(new[] { "o:Sku,id", "\"S-1\",\"A1\"" }, File.ReadAllLines(csv));
        }

        [Fact]
        public void XmlSelectTotalsTheInvariantNumbersOfTheXmlUnderACommaDecimalCulture()
        {
            var dir = WorkflowHost.NewFolder("total");
            var culture = System.Globalization.CultureInfo.CurrentCulture;
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                var run = WorkflowHost.SaveAndRun("total", null, new XmlSelectTask { XmlInput = FileValue(Write(dir, "orders.xml", Orders)), XPath = "//Total", XPathSearchType = XPathSearchTypeEnum.Sum, VariableName = "total" });

                Assert.Equal("16,00", run.Workflow.Variables.Search("total"));
            }
            finally
            {
                System.Globalization.CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void XmlMergeJoinsTheChildrenOfEachFileUnderTheFirstRootSkippingMissingFiles()
        {
            var dir = WorkflowHost.NewFolder("merge");
            var files = new List<string> { Write(dir, "a.xml", "<Orders source=\"a\"><Order>1</Order><Order>2</Order></Orders>"), Path.Combine(dir, "gone.xml"), Write(dir, "b.xml", "<Orders source=\"b\"><Order>3</Order></Orders>") };
            var output = Path.Combine(dir, "merged.xml");

            var run = WorkflowHost.SaveAndRun("merge", null, new XmlMergeTask { InputFiles = new QuaberiaObject(QuaberiaObjectType.ListValue, files), OutputFile = FileValue(output) });

            Assert.Equal(ResultCode.SuccessData, run.Workflow.Tasks[0].LastResult);
            var merged = XDocument.Load(output).Root;
            Assert.Equal("a", merged.Attribute("source").Value);
            Assert.Equal(new[] { "1", "2", "3" }, merged.Elements("Order").Select(o => o.Value));
            Assert.Contains(run.Log.Warnings, w => w.Contains("gone.xml"));
        }

        [Fact]
        public void XmlToCsvWritesAColumnPerLeafAndAttributeWithQuotesDoubled()
        {
            var dir = WorkflowHost.NewFolder("tocsv");
            var output = Path.Combine(dir, "orders.csv");

            var run = WorkflowHost.SaveAndRun("tocsv", null, new XmlToCsv { InputFile = FileValue(Write(dir, "orders.xml", Orders)), OutputFile = FileValue(output), XPath = "/Root/Orders/Order" });

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "Sku,Total,id", "\"S-1\",\"10.50\",\"A1\"", "\"S-\"\"2\"\"\",\"4\",\"A2\"", "\"S-3\",\"1.5\",\"A3\"" }, File.ReadAllLines(output));
        }

        [Fact]
        public void IfXmlContainsRunsItsTasksOnlyWhenTheCountMatchesAndXmlSelectSetsItsVariable()
        {
            var dir = WorkflowHost.NewFolder("contains");
            var input = Write(dir, "orders.xml", Orders);
            IfXmlContains Condition(ValueMatchTypeEnum match, string value, string variable)
            {
                var condition = new IfXmlContains { XmlInput = FileValue(input), XPath = "//Order", XPathSearchType = XPathSearchTypeEnum.Count, ValueMatchType = match, MatchValue = value };
                condition.Tasks.Add(new XmlSelectTask { XmlInput = FileValue(input), XPath = "//Total", XPathSearchType = XPathSearchTypeEnum.Sum, VariableName = variable });
                return condition;
            }

            var run = WorkflowHost.SaveAndRun("contains", null, Condition(ValueMatchTypeEnum.GreaterThan, "2", "total"), Condition(ValueMatchTypeEnum.Equals, "2", "never"),
                new XmlSelectTask { XmlInput = FileValue(input), XPath = "//Order[2]/Sku", VariableName = "second" });

            Assert.Equal("16.00", run.Workflow.Variables.Search("total"));
            Assert.False(run.Workflow.Variables.ContainsKey("never"));
            Assert.Equal("S-\"2\"", run.Workflow.Variables.Search("second"));
        }

        [Fact]
        public void XmlRepeaterRunsItsTasksOncePerNodeWithTheNodeValuesAsVariables()
        {
            var dir = WorkflowHost.NewFolder("repeat");
            var input = Write(dir, "jobs.xml", $"<Jobs><Job><Path>sku</Path><Out>{dir}/sku.csv</Out></Job><Job><Path>total</Path><Out>{dir}/total.csv</Out></Job></Jobs>");
            var orders = Write(dir, "orders.xml", Orders);
            var repeater = new XmlRepeaterTask { InputFile = FileValue(input), XPathQuery = "/Jobs/Job" };
            repeater.Tasks.Add(new XmlToCsv { InputFile = FileValue(orders), XPath = "//Order", OutputFile = new QuaberiaObject(QuaberiaObjectType.VariableValue, "Out") });

            var run = WorkflowHost.SaveAndRun("repeat", null, repeater, new XmlRepeaterTask { InputFile = FileValue(input), XPathQuery = "/Jobs/None" });

            Assert.Equal(2, run.Workflow.Tasks[0].OutCount);
            Assert.Equal(4, File.ReadAllLines(Path.Combine(dir, "sku.csv")).Length);
            Assert.Equal(4, File.ReadAllLines(Path.Combine(dir, "total.csv")).Length);
            Assert.Equal(ResultCode.SuccessNoData, run.Workflow.Tasks[1].LastResult);
        }
    }
}
