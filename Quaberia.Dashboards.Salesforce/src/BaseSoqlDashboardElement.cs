/*
 * Runs a subclass's SOQL text against Salesforce and turns the first returned record into the
 * element's numeric value. CalculateValue builds a SalesforceQuery from the assigned Connection
 * and the parent task, has it write its result to a temporary file, loads that file as XML and
 * passes the first /QueryResult/records node to the subclass's ProcessResult, which reads one
 * child through GetElementValue.
 */
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Dashboards.Core.Interfaces;
using Quaberia.Dashboards.Core.Objects;
using Quaberia.SAAS.SalesForce;
using Quaberia.SAAS.SalesForce.Objects;
using System;
using System.IO;
using System.Xml;
using Quaberia.Core.Progress;
using Quaberia.Core.Connections;
using System.Xml.Serialization;

namespace Quaberia.Dashboards.Salesforce.DashboardElements
{
    public abstract class BaseSoqlDashboardElement : NumericDashboardElement,
        IConnectionDashboardElement<SalesforceOAuthConnection>
    {
        #region Abstract Methods & Properties

        protected abstract string Query { get; }

        /// <summary>
        /// Called only after a successful query that returned at least one records node.
        /// </summary>
        protected abstract void ProcessResult(XmlNode result, XmlNamespaceManager nsMgr);

        #endregion

        #region IConnectionDashboardElement Members

        [XmlIgnore]
        public SalesforceOAuthConnection Connection { get; set; }

        #endregion

        #region Overriden Methods

        public override ResultCode CalculateValue(Quaberia.Core.Task parentTask, ILog log, Boolean taskDebugLoggingEnabled)
        {
            var result = ResultCode.Success;

            // GetTempFileName creates an empty uniquely named file; the query's XML lands there
            // and the finally block deletes it on every exit path.
            var filePath = Path.GetTempFileName();

            try
            {
            // Set up the Query module.
            var soql = new SalesforceQuery();
            soql.Parent = parentTask.Parent;
            soql.ConnectionPointer = new ConnectionPointer<SalesforceOAuthConnection>(this.Connection);
            soql.OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, filePath);
            soql.Query = this.Query;
            soql.DebugLoggingEnabled = taskDebugLoggingEnabled;

            // Query is rebuilt on this read, so for elements that embed DateTime.Now the logged
            // text can differ slightly from the one sent.
            log.Debug(string.Format("Running query for the '{0}' element: {1}", this.Title, this.Query), LogLevelEnum.Task);

            soql.Run(new NullProgress(), log, new QuaberiaObject());

            result = soql.LastResult;

            if (soql.Success)
            {
                // Read in the output XML from SOQL.
                var doc = new XmlDocument();
                doc.Load(filePath);

                // Load the namespace manager.
                var nsMgr = new XmlNamespaceManager(doc.NameTable);
                // Maps xsi for prefixed XPath use; the unprefixed /QueryResult/records path
                // matches only elements that are in no namespace.
                nsMgr.AddNamespace("xsi", "http://www.w3.org/2001/XMLSchema-instance");

                // Select all record nodes.
                var records = doc.SelectNodes("/QueryResult/records", nsMgr);

                // An empty result set is returned as Fail rather than read as zero; otherwise only
                // the first records node is used, and the return from inside try still runs the
                // finally that deletes the file.
                if (records.Count == 0)
                {
                    log.Error("The query did not return any results.");
                    return ResultCode.Fail;
                }

                // Get the single record that we care about.
                var record = records[0];

                // Process the node!
                this.ProcessResult(record, nsMgr);
            }
            }
            finally
            {
                System.IO.File.Delete(filePath);
            }

            return result;
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Returns the number held in the child that xPath selects under parent. Example: a
        /// recordCount child with text 42 yields 42.0; one marked xsi:nil true yields 0; text that
        /// does not parse, or no matching child, throws.
        /// </summary>
        protected Double GetElementValue(XmlNode parent, String xPath, XmlNamespaceManager nsMgr)
        {
            var element = parent.SelectSingleNode(xPath, nsMgr);

            if (element != null)
            {
                // Find the isnull attribute.
                var isNullAttribute = element.Attributes["xsi:nil"];

                // The attribute is found by its written name, so it counts only when the response
                // uses the xsi prefix, and only the exact value true means null.
                if (isNullAttribute != null && isNullAttribute.Value == "true")
                {
                    return 0;
                }

                Double localValue = 0;

                if (Double.TryParse(element.InnerText, out localValue))
                {
                    return localValue;
                }
                else
                {
                    throw new Exception(String.Format("The query returned '{0}', which could not be interpreted as a number.", element.InnerText));
                }
            }
            else
            {
                throw new Exception(String.Format("The child element {0} was not found in the result of the query.", xPath));
            }
        }

        #endregion
    }
}
