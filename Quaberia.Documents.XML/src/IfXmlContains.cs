/*
 * Decides a workflow condition from an XML value. RunInternal builds an XmlSelectTask with this
 * task's input, XPath and search type, runs it, and passes the returned value to GetMatchResult,
 * which compares it with MatchValue according to ValueMatchType. The outcome goes into
 * ConditionMet and the run outcome into LastResult; any exception, including a failed select,
 * gives Fail with ConditionMet false. The base class's RunInternal is called last on both paths,
 * and its return value is what this task returns.
 */
using System.ComponentModel;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia;
using Quaberia.Documents.XML;
using System;
using System.Xml;
namespace Quaberia.Documents.XML
{
    [Serializable]
    [SystemAttribute("Files", Consts.ConnectorName)]
    [TaskAttribute(Consts.Task.IfXmlContains, "Workflow")]
    [HelpLink(Consts.HelpLink.IfXmlContains)]
    public class IfXmlContains : Quaberia.Core.ConditionTask
    {
        [Category(Consts.Categories.MatchSettings)]
        [DisplayName(Consts.Settings.XmlInput)]
        [Description(Consts.Settings.XmlInputDescription)]
        public QuaberiaObject XmlInput { get; set; }

        [Category(Consts.Categories.MatchSettings)]
        [DisplayName(Consts.Settings.XPath)]
        [Description(Consts.Settings.XPathDescription)]
        public QuaberiaObject XPath { get; set; }

        [Category(Consts.Categories.MatchSettings)]
        [DisplayName(Consts.Settings.XPathSearchType)]
        [Description(Consts.Settings.XPathSearchTypeDescription)]
        public XPathSearchTypeEnum XPathSearchType { get; set; }

        [Category(Consts.Categories.MatchSettings)]
        [DisplayName(Consts.Settings.ValueMatchType)]
        [Description(Consts.Settings.ValueMatchTypeDescription)]
        public ValueMatchTypeEnum ValueMatchType { get; set; }

        [Category(Consts.Categories.MatchSettings)]
        [DisplayName(Consts.Settings.MatchValue)]
        [Description(Consts.Settings.MatchValueDescription)]
        public QuaberiaObject MatchValue { get; set; }

        /// <summary>
        /// With these defaults a new task reads the first node the XPath finds and tests it for
        /// equality; the input is a file value, and the XPath and match value are static values.
        /// </summary>
        public IfXmlContains()
        {
            Name = Consts.Task.IfXmlContains;
            XmlInput = new QuaberiaObject(QuaberiaObjectType.FileValue);
            XPath = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            XPathSearchType = XPathSearchTypeEnum.First;
            ValueMatchType = ValueMatchTypeEnum.Equals;
            MatchValue = new QuaberiaObject(QuaberiaObjectType.StaticValue);
        }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            QuaberiaObject result = new QuaberiaObject();
            try
            {
                // Parent is copied so the inner select can reach the parent's log and variables.
                // GetXmlResult writes to Parent.Log when nothing is found, so without a Parent
                // that call would throw and the select would report Fail.
                var selectXmlTask = new XmlSelectTask()
                {
                    Parent = this.Parent,
                    XmlInput = this.XmlInput,
                    XPath = this.XPath,
                    XPathSearchType = this.XPathSearchType,
                };
                var xmlResult = selectXmlTask.Run(progress, log, input);
                // The select catches its own exceptions and reports them only through LastResult,
                // so this check turns a failed read into an exception for the catch below.
                if (selectXmlTask.LastResult == Quaberia.Core.Objects.ResultCode.Fail)
                    throw new Exception("An error occurred while attempting to read the value from the XML input file");

                // Value is an XmlNode for First and Last, an int for Count, a decimal for Sum, or
                // null when First finds no node.
                bool match = GetMatchResult(xmlResult.Value);
                if (match)
                {
                    this.ConditionMet = true;
                    log.Debug("XML input contains match value");
                }
                else
                {
                    this.ConditionMet = false;
                    log.Debug("XML input does not contain match value");
                }

                this.LastResult = Quaberia.Core.Objects.ResultCode.Success;
            }
            catch (Exception ex)
            {
                this.LastResult = Quaberia.Core.Objects.ResultCode.Fail;
                // ConditionMet is cleared so that a failed read never counts as a match, not even
                // for NotExists.
                this.ConditionMet = false;
                log.Error(ex);
            }

