/*
 * Does for Intacct SDK functions what the filter extensions do for filters. GetXml writes the
 * function through IaXmlWriter into memory, reads and parses the result, removes any controlid
 * attribute on the root element and returns the indented text, which IsEqualTo compares.
 */
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using Intacct.SDK.Functions;
using Intacct.SDK.Functions.Common.NewQuery.QueryFilter;
using Intacct.SDK.Xml;

namespace Quaberia.ERP.SageIntacct.Extensions
{
    public static class IFunctionExtensions
    {
        public static bool IsEqualTo(this IFunction tRecordFunction, IFunction packagedRecordFunction)
        {
            // Null on either side gives false.
            return tRecordFunction is not null && packagedRecordFunction is not null && tRecordFunction.GetXml() == packagedRecordFunction.GetXml();
        }

        public static string GetXml(this IFunction function)
        {
            var ms = new MemoryStream();

            var xmlWriterSettings = new XmlWriterSettings
                                   {
                                      Encoding = Encoding.UTF8,
                                      Indent = true,
                                      IndentChars = "    "
                                   };

            var xmlWriter = new IaXmlWriter(ms, xmlWriterSettings);

            function.WriteXml(ref xmlWriter);

            xmlWriter.Flush();

            ms.Position = 0;

            var reader = new StreamReader(ms);
            string xml = reader.ReadToEnd();
            reader.Close();

            var doc = System.Xml.Linq.XDocument.Parse(xml);

            // Only the root element's attribute is removed, so controlid values on nested elements
            // still affect equality.
            doc.Root.Attributes().Where(a => a.Name == "controlid")?.Remove();

            return doc.ToString();
        }
    }
}
