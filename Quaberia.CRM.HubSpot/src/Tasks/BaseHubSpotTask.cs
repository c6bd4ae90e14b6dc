/*
 * Runs a HubSpot task against its selected connection. RunInternal creates a fresh XML serializer
 * and writer settings for the run, resolves and connects the selected connection, builds an API
 * client, and then passes control to the subclass's RunHubSpotInternal. Every failure sets
 * LastResult to Fail. A ConnectionException also sends an email report. The serializer and writer
 * settings are non-null only while a run is in progress, so subclasses should use them only inside
 * RunHubSpotInternal. WriteStartList opens the root element that serialized HubSpotObject items
 * are written under.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml;
using System.Xml.Serialization;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Editors;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.CRM.HubSpot.Api;
using Quaberia.CRM.HubSpot.Model;
using Quaberia.CRM.HubSpot.Objects;

namespace Quaberia.CRM.HubSpot.Tasks
{
    [SystemAttribute("CRM", "HubSpot")]
    public abstract class BaseHubSpotTask : Task, ILicense
    {
        /// <summary>
        /// Assigned only after a successful connect and not cleared in the finally block, so it
        /// keeps the client from the last successful run.
        /// </summary>
        protected HubSpotApiClient ApiClient { get; private set; }

        [Category("Connection Settings")]
        [DisplayName("HubSpot Connection")]
        [Description("The connection details for HubSpot.")]
        [Editor(typeof(ConnectionTypeEditor<HubSpotConnection>), typeof(UITypeEditor))]
        public ConnectionPointer<HubSpotConnection> ConnectionPointer { get; set; }

        protected HubSpotConnection Connection { get; private set; }

        protected XmlSerializer HubSpotObjectSerializer { get; private set; }

        protected XmlWriterSettings XmlWriterSettings { get; private set; }

        public BaseHubSpotTask()
        {
            ConnectionPointer = new ConnectionPointer<HubSpotConnection>();
        }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            var output = new QuaberiaObject();

            try
            {
                // Built for each run and set back to null in finally, so it exists only during
                // RunHubSpotInternal.
                HubSpotObjectSerializer = new XmlSerializer(typeof(HubSpotObject));
                // With CloseOutput, disposing the writer also closes the stream under it. With
                // CheckCharacters off, characters that are invalid in XML are written without an
                // exception.
                XmlWriterSettings = new XmlWriterSettings
                {
                    Indent = true,
                    Encoding = RunTime.DefaultEncoding,
                    CloseOutput = true,
                    CheckCharacters = false
                };

                Connection = ConnectionPointer.GetConnection(Parent.ConnectionService);

                if (Connection != null)
                {
                    // A failed Connect sets Fail without any log message from this method.
                    if (Connection.Connect(PersistentConnectionService.Instance, Parent.Log))
                    {
                        ApiClient = new HubSpotApiClient(Connection)
                        {
                            SaveAPIDataToFile = DebugLoggingEnabled
                        };

                        // The subclass result replaces output only here, so every failure path
                        // returns the empty QuaberiaObject created above.
                        output = RunHubSpotInternal(progress, log, input);
                    }
                    else
                    {
                        LastResult = ResultCode.Fail;
                    }
                }
                else
                {
                    log.Error(string.Format("No connection to {0} has been selected in the task settings.", "HubSpot"));
                    LastResult = ResultCode.Fail;
                }
            }
            catch (ConnectionException ex)
            {
                log.Error(ex);
                // A connection failure is logged, and a failure report is also emailed for the
                // parent workflow.
                EmailReportHelper.SendConnectionFailureReport(ex, Parent, log);
                LastResult = ResultCode.Fail;
            }
            catch (Exception ex)
            {
                log.Error(ex);
                LastResult = ResultCode.Fail;
            }
            finally
            {
                HubSpotObjectSerializer = null;
                XmlWriterSettings = null;
            }

            // Both catch blocks swallow their exceptions, so progress is completed on every path,
            // failures included.
            progress.Complete();

            return output;
        }

        protected abstract QuaberiaObject RunHubSpotInternal(IProgress progress, ILog log, QuaberiaObject input);

        /// <summary>
        /// Leaves the root element open with the xsi and xsd prefixes declared. The caller writes
        /// the items and closes the element.
        /// </summary>
        protected void WriteStartList(XmlWriter xmlWriter)
        {
            xmlWriter.WriteStartElement("HubSpotObjects");
            xmlWriter.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
            xmlWriter.WriteAttributeString("xmlns", "xsd", null, "http://www.w3.org/2001/XMLSchema");
        }
    }
}
