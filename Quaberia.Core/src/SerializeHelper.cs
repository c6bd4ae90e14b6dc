/*
 * Writes objects to XML files with XmlSerializer and reads them back, either from a file path or
 * from XML text passed in place of a path. Each Serialize overload ends in one worker and each
 * Deserialize overload in another, and both workers get their serializer from
 * InitialiseSerializer, which picks a constructor by which of root name, extra types and overrides
 * are given. A root name can also be derived from the type: PluralizeRootElement takes the XmlType
 * name of the type, or of its first generic argument, and pluralizes it with English rules. When
 * RunTime.CanLog is true, errors are logged to the active workflow's log. A write error is always
 * rethrown, while a read that fails with InvalidOperationException returns the default value if it
 * was logged and rethrows otherwise.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity.Design.PluralizationServices;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Quaberia.Core
{
    #region Namespace: Quaberia.Core.Helpers
    namespace Helpers
    {
        public static class SerializeHelper
        {
            public static void Serialize<T>(string file, T obj, string rootElement = null, XmlAttributeOverrides xmlAttributeOverrides = null)
            {
                Serialize<T>(file, obj, null, rootElement, xmlAttributeOverrides);
            }

            public static void Serialize<T>(string file, T obj, bool pluralizeObjectTypeName, XmlAttributeOverrides xmlAttributeOverrides = null)
            {
                if (pluralizeObjectTypeName)
                {
                    string rootElement = PluralizeRootElement<T>();
                    Serialize<T>(file, obj, null, rootElement, xmlAttributeOverrides);
                }
                else
                {
                    Serialize<T>(file, obj, null, (string)null, xmlAttributeOverrides);
                }
            }

            public static void Serialize<T>(string file, T obj, Type[] extraTypes, string rootElement = null, XmlAttributeOverrides xmlAttributeOverrides = null)
            {
                try
                {
                    XmlWriterSettings settings = new XmlWriterSettings();
                    // Files are written in RunTime.DefaultEncoding, the same encoding Deserialize
                    // reads them with.
                    settings.Encoding = RunTime.DefaultEncoding;
                    settings.Indent = true;
                    // With CheckCharacters off, characters that XML forbids are written instead of
                    // causing an exception.
                    settings.CheckCharacters = false;

                    using (XmlWriter xmlWriter = XmlWriter.Create(file, settings))
                    {
                        var serializer = InitialiseSerializer<T>(extraTypes, xmlAttributeOverrides, rootElement, null);
                        serializer.Serialize(xmlWriter, obj);
                    }
                }
                catch (Exception ex)
                {
                    // Write errors are logged when logging is available and then rethrown.
                    if (RunTime.CanLog)
                    {
                        RunTime.ActiveWorkflow.Log.Error(ex);
                        RunTime.ActiveWorkflow.Log.Error($"Filename: {file}");
                    }
                    throw;
                }
            }

            private static XmlSerializer InitialiseSerializer<T>(Type[] extraTypes, XmlAttributeOverrides xmlAttributeOverrides, string rootElement, string defaultNamespace)
            {
                XmlRootAttribute root = rootElement == null ? null : new XmlRootAttribute(rootElement);
                XmlSerializer serializer = null;
                // Because && binds tighter than ||, the full constructor is used when both a root
                // and extra types are given, or whenever overrides are given. Only that
                // constructor receives defaultNamespace; the later branches cover a root alone,
                // extra types alone, or neither.
                if (root != null && extraTypes != null || xmlAttributeOverrides != null)
                {
                    serializer = new XmlSerializer(typeof(T), xmlAttributeOverrides, extraTypes, root, defaultNamespace);
                }
                else if (root != null)
                {
                    serializer = new XmlSerializer(typeof(T), root);
                }
                else if (extraTypes != null)
                {
                    serializer = new XmlSerializer(typeof(T), extraTypes);
                }
                else
                {
                    serializer = new XmlSerializer(typeof(T));
                }
                return serializer;
            }

            public static T Deserialize<T>(string file, string rootElement = null, XmlAttributeOverrides xmlAttributeOverrides = null)
            {
                // Strict is false here, so unknown elements and attributes are skipped.
                return Deserialize<T>(file, false, null, rootElement, null, xmlAttributeOverrides);
            }

            public static T Deserialize<T>(string file, T obj, bool pluralizeObjectTypeName, XmlAttributeOverrides xmlAttributeOverrides = null)
            {
                if (pluralizeObjectTypeName)
                {
                    string rootElement = PluralizeRootElement<T>();
                    return Deserialize<T>(file, false, null, rootElement, null, xmlAttributeOverrides);
                }
                else
                {
                    return Deserialize<T>(file, false, null, null, null, xmlAttributeOverrides);
                }
            }

            public static T Deserialize<T>(string file, bool strict, Type[] extraTypes = null, string rootElement = null, string defaultNamespace = null, XmlAttributeOverrides xmlAttributeOverrides = null)
            {
                T obj = default(T);

                try
                {
                    var serializer = InitialiseSerializer<T>(extraTypes, xmlAttributeOverrides, rootElement, defaultNamespace);

                    if (strict)
                    {
                        // In strict mode the handler below turns each unknown node into an
                        // InvalidOperationException, which the catch here then logs or rethrows
                        // like any other read error.
                        serializer.UnknownNode += new XmlNodeEventHandler(serializer_UnknownNode);
                    }

                    // A path that exists is read as a file; any other string, such as XML text, is
                    // parsed as the document itself.
                    if (File.Exists(file))
                    {
                        using (StreamReader reader = new StreamReader(file, RunTime.DefaultEncoding))
                        {
                            using (XmlReader xmlReader = XmlReader.Create(reader))
                            {
                                obj = (T)serializer.Deserialize(xmlReader);
                            }
                        }
                    }
                    else
                    {
                        using (var reader = new StringReader(file))
                        {
                            using (var xmlReader = new XmlTextReader(reader))
                            {
                                // With no resolver, parsing the text does not fetch external DTDs
                                // or entities.
                                xmlReader.XmlResolver = null;
                                obj = (T)serializer.Deserialize(xmlReader);
                            }
                        }
                    }
                }
                catch (InvalidOperationException ex)
                {
                    // When logging is on, the error is only logged and default(T) is returned, so
                    // callers have to check for that value.
                    if (RunTime.CanLog)
                    {
                        RunTime.ActiveWorkflow.Log.Error(ex);
                    }
                    else throw ex;
                }
                return obj;
            }

            private static void serializer_UnknownNode(object sender, XmlNodeEventArgs e)
            {
                throw new InvalidOperationException(string.Format("Error deserializing XML document:- Field Name: {0} - Line Number: {1} - Line Position: {2}", e.Name, e.LineNumber, e.LinePosition));
            }

            public static string PluralizeRootElement<T>()
            {
                Type objectType = typeof(T);
                string rootElement = objectType.Name;

                if (objectType.IsGenericType)
                {
                    // For a generic type such as List<Customer>, the first type argument supplies
                    // the name, so the root becomes Customers.
                    Type genericType = objectType.GetGenericArguments().FirstOrDefault();
                    if (genericType != null)
                        rootElement = GetXmlType(genericType);
                }
                else
                    rootElement = GetXmlType(objectType);

                return GetValidRootElement(rootElement);
            }

            private static string GetXmlType(Type type)
            {
                // The TypeName of the first XmlType attribute found takes precedence over the
                // class name.
                XmlTypeAttribute[] attrs = (XmlTypeAttribute[])type.GetCustomAttributes(typeof(XmlTypeAttribute), true);
                if (attrs != null && attrs.Count() > 0)
                {
                    return attrs[0].TypeName;
                }
                return type.Name;
            }

            private static string GetValidRootElement(string rootElement)
            {
                if (!string.IsNullOrEmpty(rootElement))
                {
                    // Pluralization uses English rules, whatever the current culture.
                    var pluralizer = PluralizationService.CreateService(CultureInfo.GetCultureInfo("en-US"));
                    // EncodeName escapes characters that are not allowed in XML names before the
                    // name is pluralized.
                    rootElement = XmlConvert.EncodeName(rootElement);

                    // When the name has underscores only the last segment is pluralized, so
                    // Order_Line becomes Order_Lines.
                    if (rootElement.Contains("_"))
                    {
                        List<string> parts = rootElement.Split('_').ToList();
                        var lastPart = parts.Last();
                        parts.RemoveAt(parts.Count - 1);
                        parts.Insert(parts.Count, pluralizer.Pluralize(lastPart));
                        return string.Join("_", parts);
                    }
                    else
                        return pluralizer.Pluralize(rootElement);
                }

                return rootElement;
            }
        }
    }
    #endregion Namespace: Quaberia.Core.Helpers
}
