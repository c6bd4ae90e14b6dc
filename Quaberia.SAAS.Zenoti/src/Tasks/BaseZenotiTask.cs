/*
 * Base for tasks that call the API. RunInternal resolves the selected connection, connects it,
 * builds an API client and then hands control to the subclass's RunZenotiInternal. Connection
 * failures are logged, reported by email and recorded as ConnectionFailed. Other exceptions are
 * logged and recorded as Fail, so errors end the run with a result code instead of propagating.
 * WriteStartList and GetListRootElement name the XML root after the record type in plural form.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Drawing.Design;

using Quaberia.Core.Attributes;
using Quaberia.Core.Objects;
using Quaberia.Core;
using Quaberia.Core.Interfaces;
using System.Xml;
using System.Xml.Serialization;
using System.Globalization;
using Quaberia.Core.Extensions;
using Quaberia.Core.Connections;
using Quaberia.Core.Editors;
using Quaberia.SAAS.Zenoti.Api;
using Quaberia.SAAS.Zenoti.Objects;

#endregion

namespace Quaberia.SAAS.Zenoti.Tasks
{
    #region Attributes

    [SystemAttribute("Other", "Zenoti")]
    #endregion
    public abstract class BaseZenotiTask : Quaberia.Core.Task, Core.Interfaces.ILicense
    {
        #region Constructors

#pragma warning disable CA1062 // Validate arguments of public methods
        public BaseZenotiTask()
        {
            ConnectionPointer = new ConnectionPointer<ZenotiConnection>();
        }
#pragma warning restore CA1062 // Validate arguments of public methods
        #endregion

        #region Properties

        [Category("Connection Settings")]
        [DisplayName("Zenoti Connection")]
        [Description(@"The connection details for Zenoti")]
        [Editor(typeof(ConnectionTypeEditor<ZenotiConnection>), typeof(UITypeEditor))]
        public ConnectionPointer<ZenotiConnection> ConnectionPointer { get; set; }

        protected ZenotiConnection Connection { get; private set; }
        protected ZenotiApiClient Client { get; private set; }

        #endregion

        #region Functions

        protected override QuaberiaObject RunInternal(Core.Interfaces.IProgress progress, Core.Interfaces.ILog log, QuaberiaObject input)
        {
            QuaberiaObject result = new QuaberiaObject();

            try
            {
                // Resolved on each run from the parent's connection service, so a change of
                // selected connection applies to the next run.
                Connection = ConnectionPointer.GetConnection(Parent.ConnectionService);

                if (Connection == null)
                {
                    log.Error($"No connection to {"Zenoti"} has been selected in the task settings.");
                    LastResult = ResultCode.Fail;
                }
                else if (Connection.Connect(PersistentConnectionService.Instance, Parent.Log))
                {
                    // A new client is built on every run from the connected connection. Debug
                    // logging on the task switches on saving API data to file.
                    Client = new ZenotiApiClient(Connection)
                    {
                        SaveAPIDataToFile = DebugLoggingEnabled
                    };

                    // Only this line replaces result. On any failure path the task returns the
                    // empty QuaberiaObject created above.
                    result = RunZenotiInternal(progress, log, input);
                }
                else
                    LastResult = ResultCode.ConnectionFailed;
            }
            catch (ConnectionException e)
            {
                // This clause must come before the general Exception clause, because C# rejects a
                // catch for a derived type placed after one for its base type.
                log.Error(e);
                Quaberia.Core.Helpers.EmailReportHelper.SendConnectionFailureReport(e, Parent, log);
                LastResult = ResultCode.ConnectionFailed;
            }
            catch (Exception e)
            {
                log.Error(e);
                LastResult = ResultCode.Fail;
            }

            // Runs after success and after both handled failure paths, so progress is finished
            // whatever the outcome.
            progress.Complete();

            return result;
        }

        protected abstract QuaberiaObject RunZenotiInternal(IProgress progress, ILog log, QuaberiaObject input);

        protected void WriteStartList(XmlWriter xmlWriter, Type type)
        {
            xmlWriter.WriteStartElement(GetListRootElement(type));
            xmlWriter.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
            xmlWriter.WriteAttributeString("xmlns", "xsd", null, "http://www.w3.org/2001/XMLSchema");
        }

        /// <summary>
        /// Pluralizes the type name with the British English pluralization service, so Center gives
        /// Centers and Sale gives Sales. Being virtual, it can be overridden by a subclass that
        /// needs another root name.
        /// </summary>
        protected virtual string GetListRootElement(Type type)
        {
            var rootName = type.Name;

            var pluralizationService = System.Data.Entity.Design.PluralizationServices.PluralizationService.CreateService(new CultureInfo("en-gb"));

            return pluralizationService.Pluralize(rootName);
        }

        #endregion
    }
}
