/*
 * Provides the common run wrapper for BigCommerce tasks: RunInternal resolves the selected
 * BigCommerceV3Connection, builds an API client and a LinkedResourceHelper on it, and calls the
 * subclass's RunBigCommerceInternal. Exceptions are turned into result codes instead of escaping,
 * with connection failures also triggering an email report, and progress is marked complete on
 * every path. WriteStartList and GetRootElementName give export and import files a root element
 * named after the pluralised record type, so files written by one task can be read by another.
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
using Quaberia.Ecommerce.BigCommerceV3.ApiClient;
using Quaberia.Ecommerce.BigCommerceV3.Helpers;

namespace Quaberia.Ecommerce.BigCommerceV3.Tasks
{
    /// <summary>
    /// The base class for all BigCommerce tasks
    /// </summary>
    [SerializableAttribute]
    [SystemAttribute("Ecommerce", Consts.ConnectorName)]
    public abstract class BaseBigCommerceTask : Quaberia.Core.Task, ILicense
    {
        /// <summary>
        /// When overridden, performs the specific execution function for this task.
        /// </summary>
        /// <param name="progress">The progress object to update task progress</param>
        /// <param name="log">The log to log messages to</param>
        /// <param name="input">The input passed to this task</param>
        /// <returns></returns>
        protected abstract QuaberiaObject RunBigCommerceInternal(IProgress progress, ILog log, QuaberiaObject input);
        /// <summary>
        /// The API resource path the subclass reads from or writes to, typically one of the
        /// Consts.Api values.
        /// </summary>
        protected abstract string GetResource();

        [Category(Consts.Categories.BigCommerceSettings)]
        [DisplayName("Connection")]
        [Description("The connection to use when utilising this connector.")]
        [Editor(typeof(ConnectionTypeEditor<BigCommerceV3Connection>), typeof(UITypeEditor))]
        public ConnectionPointer<BigCommerceV3Connection> ConnectionPointer { get; set; }

        /// <summary>
        /// Per-run state; RunInternal assigns it just before RunBigCommerceInternal, so subclasses
        /// may only use it inside that call.
        /// </summary>
        protected BigCommerceApiClient Client { get; private set; }
        protected LinkedResourceHelper LinkedResourceHelper { get; private set; }

        public BaseBigCommerceTask()
        {
            // Starts with an empty pointer; when no connection is chosen, GetConnection returns
            // null and RunInternal logs an error instead of running.
            this.ConnectionPointer = new ConnectionPointer<BigCommerceV3Connection>();
        }

        /// <summary>
        /// Executes the task and handles common error processing
        /// </summary>
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            var returnFile = new QuaberiaObject();

            try
            {
                var connection = this.ConnectionPointer.GetConnection(this.Parent.ConnectionService);
                if (connection != null)
                {
                    // DebugLoggingEnabled on the task switches the client's SaveAPIDataToFile
                    // option for this run.
                    this.Client = new BigCommerceApiClient(connection)
                    {
                        SaveAPIDataToFile = this.DebugLoggingEnabled
                    };

                    // The helper is built on the same client, so it shares the connection and
                    // debug setting.
                    this.LinkedResourceHelper = new LinkedResourceHelper(Client);

                    returnFile = this.RunBigCommerceInternal(progress, log, input);

                    this.Client = null;
                }
                else
                {
                    log.Error(string.Format("No connection to {0} has been selected in the task settings.", Consts.ConnectorName));
                    // No exception is raised here, so progress still completes and an empty
                    // QuaberiaObject is returned.
                    this.LastResult = ResultCode.Fail;
                }
            }
            catch (ConnectionException ex)
            {
                // ConnectionException is caught before the general handler because it is more
                // specific; import tasks rethrow it so that it lands here and yields
                // ConnectionFailed rather than Fail.
                log.Error(ex);
                Quaberia.Core.Helpers.EmailReportHelper.SendConnectionFailureReport(ex, Parent, log);
                this.LastResult = ResultCode.ConnectionFailed;
            }
            catch (Exception ex)
            {
                // returnFile stays the empty object created above, since the assignment from
                // RunBigCommerceInternal never completed.
                log.Error(ex);
                this.LastResult = ResultCode.Fail;
            }

            progress.Complete();

            return returnFile;
        }

        protected void WriteStartList(XmlWriter xmlWriter, Type type)
        {
            xmlWriter.WriteStartElement(this.GetRootElementName(type));
            xmlWriter.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
            xmlWriter.WriteAttributeString("xmlns", "xsd", null, "http://www.w3.org/2001/XMLSchema");
        }

        protected string GetRootElementName(Type type)
        {
            // The whole type name is lowercased and then pluralised with en-GB rules: Order gives
            // "orders", Category gives "categories", and OrderStatus gives "orderstatuses".
            return PluralizationService.CreateService(new CultureInfo("en-GB")).Pluralize(type.Name.ToLower());
        }
    }
}
