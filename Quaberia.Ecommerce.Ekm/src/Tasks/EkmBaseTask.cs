/*
 * Base for every EKM task. RunInternal resolves the selected connection through the parent's
 * connection service, builds a fresh EkmApiClient into Client, and then calls the subclass's
 * RunEkmInternal, which may use Client only during that call. A ConnectionException reaching this
 * level is logged, reported by email and sets ConnectionFailed. Any other exception is only
 * logged, and progress is completed on every path. WriteStartList and GetTypeName give the export
 * and import subclasses one naming rule for the root element of a record list.
 */
using System;
using System.ComponentModel;
using System.Xml;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Editors;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.Ekm.Api;
using Quaberia.Ecommerce.Ekm.Tasks;

namespace Quaberia.Ecommerce.Ekm.Tasks
{
    [SystemAttribute("Ecommerce", "EKM")]
    public abstract class EkmBaseTask : Core.Task, ILicense
    {
        /// <summary>
        /// Called only after Client has been built. Its return value becomes the task result, and
        /// anything it throws is handled by RunInternal's two catch blocks.
        /// </summary>
        protected abstract QuaberiaObject RunEkmInternal(IProgress progress, ILog log, QuaberiaObject input);

        [Category("Connection Settings")]
        [DisplayName("EKM Connection")]
        [Description("Select an EKM connection to use.")]
        [Editor(typeof(ConnectionTypeEditor<EkmConnection>), typeof(System.Drawing.Design.UITypeEditor))]
        public ConnectionPointer<EkmConnection> ConnectionPointer { get; set; }

        /// <summary>
        /// Only this class sets it, once per run that has a connection, so subclasses must not read
        /// it before RunEkmInternal is called.
        /// </summary>
        protected EkmApiClient Client { get; private set; }

        public EkmBaseTask() : base()
        {
            // Starting with an empty pointer means RunInternal never calls GetConnection on a null
            // pointer before a connection is chosen.
            ConnectionPointer = new ConnectionPointer<EkmConnection>();
        }

        /// <summary>
        /// A ConnectionException raised anywhere in the subclass ends up here, sends the failure
        /// report and sets ConnectionFailed. Other exceptions are only logged.
        /// </summary>
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            // Missing connections and swallowed exceptions return this empty object rather than
            // null.
            var result = new QuaberiaObject();
            progress.Update(0);

            try
            {
                var connection = ConnectionPointer.GetConnection(Parent.ConnectionService);

                if (connection != null)
                {
                    Client = new EkmApiClient(connection);
                    Client.SaveAPIDataToFile = this.DebugLoggingEnabled;

                    result = RunEkmInternal(progress, log, input);
                }
                else
                {
                    Parent.Log.Error($"No connection to {"EKM"} has been selected in the task settings.");
                }
            }
            catch (ConnectionException ex)
            {
                log.Error(ex);

                //send an email about this connection failure problem using the best method available
                EmailReportHelper.SendConnectionFailureReport(ex, Parent, log);

                // Exceptions of other types leave LastResult as the subclass last set it.
                LastResult = ResultCode.ConnectionFailed;
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }

            // Both catch blocks swallow, so progress is completed and a result returned on every
            // path.
            progress.Complete();
            return result;
        }

        /// <summary>
        /// Write the root node for an xml with list of records output
        /// </summary>
        /// <param name="xmlWriter"></param>
        /// <param name="type"></param>
        protected void WriteStartList(XmlWriter xmlWriter, Type type)
        {
            // The root name is the record's XML type name plus "s", so a type named "customer"
            // gives "customers". The import base reads its input under the same
            // GetTypeName-plus-"s" name.
            xmlWriter.WriteStartElement(GetTypeName(type) + "s");
            xmlWriter.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
            xmlWriter.WriteAttributeString("xmlns", "xsd", null, "http://www.w3.org/2001/XMLSchema");
        }

        /// <summary>
        /// Gets a node name for output from the type
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        protected string GetTypeName(Type type)
        {
            string typeName = type.Name;

            try
            {
                // Inherit is false, so only an XmlTypeAttribute declared directly on the type
                // renames it. Any error while reading the attribute is swallowed and the CLR name
                // is kept.
                object[] attr = type.GetCustomAttributes(typeof(System.Xml.Serialization.XmlTypeAttribute), false);
                if (attr != null && attr.Length > 0)
                    typeName = ((System.Xml.Serialization.XmlTypeAttribute)attr[0]).TypeName;
            }
            catch { }

            return typeName;
        }

    }
}
