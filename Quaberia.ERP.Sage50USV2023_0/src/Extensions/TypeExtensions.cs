/*
 * Finds the field names listed for a record type in an XML resource that ships with the program,
 * keyed by the type's full name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Quaberia.ERP.Sage50USV2023_0.Extensions
{
    internal static class TypeExtensions
    {
        /// <summary>
        /// Parses the resource again on every call and returns an empty list for a null type, an
        /// unlisted type, or a load that fails before any match.
        /// </summary>
        internal static List<string> GetFieldNames(this Type sageRecordType)
        {
            List<string> result = new List<string>();
            if (sageRecordType != null)
            {
                try
                {
                    var typeName = sageRecordType.FullName;
                    XmlDocument xmlDoc = new XmlDocument();
                    using (StringReader reader = new StringReader(Properties.Resources.FieldNames))
                    {
                        xmlDoc.Load(reader);
                        // For the type Sage.Peachtree.API.Vendor, the query becomes
                        // Types/Type[Name='Sage.Peachtree.API.Vendor']/Fields/Field, and each
                        // match contributes its inner text in document order.
                        var fieldNameNodes = xmlDoc.SelectNodes(string.Format(@"Types/Type[Name='{0}']/Fields/Field", typeName));
                        foreach(XmlNode fieldNameNode in fieldNameNodes)
                        {
                            result.Add(fieldNameNode.InnerText);
                        }
                    }
                }
                catch(Exception ex)
                {
                    // Errors never leave this method. They are logged only when the runtime allows
                    // logging, and otherwise they are silently absorbed.
                    if (Quaberia.Core.RunTime.CanLog)
                    {
                        Quaberia.Core.RunTime.ActiveWorkflow.Log.Error(ex);
                    }
                }
            }
            return result;
        }
    }

}
