/*
 * Base for DPD workflow tasks: it resolves the selected DPD connection, tests it, builds the API
 * client and then hands control to the subclass's RunDPDInternal. Log, Progress, Connection and
 * Client are stored in fields during RunInternal, so subclasses can rely on them only from inside
 * RunDPDInternal. Any failure before or during that call is logged and sets LastResult to Fail
 * instead of propagating. WriteStartList and RootElement help subclasses write XML lists whose
 * root name matches what the reader expects.
 */
using RestSharp;
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml;
using System.Xml.Serialization;

using Quaberia.SAAS.DPD.Enums;
using Quaberia.SAAS.DPD.APIClient.Objects;
using Quaberia.SAAS.DPD.APIClient;
using Quaberia.SAAS.DPD.APIClient.Objects.ShipmentObjects;
using Quaberia.SAAS.DPD.Objects;
using Quaberia.SAAS.DPD.OptionProviders;
using Quaberia.SAAS.DPD.Properties;

using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Editors;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

using Quaberia.Common.Serialization;

namespace Quaberia.SAAS.DPD.Tasks
{
    [SystemAttribute("Third Party Logistics", "DPD")]
    public abstract class BaseDPDTask : Task, ILicense
    {
        protected DPDConnection Connection;
        protected DPDAPIClient Client;

        protected ILog Log;
        protected IProgress Progress;

        [Category("Connection Settings")]
        [DisplayName("Connection")]
        [Description("Connection")]
        [Editor(typeof(ConnectionTypeEditor<DPDConnection>), typeof(UITypeEditor))]
        public ConnectionPointer<DPDConnection> ConnectionPointer { get; set; }
        
        public BaseDPDTask()
            : base()
        {
            ConnectionPointer = new ConnectionPointer<DPDConnection>();
        }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            QuaberiaObject returnObject = new QuaberiaObject();

            // Set before anything else so that both the failure branches below and RunDPDInternal
            // can use them.
            Log = log;
            Progress = progress;

            try
            {
                Connection = ConnectionPointer.GetConnection(Parent.ConnectionService);

                if (Connection != null)
                {
                    string errorMessage;

                    if (Connection.TestConnection(out errorMessage))
                    {
                        Client = new DPDAPIClient(Connection);
                        // API traffic is saved to file only when the task's debug logging is on.
                        Client.SaveAPIDataToFile = DebugLoggingEnabled;
                        // Only reached after a passing connection test, so the subclass can rely
                        // on Client being set.
                        returnObject = RunDPDInternal();
                    }
                    else
                    {
                        Log.Error(errorMessage);
                        EmailReportHelper.SendConnectionFailureReport(Connection, errorMessage, Parent, Log);
                        LastResult = ResultCode.Fail;
                    }
                }
                else
                {
                    Log.Error(string.Format("No connection to {0} has been selected in the task settings.", "DPD"));
                    LastResult = ResultCode.Fail;
                }
            }
            catch (ConnectionException x)
            {
                Log.Error(x);
                EmailReportHelper.SendConnectionFailureReport(x, Parent, Log);
                LastResult = ResultCode.Fail;
            }
            catch (Exception x)
            {
                Log.Error(x);
                LastResult = ResultCode.Fail;
            }

            return returnObject;
        }

        /// <summary>
        /// Opens the list's root element and declares the xsi and xsd prefixes on it; the caller
        /// must write the matching end element after the items.
        /// </summary>
        protected void WriteStartList<T>(XmlWriter xmlWriter)
        {
            xmlWriter.WriteStartElement(RootElement<T>());
            xmlWriter.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
            xmlWriter.WriteAttributeString("xmlns", "xsd", null, "http://www.w3.org/2001/XMLSchema");
        }

        protected string RootElement<T>()
        {
            return SerializeHelper.PluralizeRootElement<T>();
        }

        protected abstract QuaberiaObject RunDPDInternal();
    }
}
