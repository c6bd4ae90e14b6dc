/*
 * Base for the StoreFeeder workflow tasks. RunInternal resolves the selected connection and
 * connects it. It then calls Initialise, creates a fresh Client and an XmlSerializer for the model
 * type, and hands over to RunStoreFeederInternal. Connection problems set LastResult to
 * ConnectionFailed, and other exceptions set it to Fail; connection exceptions also trigger an
 * email report. Deinitialise and progress completion run in a finally block on every path. Client
 * and XmlSerializer are set just before RunStoreFeederInternal runs, so only that method and code
 * called from it can rely on them.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Data.Entity.Design.PluralizationServices;
using System.Globalization;

using Quaberia.Core;
using Quaberia.Core.Editors;
using Quaberia.Core.Objects;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Helpers;
using Quaberia.Ecommerce.StoreFeeder.API;
using Quaberia.Ecommerce.StoreFeeder.Model;
using System.ComponentModel;
using System.Drawing.Design;

namespace Quaberia.Ecommerce.StoreFeeder.Tasks
{
    [System("Ecommerce", "StoreFeeder")]
    public abstract class BaseStoreFeederTask<TStoreFeederModel> : Core.Task, ILicense
    {
        #region Properties

        [Category("Connection Settings")]
        [DisplayName("Connection")]
        [Description("The connection to use when utilising this connector.")]
        [Editor(typeof(ConnectionTypeEditor<StoreFeederConnection>), typeof(UITypeEditor))]
        public ConnectionPointer<StoreFeederConnection> ConnectionPointer { get; set; }

        /// <summary>
        /// Creating the pointer here lets RunInternal call GetConnection without a null check.
        /// </summary>
        public BaseStoreFeederTask()
        {
            ConnectionPointer = new ConnectionPointer<StoreFeederConnection>();
        }

        /// <summary>
        /// Replaced on every successful run. It is null before the first one and is not set when
        /// the connection fails.
        /// </summary>
        protected StoreFeederClient Client { get; private set; }

        protected XmlSerializer XmlSerializer { get; private set; }

        /// <summary>
        /// Returns a new settings object on each access, so a caller that changes it does not
        /// affect others. CloseOutput makes disposing the writer close the underlying stream.
        /// CheckCharacters off lets characters that are invalid in XML be written without an
        /// exception.
        /// </summary>
        protected XmlWriterSettings XmlWriterSettings
        {
            get
            {
                var settings = new XmlWriterSettings
                {
                    Indent = true,
                    Encoding = RunTime.DefaultEncoding,
                    CloseOutput = true,
                    CheckCharacters = false
                };

                return settings;
            }
        }

        #endregion

        #region Virtual Methods

        /// <summary>
        /// Called from the finally block even when Initialise never ran, for example after a failed
        /// connect. Overrides must cope with that.
        /// </summary>
        protected virtual void Deinitialise()
        {
            // Intentionally left blank
        }

        /// <summary>
        /// Lower-cases the type name, so "Warehouse" becomes "warehouse". Multi-word models
        /// override this, because "OrderStatus" would become "orderstatus".
        /// </summary>
        protected virtual string GetFriendlyTypeName()
        {
            return typeof(TStoreFeederModel).Name.ToLower();
        }

        protected virtual string GetRootElementName()
        {
            // Pluralises by English rules, so "Warehouse" becomes "Warehouses" for the root
            // element.
            return PluralizationService.CreateService(CultureInfo.GetCultureInfo("en")).Pluralize(typeof(TStoreFeederModel).Name);
        }

        protected virtual void Initialise()
        {
            // Intentionally left blank
        }

        /// <summary>
        /// Opens the root element and declares the xsi and xsd prefixes on it. The element is left
        /// open for the records, and a matching end element must be written afterwards.
        /// </summary>
        protected virtual void WriteStartList(XmlWriter xmlWriter)
        {
            xmlWriter.WriteStartElement(GetRootElementName());
            xmlWriter.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
            xmlWriter.WriteAttributeString("xmlns", "xsd", null, "http://www.w3.org/2001/XMLSchema");
        }

        #endregion

        #region Abstract Methods

        protected abstract string Resource { get; }

        protected abstract string GetFriendlyIdentifier(TStoreFeederModel record);

        protected abstract QuaberiaObject RunStoreFeederInternal();

        #endregion

        #region Overridden Methods

        /// <summary>
        /// Starts from an empty object, so every failure path returns an empty result instead of
        /// null.
        /// </summary>
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            var response = new QuaberiaObject();

            try
            {
                var connection = ConnectionPointer.GetConnection(Parent.ConnectionService);

                if (connection != null)
                {
                    // Connect gets the log, so this branch only records the result code.
                    if (connection.Connect(PersistentConnectionService.Instance, log))
                    {
                        // Initialise runs before Client and XmlSerializer are assigned, so
                        // overrides must not use either.
                        Initialise();

                        // Saving raw API data to file follows the task's debug logging switch.
                        Client = new StoreFeederClient(connection)
                        {
                            SaveAPIDataToFile = DebugLoggingEnabled
                        };

                        XmlSerializer = new XmlSerializer(typeof(TStoreFeederModel));

                        response = RunStoreFeederInternal();
                    }
                    else
                    {
                        LastResult = ResultCode.ConnectionFailed;
                    }

                }
                else
                {
                    // nameof(StoreFeeder) evaluates to the namespace name "StoreFeeder".
                    log.Error($"No connection to {nameof(StoreFeeder)} has been selected in the task settings.");

                    LastResult = ResultCode.ConnectionFailed;
                }
            }
            catch (ConnectionException connectionException)
            {
                log.Error(connectionException);

                EmailReportHelper.SendConnectionFailureReport(connectionException, Parent, log);

                LastResult = ResultCode.ConnectionFailed;
            }
            catch (Exception exception)
            {
                log.Error(exception);

                LastResult = ResultCode.Fail;
            }
            finally
            {
                Deinitialise();

                progress.Complete();
            }

            return response;
        }

        #endregion
    }
}
