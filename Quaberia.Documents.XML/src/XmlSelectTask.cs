/*
 * Reads one value out of an XML input. RunInternal loads XmlInput into an XmlDocument, and
 * GetXmlResult evaluates XPath according to XPathSearchType. The value is returned in result.Value
 * and, when VariableName is set, also written as text into the parent's variables. IfXmlContains
 * runs this task and reads that Value and LastResult.
 */
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Xml;
using Quaberia;
using Quaberia.Core.Extensions;

namespace Quaberia.Documents.XML
{
    [Serializable]
    [SystemAttribute("Files", Consts.ConnectorName)]
    [TaskAttribute(Consts.Task.XmlSelect, "Workflow")]
    [HelpLinkAttribute(Consts.HelpLink.XmlSelect)]
    public class XmlSelectTask : Quaberia.Core.Task
    {
        [Category(Consts.Categories.XmlSelectSettings)]
        [DisplayName(Consts.Settings.XmlInput)]
        [Description(Consts.Settings.XmlInputDescription)]
        public QuaberiaObject XmlInput { get; set; }

        [Category(Consts.Categories.XmlSelectSettings)]
        [DisplayName(Consts.Settings.XPath)]
        [Description(Consts.Settings.XPathDescription)]
        public QuaberiaObject XPath { get; set; }

        [Category(Consts.Categories.XmlSelectSettings)]
        [DisplayName(Consts.Settings.XPathSearchType)]
        [Description(Consts.Settings.XPathSearchTypeDescription)]
        public XPathSearchTypeEnum XPathSearchType { get; set; }

        [Category(Consts.Categories.XmlSelectSettings)]
        [DisplayName(Consts.Settings.VariableName)]
        [Description(Consts.Settings.VariableNameDescription)]
        public QuaberiaObject VariableName { get; set; }

        public XmlSelectTask()
        {
            Name = Consts.Task.XmlSelect;
            XmlInput = new QuaberiaObject(QuaberiaObjectType.FileValue);
            XPath = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            XPathSearchType = XPathSearchTypeEnum.First;
            VariableName = new QuaberiaObject(QuaberiaObjectType.StaticValue);
        }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);

            var result = new QuaberiaObject();
            try
            {
                string valueVariableName = VariableName;

                // The InputFile setting name is passed as the label, although the property is
                // XmlInput.
                using (Stream stream = XmlInput.OpenRead(Consts.Settings.InputFile))
                {
                    var xmlDocument = new XmlDocument();
                    xmlDocument.Load(stream);
                    var xmlResult = GetXmlResult(xmlDocument);
                    result.Value = xmlResult;                 
                    // A variable is written only when the name is non-empty and a value was found.
                    // A node is stored as its InnerXml, the markup of its children without its own
                    // tag, so <Total><A>1</A></Total> stores <A>1</A>; a Count of 3 stores "3".
                    if (!String.IsNullOrEmpty(valueVariableName) && xmlResult != null)
                    {
                        string output = xmlResult is XmlNode ? ((XmlNode)xmlResult).InnerXml : xmlResult.ToString();
                        Parent.Variables.Upsert(valueVariableName, output);
                    }

                    // Success is set even when nothing was found; only an exception gives Fail.
                    this.LastResult = Core.Objects.ResultCode.Success;
                }
            }
            catch (Exception e)
            {
                this.LastResult = Core.Objects.ResultCode.Fail;
                log.Error(e);
            }
            progress.Complete();
            return result;
        }

        private object GetXmlResult(XmlDocument xmlDocument)
        {
            object result = null;
            string xPath = XPath;
            switch(XPathSearchType)
            {
                case XPathSearchTypeEnum.First:
                    // SelectSingleNode returns null when no node matches.
                    result = xmlDocument.SelectSingleNode(xPath);
                    break;
                case XPathSearchTypeEnum.Last:
                case XPathSearchTypeEnum.Count:
                case XPathSearchTypeEnum.Sum:
                    XmlNodeList nodeList = xmlDocument.SelectNodes(xPath);
                    if (nodeList != null)
                    {
                        // Last takes the final node of the list, Count the number of nodes as an
                        // int.
                        if (XPathSearchType == XPathSearchTypeEnum.Last)
                            result = nodeList.Item(nodeList.Count - 1);
                        else if (XPathSearchType == XPathSearchTypeEnum.Count)
                            result = nodeList.Count;
                        else//totals
                        {
                            // Sum parses each node's InnerText with the invariant culture and
                            // NumberStyles.Number, and skips text that does not parse: "1,200.50",
                            // "abc" and "3" total 1203.50. An empty selection gives 0, so Sum
                            // never yields null.
                            decimal total = 0;
                            decimal decimalValue;
                            foreach (var node in nodeList)
                            {
                                if (decimal.TryParse(((XmlNode)node).InnerText, NumberStyles.Number, CultureInfo.InvariantCulture, out decimalValue))
                                    total += decimalValue;
                            }
                            result = total;
                        }
                    }
                    break;
            }

            // Any search type not handled above also leaves result null. The message goes through
            // Parent, so a Parent must be set.
            if (result == null)
                Parent.Log.Debug($"The node {xPath} was not found in the input file");

            return result;
        }
    }
}
