using System;
using System.Drawing.Design;
using System.ComponentModel;
using System.Xml;
using Quaberia.SAAS.ShipStation.Client;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Editors;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace Quaberia.SAAS.ShipStation.Tasks
{
    /// <summary>
    ///     Represents a Task performing actions related to ShipStation.
    /// </summary>
    [Serializable]
    [SystemAttribute("Third Party Logistics", "ShipStation")]
    public abstract class BaseShipStationTask : Quaberia.Core.Task
    {
        #region Form Controls

        /// <summary>
        ///     Prompts the user to pick a ShipStation connection
        /// </summary>
        [
        Category("Connection Settings"),
        DisplayName("ShipStation Connection"),
        Description("Select the ShipStation connection to use."),
        Editor(typeof(ConnectionTypeEditor<ShipStationConnection>), typeof(UITypeEditor))
        ]
        public ConnectionPointer<ShipStationConnection> ConnectionPointer { get; set; }

        #endregion

        /// <summary>
        ///     Interacts with the ShipStation API.
        /// </summary>
        protected ApiClient Client { get; private set; }

        /// <summary>
        ///     Constructor
        /// </summary>
        public BaseShipStationTask()
        {
            ConnectionPointer = new ConnectionPointer<ShipStationConnection>();
        }

        /// <summary>
        ///     Called when the task is executed.
        /// </summary>
        /// <param name="progress">The progress tracker to use.</param>
        /// <param name="log">The log object to use.</param>
        /// <param name="input">The input data for the task, or null or an empty string if no input is required.</param>
        /// <returns>The output of the task, or null or an empty string if no output is required.</returns>
        protected override Core.Objects.QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            var output = new QuaberiaObject();

            try
            {
                // A missing connection is logged as an error and the task returns an empty object
                // rather than throwing.
                var connection = ConnectionPointer.GetConnection(Parent.ConnectionService);
                if (connection == null)
                {
                    log.Error("No connection to ShipStation has been selected in the task settings.");
                    LastResult = ResultCode.Fail;
                }
                else
                {
                    // API data is saved to files only when debug logging is enabled on the task.
                    Client = new ApiClient(connection, log)
                    {
                        SaveAPIDataToFile = DebugLoggingEnabled
                    };

                    // Initialise runs only once a client exists; Deinitialise runs in finally even
                    // when no connection was found or an error was thrown, so overrides must cope
                    // with both.
                    Initialise();
                    output = RunShipStationInternal(progress, log, input);
                    // Client is cleared only on normal completion; after an exception it keeps the
                    // last instance.
                    Client = null;
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
                // Exceptions are logged and turned into an Error result instead of propagating.
                LastResult = ResultCode.Fail;
            }
            finally
            {
                Deinitialise();
            }

            // Runs on every path, including errors and cancellation.
            progress.Complete();
            return output;
        }

        /// <summary>
        ///     Run the task, after the initial set-up tasks like checking
        ///     the connection exists and initialising the <see cref="Client"/>.
        /// </summary>
        /// <param name="progress"></param>
        /// <param name="log"></param>
        /// <param name="input"></param>
        /// <returns></returns>
        protected abstract QuaberiaObject RunShipStationInternal(IProgress progress, ILog log, QuaberiaObject input);

        /// <summary>
        ///     For tasks requiring additional set up before the call to
        ///     <see cref="RunShipStationInternal"/> for some reason.
        /// </summary>
        protected virtual void Initialise()
        {
        }

        /// <summary>
        ///     For tasks requiring child classes that need deinitialising.
        /// </summary>
        protected virtual void Deinitialise()
        {
        }

        protected void WriteStartList(XmlWriter xmlWriter, Type type)
        {
            // The root name is the pluralised type name, which the import side also uses to read
            // lists.
            xmlWriter.WriteStartElement(GetRecordTypePlural(type));
            // This prevents blank namespace declarations being written for each child element.
            xmlWriter.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
            // Declaring both prefixes on the root lets child records serialised by XmlSerializer
            // reuse them.
            xmlWriter.WriteAttributeString("xmlns", "xsd", null, "http://www.w3.org/2001/XMLSchema");
        }

        protected string GetRecordTypePlural(Type type)
        {
            // A plain "s" suffix, e.g. Carrier gives "Carriers".
            return type.Name + "s";
        }
    }
}
