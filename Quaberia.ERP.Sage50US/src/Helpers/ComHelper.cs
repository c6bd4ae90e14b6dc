using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using Quaberia.ERP.Sage50US.Objects.COM;

namespace Quaberia.ERP.Sage50US.Helpers
{
    internal static class ComHelper
    {
        /// <summary>
        /// Writes one record as a UTF-8, indented XML import file and returns the field list
        /// reported by WriteTo.
        /// </summary>
        internal static IEnumerable<short> CreateImportFile(string file, BaseComObject comRecord)
        {
            using (XmlTextWriter writer = new XmlTextWriter(file, Encoding.UTF8))
            {
                writer.Formatting = System.Xml.Formatting.Indented;
                writer.WriteStartDocument();
                writer.WriteStartElement(comRecord.ListElementName);
                // Declares the paw, xsi and xsd prefixes on the root list element before the
                // record writes its content.
                writer.WriteAttributeString("xmlns:paw", "urn:schemas-peachtree-com/paw8.02-datatypes");
                writer.WriteAttributeString("xmlns:xsi", "http://www.w3.org/2000/10/XMLSchema-instance");
                writer.WriteAttributeString("xmlns:xsd", "http://www.w3.org/2000/10/XMLSchema-datatypes");
                var fields = comRecord.WriteTo(writer);
                // WriteEndDocument closes every element still open, including the list element.
                writer.WriteEndDocument();
                return fields;
            }
        }

        /// <summary>
        /// Reads forward to the next element whose name matches C's ElementName and fills a new C
        /// from it. Returns null when the input ends first.
        /// </summary>
        internal static C ReadNextRecordFromExportFile<C>(XmlReader reader) where C: BaseComObject, new()
        {
            bool foundRecord = false;

            var record = new C();

            while (reader.Read())
            {
                
                if (reader.NodeType == XmlNodeType.Element
                    && reader.Name == record.ElementName
                    )
                {
                    record.ReadFrom(reader);
                    foundRecord = true;
                    break;
                }
            }

            return foundRecord ? record : null;
        }

        /// <summary>
        /// Deletes every .xml file in the directory. A file that fails to delete is skipped and the
        /// loop continues.
        /// </summary>
        internal static void DeleteComImportFiles(this string directory)
        {
            DirectoryInfo directoryInfo = new DirectoryInfo(directory);
            foreach (FileInfo fileInfo in directoryInfo.EnumerateFiles("*.xml"))
            {
                try
                {
                    fileInfo.Delete();
                }
                catch
                {

                }
            }
        }

        /// <summary>
        /// Strips surrounding braces and lowercases before parsing. For example,
        /// "{0F8FAD5B-D9CB-469F-A165-70867728950E}" parses to the same Guid as the bare form. A
        /// null string throws.
        /// </summary>
        internal static Guid ParseComGuidString(this string guid)
        {
            return Guid.Parse(guid.Trim(new char[] { '{', '}' }).ToLower());
        }

    }

}
