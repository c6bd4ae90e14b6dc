/*
 * Provides the shared run sequence for all SparkLayer tasks. RunInternal resolves and opens the
 * selected connection, builds an API client on it and calls the subclass's RunSparkLayerInternal
 * between the Initialise and Deinitialise hooks. It turns each failure into a result code instead
 * of letting it escape. It also supplies helpers that name and open the pluralised XML list root
 * used by the import files.
 */
using System;
using System.ComponentModel;
using System.Data.Entity.Design.PluralizationServices;
using System.Drawing.Design;
using System.Globalization;
using System.Xml;
using Quaberia.Common.Serialization;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Editors;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.SparkLayer.Api;
using Quaberia.Ecommerce.SparkLayer.Model;
using Quaberia.Ecommerce.SparkLayer.Objects;

namespace Quaberia.Ecommerce.SparkLayer.Tasks
{
    [SystemAttribute("Ecommerce", "SparkLayer")]
    public abstract class BaseSparkLayerTask : Core.Task, ILicense
    {
        [Category("Connection Settings")]
        [DisplayName("SparkLayer Connection")]
        [Description("The connection details for SparkLayer")]
        [Editor(typeof(ConnectionTypeEditor<SparkLayerConnection>), typeof(UITypeEditor))]
        public ConnectionPointer<SparkLayerConnection> ConnectionPointer { get; set; }

        /// <summary>
        /// Connection and ApiClient are set fresh on each run in RunInternal, and subclasses may
        /// use them only from Initialise onward.
        /// </summary>
        protected SparkLayerConnection Connection { get; private set; }

        protected SparkLayerApiClient ApiClient { get; private set; }

        public BaseSparkLayerTask()
        {
            ConnectionPointer = new ConnectionPointer<SparkLayerConnection>();
        }

        /// <summary>
        /// Every outcome sets LastResult: ConnectionFailed for connection problems and Fail for missing
        /// settings or any other exception. Progress is always marked complete.
        /// </summary>
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            var result = new QuaberiaObject();

            try
            {
                // A null return means no connection is selected in the task settings, which is
                // reported as a Fail rather than a connection failure.
                Connection = ConnectionPointer.GetConnection(Parent.ConnectionService);

                if (Connection != null)
                {
                    if (Connection.Connect(PersistentConnectionService.Instance, Parent.Log))
                    {
                        // The client is built only after Connect succeeds, so Initialise and the
                        // subclass run always see a working ApiClient.
                        ApiClient = new SparkLayerApiClient(Connection);
                        Initialise();
                        result = RunSparkLayerInternal(progress, log, input);
                    }
                    else
                    {
                        LastResult = ResultCode.ConnectionFailed;
                    }
                }
                else
                {
                    log.Error(string.Format("No connection to {0} has been selected in the task settings.", "SparkLayer"));
                    LastResult = ResultCode.Fail;
                }
            }
            catch (ConnectionException connectionException)
            {
                log.Error(connectionException);
                // Only connection errors trigger the email report. Every other exception is only
                // logged.
                EmailReportHelper.SendConnectionFailureReport(connectionException, Parent, log);
                LastResult = ResultCode.ConnectionFailed;
            }
            catch (Exception ex)
            {
                log.Error(ex);
                LastResult = ResultCode.Fail;
            }
            finally
            {
                // Deinitialise runs on every path, including when Initialise never ran, so
                // overrides must cope with state that was never set up.
                Deinitialise();
            }

            progress.Complete();

            return result;
        }

        protected abstract QuaberiaObject RunSparkLayerInternal(IProgress progress, ILog log, QuaberiaObject input);

        protected virtual void Initialise()
        {
        }

        protected virtual void Deinitialise()
        {
        }

        /// <summary>
        /// Declares the xsi and xsd namespace prefixes on the list root, matching the declarations
        /// XmlSerializer puts on a root element it writes itself.
        /// </summary>
        protected void WriteStartList(XmlWriter xmlWriter, Type type)
        {
            xmlWriter.WriteStartElement(GetListRootElement(type));
            xmlWriter.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
            xmlWriter.WriteAttributeString("xmlns", "xsd", null, "http://www.w3.org/2001/XMLSchema");
        }

        /// <summary>
        /// Uses British English pluralisation of the type's short name, for example PriceList
        /// becomes PriceLists. Both reading the input file and writing the list roots use this
        /// name, so an override changes both.
        /// </summary>
        protected virtual string GetListRootElement(Type type)
        {
            var rootElement = type.Name;
            var pluraliser = PluralizationService.CreateService(new CultureInfo("en-gb"));
            return pluraliser.Pluralize(rootElement);
        }
    }
}
