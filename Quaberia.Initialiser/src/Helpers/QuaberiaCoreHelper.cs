/*
 * Reads the task, system and help-link attributes that Program uses to describe task classes, and
 * writes lists of records to XML files. The attribute readers are extension methods on Type that
 * include inherited attributes. Serialize writes one root element with the standard xsi and xsd
 * namespace declarations. It then writes one element per record through a single XmlSerializer
 * whose root is renamed to the row element name, so callers choose both names.
 */
using Quaberia.Core.Attributes;
using Quaberia.Core.Objects;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Quaberia.Initialiser.Helpers
{
    internal static class QuaberiaCoreHelper
    {
        #region Private Properties
        /// <summary>
        /// A new settings object is built on each read. CloseOutput makes disposing the writer
        /// close the file stream too, and CheckCharacters false lets characters that are invalid in
        /// XML pass unchecked.
        /// </summary>
        private static XmlWriterSettings XmlWriterSettings => new XmlWriterSettings
        {
            Encoding = Encoding.UTF8,
            Indent = true,
            CloseOutput = true,
            CheckCharacters = false
        };
        #endregion Private Properties

        #region Core Related Helper Methods
        internal static HelpLinkAttribute GetHelpLinkAttribute(this Type type)
        {
            HelpLinkAttribute helpLink = null;
            var attr = type.GetCustomAttributes(typeof(HelpLinkAttribute), true);
            if (attr.Length > 0)
            {
                helpLink = (HelpLinkAttribute)attr[0];
            }

            return helpLink;
        }

        /// <summary>
        /// Collects the System of every SystemAttribute, so a type marked for two systems yields
        /// two entries, and an unmarked type yields an empty list.
        /// </summary>
        internal static List<SystemInfo> GetSystems(this Type type)
        {
            var systems = new List<SystemInfo>();
            var attrs = type.GetCustomAttributes(typeof(SystemAttribute), true);
            foreach (var attr in attrs)
            {
                systems.Add(((SystemAttribute)attr).System);
            }

            return systems;
        }

        /// <summary>
        /// Returns the first TaskAttribute, own or inherited, or null when there is none.
        /// </summary>
        internal static TaskAttribute GetTaskAttribute(this Type type)
        {
            TaskAttribute task = null;
            var attr = type.GetCustomAttributes(typeof(TaskAttribute), true);
            if (attr.Length > 0)
            {
                task = (TaskAttribute)attr[0];
            }

            return task;
        }

        /// <summary>
        /// Errors are logged rather than thrown, so Main finishes even if a file cannot be written.
        /// </summary>
        internal static void Serialize<T>(string file, List<T> records, string rootElementName = "Root", string rowElementName = "Row")
        {
            try
            {
                using (FileStream fs = File.OpenWrite(file))
                using (XmlWriter writer = XmlWriter.Create(fs, XmlWriterSettings))
                {
                    writer.WriteStartElement(rootElementName);
                    writer.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
                    writer.WriteAttributeString("xmlns", "xsd", null, "http://www.w3.org/2001/XMLSchema");

                    // Serializing each record into the open writer emits it as a nested element
                    // named rowElementName, for example <TaskInfo> elements under <Tasks>.
                    var serializer = new XmlSerializer(typeof(T), new XmlRootAttribute(rowElementName));

                    foreach (var record in records)
                    {
                        serializer.Serialize(writer, record);
                    }

                    // WriteEndDocument closes the root element left open above.
                    writer.WriteEndDocument();
                }
            }
            catch (Exception Ex)
            {
                LogHelper.Log("Unable to serialize the task library.", Ex);
            }
        }
        #endregion Core Related Helper Methods
    }
}
