/*
 * Base for the Magento 2 tasks. RunInternal resolves the selected connection, builds an API client
 * bound to the store code, calls the Initialise hook and then the subclass's RunMagentoInternal.
 * Failures become result codes instead of escaping, and connection errors also send an email
 * report. The API client lives only for one run. Helper methods write the root element that
 * download tasks use for their XML output.
 */
using RestSharp.Authenticators;
using System;
using Quaberia.Core.Connections;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.MagentoV2.ApiClient;
using Quaberia.Ecommerce.MagentoV2.Objects;
using ComponentModel = System.ComponentModel;
using Designer = System.ComponentModel.Design;
using Drawing = System.Drawing;
using Editors = Quaberia.Core.Editors;
using TypeConverter = Quaberia.Ecommerce.MagentoV2.TypeConverters;
using System.Xml.Serialization;
using Quaberia.Ecommerce.MagentoV2.Interfaces;
using System.Xml;
using Quaberia.Core.Helpers;

namespace Quaberia.Ecommerce.MagentoV2.Tasks
{
    [Core.Attributes.System("Ecommerce", "Magento", "Version 2")]
    public abstract class BaseMagentoV2Task : Core.Task, ILicense
    {
        [ComponentModel.Category("Connection Settings")]
        [ComponentModel.DisplayName("Magento Connection")]
        [ComponentModel.Description("The connection details for Magento.")]
        [ComponentModel.Editor(typeof(Editors.ConnectionTypeEditor<MagentoV2Connection>), typeof(Drawing.Design.UITypeEditor))]
        public ConnectionPointer<MagentoV2Connection> ConnectionPointer { get; set; }

        [ComponentModel.DisplayName("Store View Code")]
        [ComponentModel.Description("The Magento store view code to perform the API calls against.")]
        public virtual QuaberiaObject StoreCode { get; set; }

        /// <summary>
        /// Set at the start of each run and cleared at its end, so it is usable only within
        /// Initialise and RunMagentoInternal.
        /// </summary>
        protected MagentoV2ApiClient ApiClient { get; private set; }
        private MagentoV2Connection Connection { get; set; }

        public BaseMagentoV2Task()
        {
            ConnectionPointer = new ConnectionPointer<MagentoV2Connection>();
            StoreCode = new QuaberiaObject(QuaberiaObjectType.StaticValue);
        }

        protected virtual void Initialise()
        {

        }

        protected abstract QuaberiaObject RunMagentoInternal(IProgress progress, ILog log, QuaberiaObject input);

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            QuaberiaObject result = new QuaberiaObject();

            try
            {
                // A null connection is logged through Parent.Log and reported as ConnectionFailed,
                // and the subclass is never called.
                Connection = ConnectionPointer.GetConnection(Parent.ConnectionService);

                if (Connection is object)
                {
                    ApiClient = Connection.Connect();
                    // StoreCode reaches the client through the QuaberiaObject string cast.
                    // SaveAPIDataToFile follows DebugLoggingEnabled.
                    ApiClient.StoreCode = (string)StoreCode;
                    ApiClient.SaveAPIDataToFile = DebugLoggingEnabled;

                    // Initialise runs after the client is configured, so overrides can already
                    // make API calls.
                    Initialise();

                    result = RunMagentoInternal(progress, log, input);
                }
                else
                {
                    Parent.Log.Error("No connection to Magento has been selected in the task settings.");
                    LastResult = ResultCode.ConnectionFailed;
                }
            }
            catch (ConnectionException connectionException)
            {
                // ConnectionException is caught before the general handler. Besides logging, it
                // sends a connection failure report and sets ConnectionFailed.
                log.Error(connectionException);

                EmailReportHelper.SendConnectionFailureReport(connectionException, Parent, log);

                LastResult = ResultCode.ConnectionFailed;
            }
            catch (Exception exception)
            {
                // Any other exception, including API errors thrown during download paging, is
                // logged and sets Fail. In that case result stays the empty QuaberiaObject.
                log.Error(exception);
                LastResult = ResultCode.Fail;
            }

            // Runs after success and after every caught failure: it clears the client and marks
            // progress complete.
            ApiClient = null;
            progress.Complete();

            return result;
        }

        protected void WriteStartList(XmlWriter xmlWriter, Type type)
        {
            // Declares the xsi and xsd namespace prefixes on the root element, as XmlSerializer
            // does on the roots it writes.
            xmlWriter.WriteStartElement(GetRootElementName(type));
            xmlWriter.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
            xmlWriter.WriteAttributeString("xmlns", "xsd", null, "http://www.w3.org/2001/XMLSchema");
        }

        /// <summary>
        /// Uses the simple type name without its namespace: a type named Product yields
        /// ArrayOfProduct.
        /// </summary>
        protected string GetRootElementName(Type type)
        {
            return $"ArrayOf{type.Name}";
        }
    }
}
