using System.IO;
using System.Linq;
using System.Xml.Linq;
using Quaberia.Core;
using Quaberia.Core.Objects;
using Quaberia.Tests.Shared;
using static Quaberia.Tests.Shared.TestFiles;
using Xunit;

namespace Quaberia.Documents.Html.Tests
{
    public class HtmlToXmlTests
    {
        private const string Page = "<html><body><h1>Customers</h1><table><tr><td>Ann Smith</td><td>Leeds</td></tr><tr><td>Bob<br>Ltd</td><td>York</td></tr></table></body></html>";

        [Fact]
        public void HtmlIsWrittenAsXmlAndThroughAnXsltWithItsParameters()
        {
            var folder = WorkflowHost.NewFolder("html");
            File.WriteAllText(Path.Combine(folder, "in.html"), Page);
            File.WriteAllText(Path.Combine(folder, "rows.xslt"),
                "<xsl:stylesheet version='1.0' xmlns:xsl='http://www.w3.org/1999/XSL/Transform'><xsl:param name='source'/>" +
                "<xsl:template match='/'><Customers from='{$source}'><xsl:for-each select='//tr'><Customer name='{normalize-space(td[1])}' town='{td[2]}'/></xsl:for-each></Customers></xsl:template></xsl:stylesheet>");

            var plain = new HtmlToXml { InputFile = FileValue(Path.Combine(folder, "in.html")), OutputFile = FileValue(Path.Combine(folder, "plain.xml")) };
            var transformed = new HtmlToXml { InputFile = FileValue(Path.Combine(folder, "in.html")), OutputFile = FileValue(Path.Combine(folder, "customers.xml")), XsltFile = FileValue(Path.Combine(folder, "rows.xslt")) };
            transformed.Parameters.Add(new Variable("source", "web"));
            var run = WorkflowHost.SaveAndRun("html-to-xml", null, plain, transformed);

            Assert.Empty(run.Log.Errors);
            Assert.All(run.Workflow.Tasks, t => Assert.Equal(ResultCode.Success, t.LastResult));
            var rows = XDocument.Load(Path.Combine(folder, "plain.xml")).Descendants("tr").ToList();
            Assert.Equal(new[] { "Ann SmithLeeds", "BobLtdYork" }, rows.Select(r => r.Value));
            var customers = XDocument.Load(Path.Combine(folder, "customers.xml")).Root;
            Assert.Equal("web", (string)customers.Attribute("from"));
            Assert.Equal(new[] { "Ann Smith/Leeds", "BobLtd/York" }, customers.Elements("Customer").Select(c => c.Attribute("name").Value + "/" + c.Attribute("town").Value));
        }

        [Fact]
        public void AnXsltThatIsNotAStylesheetFailsTheTask()
        {
            var folder = WorkflowHost.NewFolder("html-bad");
            File.WriteAllText(Path.Combine(folder, "in.html"), Page);
            File.WriteAllText(Path.Combine(folder, "bad.xslt"), "<not-a-stylesheet/>");

            var run = WorkflowHost.SaveAndRun("html-to-xml-bad", null, new HtmlToXml { InputFile = FileValue(Path.Combine(folder, "in.html")), OutputFile = FileValue(Path.Combine(folder, "out.xml")), XsltFile = FileValue(Path.Combine(folder, "bad.xslt")) });

            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.NotEmpty(run.Log.Errors);
        }
    }
}
