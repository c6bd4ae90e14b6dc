/*
 * Builds and checks XML: extracts the last step of an XPath, starts a document with an XML
 * declaration, and creates a chain of empty elements in a target document that mirrors an XPath's
 * parent steps in a source document, copying each step's namespace and attributes. It also checks
 * an XML file by reading it to the end and reporting the first parse error.
 */
using System;
using System.IO;
using System.Xml;

namespace Quaberia.Core.Helpers
{
    public static class XmlHelper
    {
        public static string GetLastXPathPart(string xpath)
        {
            var workingXPath = xpath.Replace("//", "/");
            workingXPath = workingXPath.StartsWith("/") ? workingXPath.Substring(1) : workingXPath;
            workingXPath = workingXPath.EndsWith("/") ? workingXPath.Substring(0, workingXPath.Length - 1) : workingXPath;

            var lastSlashIndex = workingXPath.LastIndexOf("/") + 1;
            var lastSlash = workingXPath.Length - lastSlashIndex;
            workingXPath = workingXPath.Substring(lastSlashIndex, lastSlash);
            return workingXPath;
        }

        public static XmlDocument CreateXmlDocument()
        {
            XmlDocument xmlDocument = new XmlDocument();
            // CreateNode with XmlDeclaration produces a version 1.0 declaration with no encoding
            // or standalone attribute.
            XmlNode documentNode = xmlDocument.CreateNode(XmlNodeType.XmlDeclaration, "", "");
            xmlDocument.AppendChild(documentNode);
            return xmlDocument;
        }

        /// <summary>
        /// This method creates empty nodes in an XmlDocument which can be used to store data that matches a
        /// given XPath.
        /// </summary>
        /// <param name="source">Source file to create xml structure from</param>
        /// <param name="xpath">
        /// An XPath, e.g. /Env/Application/ConversationTest/ImportFile/@Path. Empty nodes will be created
        /// so the desired data can be stored.
        /// </param>
        /// <returns>
        /// The last node created for the desired XPath.
        /// </returns>
        public static XmlNode CreateXmlStructure(XmlDocument xmlDocument, string source, string xpath)
        {
            XmlDocument sourceXmlDocument = new XmlDocument();
            sourceXmlDocument.Load(source);
            return CreateXmlStructure(xmlDocument, sourceXmlDocument, xpath);
        }

        /// <summary>
        /// Drops the last XPath step, which is the item to be stored, and appends one new element
        /// per remaining step under the document. Each step is selected relative to the current
        /// source node. With no match, the element takes the source root's namespace and
        /// attributes, and the source position stays put. With exactly one match, the element
        /// copies that node, and the source position moves to it. With more than one, it throws.
        /// The deepest new element is returned.
        /// </summary>
        public static XmlNode CreateXmlStructure(XmlDocument xmlDocument, XmlDocument source, string xpath)
        {
            XmlNode currentNode = xmlDocument;
            XmlNode currentSourceDocNode = source;
            string workingXPath = xpath.Replace("//", "/");

            workingXPath = workingXPath.StartsWith("/") ? workingXPath.Substring(1) : workingXPath;
            workingXPath = workingXPath.EndsWith("/") ? workingXPath.Substring(0, workingXPath.Length - 1) : workingXPath;
            workingXPath = workingXPath.Substring(0, workingXPath.LastIndexOf("/"));

            string[] xpathListParams = workingXPath.Split('/');
            foreach (string param in xpathListParams)
            {
                XmlNodeList results = currentSourceDocNode.SelectNodes(param);
                if (results == null || results.Count == 0)
                {
                    XmlNode tmpNode = xmlDocument.CreateElement(param, source.DocumentElement.NamespaceURI);
                    AddAttributes(xmlDocument, source.DocumentElement, tmpNode);
                    currentNode.AppendChild(tmpNode);
                    currentNode = tmpNode;
                }
                else if (results.Count > 1)
                {
                    throw new Exception("problem");
                }
                else if (results.Count == 1)
                {
                    XmlNode tmpNode = xmlDocument.CreateElement(param, results[0].NamespaceURI);
                    AddAttributes(xmlDocument, results[0], tmpNode);
                    currentNode.AppendChild(tmpNode);
                    currentNode = tmpNode;
                    currentSourceDocNode = results[0];
                }
            }
            return currentNode;
        }

        private static void AddAttributes(XmlDocument xmlDocument, XmlNode oldNode, XmlNode newNode)
        {
            foreach (XmlAttribute oldAttribute in oldNode.Attributes)
            {
                // Only each attribute's name and value are copied onto the new node.
                XmlAttribute tmpAttribute = xmlDocument.CreateAttribute(oldAttribute.Name);
                tmpAttribute.Value = oldAttribute.Value;
                newNode.Attributes.Append(tmpAttribute);
            }
        }

        public static bool IsValidXml(string uri, out string error)
        {
            // The reader is created outside the try, so a file that cannot be opened throws
            // instead of returning false; parse errors while reading return false with the
            // message.
            using (XmlReader r = XmlReader.Create(uri))
            {
                try
                {
                    while (r.Read()) ;
                    error = null;
                    return true;
                }
                catch (Exception ex)
                {
                    error = ex.Message;
                    return false;
                }
            }
        }
    }
}
