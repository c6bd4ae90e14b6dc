/*
 * Provides the shared run wrapper for the carrier tasks. It resolves the selected connection,
 * checks it, builds an API client, then hands off to the subclass's RunDhlExpressInternal.
 * Connection and Client are set only inside RunInternal, so subclasses can rely on them only
 * during that call. The XML helpers open list documents whose root element is the plural of a
 * record type's name.
 */
using System;
using System.ComponentModel;
using System.Data.Entity.Design.PluralizationServices;
using System.Drawing.Design;
using System.Globalization;
using System.Xml;
using System.Xml.Serialization;
using RestSharp;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Editors;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.SAAS.DhlExpress.Api;
using Quaberia.SAAS.DhlExpress.Objects;

namespace Quaberia.SAAS.DhlExpress.Tasks
{
    [SystemAttribute("Third Party Logistics", "DHL Express")]
    public abstract class BaseDhlExpressTask : Task, ILicense
    {
        #region Properties

        [Category("Connection Settings")]
        [DisplayName("DHL Express Connection")]
        [Description("The connection details for DHL Express")]
        [Editor(typeof(ConnectionTypeEditor<DhlExpressConnection>), typeof(UITypeEditor))]
        public ConnectionPointer<DhlExpressConnection> ConnectionPointer { get; set; }

        /// <summary>
        /// Replaced on every run; stays null until a run first resolves a connection.
        /// </summary>
        protected DhlExpressConnection Connection { get; private set; }

        protected DhlExpressApiClient Client { get; private set; }

        #endregion

        #region Constructors

        public BaseDhlExpressTask()
        {
            ConnectionPointer = new ConnectionPointer<DhlExpressConnection>();
        }

        #endregion

        #region Task Members

        /// <summary>
        /// Any failure becomes a LastResult code rather than an exception, and progress is always
        /// completed. On a failure the returned object is an empty QuaberiaObject.
        /// </summary>
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            QuaberiaObject result = new QuaberiaObject();

            try
            {
                // Resolved afresh on every run through the parent's connection service; a null
                // result means no connection was selected.
                Connection = ConnectionPointer.GetConnection(Parent.ConnectionService);

                if (Connection != null)
                {
                    if (Connection.IsValid())
                    {
                        // The client is built only after IsValid passes, so the subclass run is
                        // never reached with empty credentials.
                        Client = new DhlExpressApiClient(Connection);
                        result = RunDhlExpressInternal(progress, log, input);
                    }
                    else
                    {
                        log.Error("The DHL Express connection is invalid. Please ensure both a API Username and API Password are provided.");
                        LastResult = ResultCode.Fail;
                    }
                }
                else
                {
                    log.Error($"No connection to {"DHL Express"} has been selected in the task settings.");
                    LastResult = ResultCode.Fail;
                }
            }
            catch (ConnectionException ex)
            {
                log.Error(ex);
                // Connection failures, including those rethrown by the import and export loops,
                // also send a failure report before the task is marked failed.
                EmailReportHelper.SendConnectionFailureReport(ex, Parent, log);
                LastResult = ResultCode.Fail;
            }
            catch (Exception ex)
            {
                log.Error(ex);
                LastResult = ResultCode.Fail;
            }

            // Reached after success and after every handled failure, so the progress display
            // always finishes.
            progress.Complete();

            return result;
        }

        protected abstract QuaberiaObject RunDhlExpressInternal(IProgress progress, ILog log, QuaberiaObject input);

        #endregion
        
        #region XML
        
        /// <summary>
        /// Opens the root element and declares the xsi and xsd prefixes. The caller writes the
        /// records and must close the element or end the document.
        /// </summary>
        protected void WriteStartList(XmlWriter xmlWriter, Type type)
        {
            xmlWriter.WriteStartElement(GetListRootElement(type));
            xmlWriter.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
            xmlWriter.WriteAttributeString("xmlns", "xsd", null, "http://www.w3.org/2001/XMLSchema");
        }
        
        /// <summary>
        /// Example: a type named Shipment gives Shipments and Invoice gives Invoices under British
        /// English rules. Subclasses may override this to use other names.
        /// </summary>
        protected virtual string GetListRootElement(Type type)
        {
            var recordName = type.Name;
            var pluralizationService = PluralizationService.CreateService(new CultureInfo("en-gb"));
            return pluralizationService.Pluralize(recordName);
        }

        #endregion
    }
}
