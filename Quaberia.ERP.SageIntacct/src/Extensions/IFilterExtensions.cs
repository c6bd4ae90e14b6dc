/*
 * Compares Intacct query filters by their XML. GetXml renders a filter with the SDK's IaXmlWriter
 * as indented UTF-8, then reads the text back and parses it. It strips any controlid attribute
 * from the root element before returning the text, and IsEqualTo compares two such strings.
 */
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using Intacct.SDK.Functions.Common.NewQuery.QueryFilter;
using Intacct.SDK.Xml;

namespace Quaberia.ERP.SageIntacct.Extensions
{
    public static class IFilterExtensions
    {
        /// <summary>
        /// Returns false when either argument is null, even when both are. Otherwise two filters
        /// are equal when their XML differs at most in the root controlid attribute.
        /// </summary>
        public static bool IsEqualTo(this IFilter tRecordFilter, IFilter packagedRecordFilter)
        {
            return tRecordFilter is not null && packagedRecordFilter is not null && tRecordFilter.GetXml() == packagedRecordFilter.GetXml();
        }

        public static string GetXml(this IFilter filter)
        {
            var ms = new MemoryStream();

            var xmlWriterSettings = new XmlWriterSettings
                                   {
                                      Encoding = Encoding.UTF8,
                                      Indent = true,
                                      IndentChars = "    "
                                   };

            var xmlWriter = new IaXmlWriter(ms, xmlWriterSettings);

            filter.WriteXml(ref xmlWriter);

            xmlWriter.Flush();

            ms.Position = 0;

            var reader = new StreamReader(ms);
            string xml = reader.ReadToEnd();
            reader.Close();

            var doc = System.Xml.Linq.XDocument.Parse(xml);

            doc.Root.Attributes().Where(a => a.Name == "controlid")?.Remove();

            return doc.ToString();
        }
    }
}