            result = base.RunInternal(progress, log, input);
            progress.Complete();
            return result;
        }

        /// <summary>
        /// Reduces the selected value to text and, where that text parses, to a decimal, then
        /// applies the match type. An XmlNode gives its InnerText, an int or decimal gives its
        /// ToString form, and any other type gives no text. Both sides are parsed with
        /// decimal.TryParse under the current culture.
        /// </summary>
        private bool GetMatchResult(object xmlResult)
        {
            bool result = false;

            // A null value means nothing was found: it passes NotExists and fails every other
            // match type. For example, First with an XPath that matches no node gives null, so
            // NotExists is true and Exists is false.
            if (ValueMatchType == ValueMatchTypeEnum.NotExists && xmlResult == null)
                result = true;
            else if (xmlResult == null)
                result = false;
            else
            {
                bool isXmlNode = false;
                bool isNumeric = false;
                bool isMatchValueNumeric = false;

                decimal matchValueDecimal = 0;
                decimal valueDecimal = 0;
                string value = null;

                if (xmlResult is XmlNode)
                {
                    isXmlNode = true;
                    value = ((XmlNode)xmlResult).InnerText;
                    isNumeric = decimal.TryParse(value, out valueDecimal);
                }
                else if (xmlResult is decimal || xmlResult is int)
                {
                    value = xmlResult.ToString();
                    isNumeric = decimal.TryParse(value, out valueDecimal);
                }

                string matchValue = (string)MatchValue;

                isMatchValueNumeric = decimal.TryParse(matchValue, out matchValueDecimal);

                switch (ValueMatchType)
                {
                    // Exists fails only for a numeric zero. A Count of 0, or a node whose text is
                    // "0", fails, while any non-numeric node text passes.
                    case ValueMatchTypeEnum.Exists:
                        result = (isNumeric && valueDecimal == 0) ? false : true;
                        break;
                    // NotExists on a found value is the mirror case: it is true only for a numeric
                    // zero, such as a Count of 0.
                    case ValueMatchTypeEnum.NotExists:
                        result = (isNumeric && valueDecimal == 0) ? true : false;
                        break;
                    case ValueMatchTypeEnum.Equals:
                        // Node text is first compared as an exact string; if that fails, both
                        // sides are compared as decimals. So node text "1.50" equals the match
                        // value "1.5", and a Count of 3 equals "3" only through the numeric
                        // branch.
                        if (isXmlNode && value == matchValue)
                        {
                            result = true;
                        }
                        else if (isNumeric && isMatchValueNumeric && valueDecimal == matchValueDecimal)
                            result = true;
                        else
                            result = false;
                        break;
                    case ValueMatchTypeEnum.Contains:
                        // Contains is a substring test on the text form, numbers included: a Sum
                        // of 1250.75 contains "50".
                        if (isXmlNode && value.Contains(matchValue))
                            result = true;
                        else if (isNumeric && value.Contains(matchValue))
                            result = true;
                        else
                            result = false;
                        break;
                    case ValueMatchTypeEnum.GreaterThan:
                    case ValueMatchTypeEnum.GreaterThanOrEqualTo:
                    case ValueMatchTypeEnum.LessThan:
                    case ValueMatchTypeEnum.LessThanOrEqualTo:
                        // The ordering comparisons need both sides to be numeric, otherwise the
                        // result is false. For example, a Count of 5 with GreaterThan and "3"
                        // gives true, while node text "abc" gives false for every ordering.
                        if (isMatchValueNumeric && isNumeric)
                        {
                            if (ValueMatchType == ValueMatchTypeEnum.GreaterThan && valueDecimal > matchValueDecimal)
                                result = true;
                            else if (ValueMatchType == ValueMatchTypeEnum.GreaterThanOrEqualTo && valueDecimal >= matchValueDecimal)
                                result = true;
                            else if (ValueMatchType == ValueMatchTypeEnum.LessThan && valueDecimal < matchValueDecimal)
                                result = true;
                            else if (ValueMatchType == ValueMatchTypeEnum.LessThanOrEqualTo && valueDecimal <= matchValueDecimal)
                                result = true;
                            else
                                result = false;
                        }
                        else
                            result = false;
                        break;
                }
            }

            return result;
        }
    }
}
