/*
 * Exception whose message is built from the first error code and message in a Prestashop XML error
 * response.
 */
using System;
using System.Xml;

namespace Quaberia.Ecommerce.Prestashop.PrestashopApi
{
    public class PrestashopException : Exception
    {
        private string Msg { get; set; }

        public PrestashopException()
        {
        }

        public PrestashopException(string content)
        {
            XmlDocument xml = new XmlDocument();
            // Clearing the resolver keeps LoadXml from fetching external DTDs or entities while
            // parsing.
            xml.XmlResolver = null;
            xml.LoadXml(content);
            XmlNode codeNode = xml.SelectSingleNode("prestashop/errors/error/code");
            XmlNode descriptionNode = xml.SelectSingleNode("prestashop/errors/error/message");

            // Without a message node, Msg stays unset and Message returns null. With one, the text
            // reads 'Prestashop Exception: <message> (code <code>)', and the code part appears
            // only when that node exists.
            if (descriptionNode != null)
            {
                Msg = "Prestashop Exception";
                Msg += string.Format(": {0}", descriptionNode.InnerText);

                if (codeNode != null)
                    Msg += " (code " + codeNode.InnerText + ")";
            }
        }

        public override string Message
        {
            get { return Msg; }
        }
    }
}
