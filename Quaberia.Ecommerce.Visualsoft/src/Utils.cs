using System;
using System.Linq;
using System.Xml.Linq;

namespace Quaberia.Ecommerce.Visualsoft
{
	internal static class Utils
	{
		private static readonly XNamespace XmlSchemaInstance = "http://www.w3.org/2001/XMLSchema-instance";

		/// <summary>
		/// Returns a copy of the document's root with every element and attribute name stripped of its
		/// namespace, and namespace declarations dropped; xsi attributes (nil, type) keep theirs so
		/// that the serializer still reads them.
		/// </summary>
		internal static XElement RemoveNamespaces(XDocument document)
		{
			return RemoveNamespaces(document.Root);
		}

		private static XElement RemoveNamespaces(XElement element)
		{
			var result = new XElement(element.Name.LocalName,
				element.Attributes().Where(a => !a.IsNamespaceDeclaration).Select(a => new XAttribute(a.Name.Namespace == XmlSchemaInstance ? a.Name : a.Name.LocalName, a.Value)));
			foreach (var node in element.Nodes())
			{
				result.Add(node is XElement child ? RemoveNamespaces(child) : node);
			}
			return result;
		}
	}
}
