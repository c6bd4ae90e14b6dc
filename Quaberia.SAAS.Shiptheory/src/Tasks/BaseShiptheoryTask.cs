/*
 * Common run logic for every Shiptheory task. RunInternal resolves the selected connection,
 * connects it and builds an API client, then calls the subclass hooks in the order Initialise,
 * RunShiptheoryInternal and, in a finally block, Deinitialise. Client exists only for one run and
 * is set back to null afterwards. Failures become a Fail result rather than propagating, and
 * connection failures also trigger an email report.
 */
using System;
using System.ComponentModel;
using System.Data.Entity.Design.PluralizationServices;
using System.Drawing.Design;
using System.Globalization;
using System.Xml;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Editors;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.SAAS.Shiptheory.Client;

namespace Quaberia.SAAS.Shiptheory.Tasks
{
    [SystemAttribute("Third Party Logistics", "Shiptheory")]
    public abstract class BaseShiptheoryTask : Task, ILicense
    {
        [Category("Connection Settings")]
        [DisplayName("Shiptheory Connection")]
        [Description("The connection details for Shiptheory")]
        [Editor(typeof(ConnectionTypeEditor<ShiptheoryConnection>), typeof(UITypeEditor))]
        public ConnectionPointer<ShiptheoryConnection> ConnectionPointer { get; set; }

        protected ShiptheoryConnection Connection { get; private set; }

        protected ShiptheoryApiClient Client { get; private set; }

        public BaseShiptheoryTask() : base()
        {
            ConnectionPointer = new ConnectionPointer<ShiptheoryConnection>();
        }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            var quaberiaObject = new QuaberiaObject();

            try
            {
                Connection = ConnectionPointer.GetConnection(Parent.ConnectionService);
                if (Connection == null)
                {
                    log.Error("No connection to Shiptheory has been selected in the task settings.");
                    LastResult = ResultCode.Fail;
                    // This return is inside the try, so the finally block still calls Deinitialise
                    // even though Initialise never ran; overrides must cope with that.
                    return quaberiaObject;
                }

                var connected = Connection.Connect(PersistentConnectionService.Instance, Parent.Log);
                if (!connected)
                {
                    LastResult = ResultCode.Fail;
                    return quaberiaObject;
                }

                Client = new ShiptheoryApiClient(Connection)
                {
                    SaveAPIDataToFile = DebugLoggingEnabled
                };

                Initialise();

                quaberiaObject = RunShiptheoryInternal(progress, log, input);
            }
            catch (ConnectionException ex)
            {
                log.Error(ex);
                // Connection exceptions end the run here with a failure report email, including
                // those the import base rethrows from a single record.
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
                Deinitialise();

                Client = null;
            }

            progress.Complete();
            return quaberiaObject;
        }

        protected virtual void Initialise()
        {
        }

        protected virtual void Deinitialise()
        {
        }

        protected abstract QuaberiaObject RunShiptheoryInternal(IProgress progress, ILog log, QuaberiaObject input);

        protected void WriteStartList(XmlWriter xmlWriter, Type type)
        {
            // Declares the standard xsi and xsd namespace prefixes once, on the list root that
            // wraps all serialized records.
            xmlWriter.WriteStartElement(GetListRootElement(type));
            xmlWriter.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
            xmlWriter.WriteAttributeString("xmlns", "xsd", null, "http://www.w3.org/2001/XMLSchema");
        }

        protected virtual string GetListRootElement(Type type)
        {
            var name = type.Name;
            // The list root is the type name pluralised with British English rules, for example
            // Shipment becomes Shipments. The import base deserializes with the same name, so
            // input files must use it.
            return PluralizationService.CreateService(new CultureInfo("en-gb")).Pluralize(name);
        }
    }
}
