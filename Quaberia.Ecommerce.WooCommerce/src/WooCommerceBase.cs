/*
 * Wraps every WooCommerce task run: it resolves the task's stored connection, opens an API client
 * and hands control to the subclass's RunWooCommerceInternal. A connection exception or any other
 * exception is logged and turns the result into Fail instead of escaping the run. The API client
 * exists only for the length of one run. WriteStartList opens the XML wrapper that the download
 * and upload subclasses write their records into.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Serialization;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Editors;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using static Quaberia.Core.RunTime;
using Quaberia.Ecommerce.WooCommerce.ApiClient;
using Quaberia.Ecommerce.WooCommerce.ApiClient.Objects;
using Quaberia.Ecommerce.WooCommerce.Settings;
using RestSharp;

namespace Quaberia.Ecommerce.WooCommerce
{
    [System("Ecommerce", "WooCommerce", "Version 2.2+")]
    public abstract class WooCommerceBase : Core.Task, ILicense, IConvertableConnectionTask<WooCommerceConnection>
    {
        /// <summary>
        /// Set in RunInternal just before the subclass runs and reset to null afterwards, so
        /// subclasses can use it only from RunWooCommerceInternal.
        /// </summary>
        protected WooCommerceApiClient ApiClient { get; private set; }

        #region Properties

        [Category("Connection Settings")]
        [DisplayName("WooCommerce Connection")]
        [Description("The connection details for WooCommerce.")]
        [Editor(typeof(ConnectionTypeEditor<WooCommerceConnection>), typeof(System.Drawing.Design.UITypeEditor))]
        public ConnectionPointer<WooCommerceConnection> ConnectionPointer { get; set; }

        #endregion

        public WooCommerceBase()
        {
            ConnectionPointer = new ConnectionPointer<WooCommerceConnection>();
        }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            QuaberiaObject returnObj = new QuaberiaObject();
            try
            {
                // A null connection means nothing is stored, and it is reported as a failure below
                // without any call to the API.
                WooCommerceConnection connection = ConnectionPointer.GetConnection(Parent.ConnectionService);
                if (connection != null)
                {
                    ApiClient = connection.Connect();
                    ApiClient.SaveAPIDataToFile = DebugLoggingEnabled;
                    returnObj = RunWooCommerceInternal(progress, log, input);
                }
                else
                {
                    Parent.Log.Error(
                        "There is no WooCommerce connection stored in the task.");
                    LastResult = ResultCode.Fail;
                }
            }
            catch (ConnectionException ex)
            {
                // Connection failures also send an email report. This catch has to stay ahead of
                // the general one, which would otherwise take them.
                log.Error(new Exception($"An error occurred while attempting to connect to WooCommerce." + " " + ex.Message,ex));
                EmailReportHelper.SendConnectionFailureReport(ex, Parent, log);
                LastResult = ResultCode.Fail;
            }
            catch (Exception ex)
            {
                log.Error(ex);
                LastResult = ResultCode.Fail;
            }


            // Reached after success and after either catch, so the client never outlives the run.
            // On failure the empty object created at the start is returned.
            ApiClient = null;
            progress.Complete();
            return returnObj;
        }

        protected abstract QuaberiaObject RunWooCommerceInternal(IProgress progress, ILog log, QuaberiaObject input);

        protected void WriteStartList(XmlWriter xmlWriter, System.Type type)
        {
            // Opens two nested elements, the list type's name and then the resource name, and
            // declares the xsi and xsd prefixes on the outer one. Callers close both with
            // WriteEndDocument, which ends all open elements.
            xmlWriter.WriteStartElement(type.Name);
            xmlWriter.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
            xmlWriter.WriteAttributeString("xmlns", "xsd", null, "http://www.w3.org/2001/XMLSchema");
            xmlWriter.WriteStartElement(GetResource());
        }

        /// <summary>
        /// The resource path is used both as the request resource and as the inner XML element
        /// name.
        /// </summary>
        protected abstract string GetResource();
    }
}
