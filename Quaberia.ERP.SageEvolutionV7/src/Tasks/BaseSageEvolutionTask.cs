/*
 * Supplies the shared run path for Sage 200 Evolution tasks. RunInternal resolves the selected
 * connection through the parent's connection service, connects, and hands off to the subclass's
 * RunSageEvolutionInternal. A missing connection or any caught exception becomes a logged error
 * and a LastResult code instead of propagating. It also offers helpers that open an XML list
 * element named after the pluralised item type.
 */
using System;
using System.ComponentModel;
using System.Data.Entity.Design.PluralizationServices;
using System.Globalization;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Editors;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.ERP.SageEvolutionV7.Objects;

namespace Quaberia.ERP.SageEvolutionV7.Tasks
{
    [Quaberia.Core.Attributes.System("Accounting", "Sage 200 Evolution", "Version 7")]
    public abstract class BaseSageEvolutionTask : Quaberia.Core.Task, ILicense
    {
        /// <summary>
        /// Implemented by each concrete task and called only after Connection has been set and
        /// Connect has returned without throwing.
        /// </summary>
        protected abstract QuaberiaObject RunSageEvolutionInternal(IProgress progress, ILog log, QuaberiaObject input);

        [Category("Connection Settings")]
        [DisplayName("Sage 200 Evolution Connection")]
        [Description("The connection details for your Sage 200 Evolution company.")]
        [Editor(typeof(ConnectionTypeEditor<SageEvolutionConnection>), typeof(System.Drawing.Design.UITypeEditor))]
        public ConnectionPointer<SageEvolutionConnection> ConnectionPointer { get; set; }

        /// <summary>
        /// Set again at the start of each run from ConnectionPointer, so subclasses should read it
        /// only inside RunSageEvolutionInternal.
        /// </summary>
        protected SageEvolutionConnection Connection { get; private set; }

        public BaseSageEvolutionTask()
        {
            ConnectionPointer = new ConnectionPointer<SageEvolutionConnection>();
        }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            // Starts as an empty object so a non-null result is still returned when the connection
            // is missing or an exception is caught.
            QuaberiaObject quaberiaObject = new QuaberiaObject();
            try
            {
                Connection = ConnectionPointer.GetConnection(Parent.ConnectionService);
                // A null connection means none was picked in the settings; the run is marked
                // failed without throwing, and nothing is connected.
                if (Connection == null)
                {
                    log.Error(string.Format("No connection to {0} has been selected in the task settings.", "Sage 200 Evolution"));
                    LastResult = ResultCode.Fail;
                }
                else
                {
                    Connection.Connect();
                    quaberiaObject = RunSageEvolutionInternal(progress, log, input);
                }
            }
            catch (ConnectionException ex)
            {
                // Connection failures get their own result code and an emailed report, which sets
                // them apart from the general errors caught below.
                log.Error(ex);
                EmailReportHelper.SendConnectionFailureReport(ex, Parent, log);
                LastResult = ResultCode.ConnectionFailed;
            }
            catch (Exception ex)
            {
                log.Error(ex);
                LastResult = ResultCode.Fail;
            }
            // Reached on success and on every handled error path, so progress is completed
            // whatever the outcome.
            progress.Complete();
            return quaberiaObject;
        }

        /// <summary>
        /// Writes the opening list element to XML.
        /// </summary>
        /// <param name="xmlWriter">The XmlWriter to add the List element to.</param>
        /// <param name="type">The type of object the List will be for.</param>
        protected void WriteStartList(System.Xml.XmlWriter xmlWriter, Type type)
        {
            // The xsi and xsd namespace declarations are written as attributes on the list's root
            // element.
            xmlWriter.WriteStartElement(GetListRootElement(type));
            xmlWriter.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
            xmlWriter.WriteAttributeString("xmlns", "xsd", null, "http://www.w3.org/2001/XMLSchema");
        }

        /// <summary>
        /// Gets the element name that should be used for the list element for items of the specified type.
        /// </summary>
        /// <param name="type">The type to get the element name for.</param>
        /// <returns>The element name to use for the item list.</returns>
        protected virtual string GetListRootElement(Type type)
        {
            // Uses the type's short name and an en-GB pluralisation service; for example, a type
            // named Customer gives the element Customers. Subclasses can override this where that
            // rule gives the wrong name.
            string singularName = type.Name;
            return PluralizationService.CreateService(new CultureInfo("en-gb")).Pluralize(singularName);
        }
    }
}
