/*
 * Base for tasks that talk to Dynamics 365 Business Central. RunInternal resolves the selected
 * connection and builds a Client from it. It then calls the Initialise hook and the subclass's
 * RunDynamics365Internal, and turns a missing connection or any exception into a logged failure.
 * Deinitialise runs in the finally block on every path, including when no connection was found,
 * and progress is completed afterwards. WriteStartList gives subclasses a shared way to open an
 * XML list whose root element is the pluralized type name.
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
using static Quaberia.Core.RunTime;
using Quaberia.Microsoft.Dynamics365BusinessCentral.ApiClient;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Interface;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Model;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Objects;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Tasks
{
    [SystemAttribute("Accounting", "Dynamics 365 Business Central")]
    public abstract class BaseDynamics365BusinessCentralTask : Core.Task, ILicense
    {
        /// <summary>
        /// Holds the resolved connection only while RunInternal is running; the finally block sets
        /// it back to null.
        /// </summary>
        Dynamics365BusinessCentralConnection _connection;

        [Category("Connection Settings")]
        [DisplayName("Dynamics 365 Business Central Connection")]
        [Description("Select the Dynamics 365 Business Central connection to use.")]
        [Editor(typeof(ConnectionTypeEditor<Dynamics365BusinessCentralConnection>), typeof(UITypeEditor))]
        public ConnectionPointer<Dynamics365BusinessCentralConnection> ConnectionPointer { get; set; }

        /// <summary>
        /// Set from the connection before Initialise is called, so both Initialise and
        /// RunDynamics365Internal can use it. It is reset to null after a normal return from
        /// RunDynamics365Internal.
        /// </summary>
        protected Dynamics365BusinessCentralClient Client { get; private set; }

        #region Constructors
        public BaseDynamics365BusinessCentralTask()
        {
            // The connection is a mandatory setting so ensure that we always have a non-null value for it
            this.ConnectionPointer = new ConnectionPointer<Dynamics365BusinessCentralConnection>();
        }

        #endregion Constructors


        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            // Returned unchanged when there is no connection or an exception is caught, so callers
            // get an empty object rather than null on failure.
            QuaberiaObject result = new QuaberiaObject();
            try
            {
                _connection = ConnectionPointer.GetConnection(Parent.ConnectionService);
                if (_connection != null)
                {
                    this.Client = new Dynamics365BusinessCentralClient(_connection);
                    this.Initialise();
                    result = RunDynamics365Internal(progress, log, input);
                    this.Client = null;
                }
                else
                {
                    log.Error($"No connection to Dynamics 365 Business Central has been selected in the task settings.");
                    // No exception is raised here; the task fails through LastResult alone.
                    LastResult = ResultCode.Fail;
                }
            }
            catch (Quaberia.Core.Objects.ConnectionException ex)
            {
                log.Error(ex);
                // Only connection failures send this report; any other exception is just logged
                // and fails the task.
                Quaberia.Core.Helpers.EmailReportHelper.SendConnectionFailureReport(ex, this.Parent, log);
                this.LastResult = ResultCode.Fail;
            }
            catch (Exception ex)
            {
                log.Error(ex);
                this.LastResult = ResultCode.Fail;
            }
            finally
            {
                // Runs even when Initialise was never called, for example with no connection or an
                // exception thrown before it, so overrides must cope with that.
                Deinitialise();
                _connection = null;
            }
            progress.Complete();
            return result;
        }

        protected abstract QuaberiaObject RunDynamics365Internal(IProgress progress, ILog log, QuaberiaObject input);

        protected virtual void Initialise()
        {
        }
        protected virtual void Deinitialise()
        {
        }

        /// <summary>
        /// Declares the XML Schema instance and schema prefixes on the list root. Closing that root
        /// element is left to the caller.
        /// </summary>
        protected void WriteStartList(XmlWriter xmlWriter, Type type)
        {
            xmlWriter.WriteStartElement(GetListRootElement(type));
            xmlWriter.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
            xmlWriter.WriteAttributeString("xmlns", "xsd", null, "http://www.w3.org/2001/XMLSchema");
        }

        /// <summary>
        /// Example: a type named Customer gives a root element of Customers, pluralized with
        /// British English rules. Virtual so a subclass can supply a different root name.
        /// </summary>
        protected virtual string GetListRootElement(Type type)
        {
            string name = type.Name;
            return PluralizationService.CreateService(new CultureInfo("en-gb")).Pluralize(name);
        }

    }
}
