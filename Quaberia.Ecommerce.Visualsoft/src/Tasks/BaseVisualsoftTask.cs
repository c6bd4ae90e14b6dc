/*
 * Common base for Visualsoft tasks. RunInternal resolves the selected connection, builds a
 * VisualsoftApiClient with the task's Timeout and delegates to the derived RunVisualsoftInternal.
 * Exceptions are caught here and turned into result codes, and connection failures also trigger an
 * email report. The client and connection are cleared in the finally block, so Client is valid
 * only inside RunVisualsoftInternal and the methods it calls.
 */
using System;
using System.ComponentModel;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Editors;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.Visualsoft.Client;
using Quaberia.Ecommerce.Visualsoft.Objects;

namespace Quaberia.Ecommerce.Visualsoft.Tasks
{
    [Serializable]
    [SystemAttribute("Ecommerce", "Visualsoft")]
    public abstract class BaseVisualsoftTask : Task, ILicense
    {
        #region Properties

        [Category("Connection Settings")]
        [DisplayName("Visualsoft Connection")]
        [Description("The connection details for Visualsoft")]
        [Editor(typeof(ConnectionTypeEditor<VisualsoftConnection>), typeof(System.Drawing.Design.UITypeEditor))]
        public ConnectionPointer<VisualsoftConnection> ConnectionPointer { get; set; }

        /// <summary>
        /// Derived tasks override this with their own category attributes; the base constructor
        /// sets it to 100 seconds, and it is passed to the client on each run.
        /// </summary>
        public abstract int Timeout { get; set; }

        protected VisualsoftApiClient Client { get; private set; }

        private VisualsoftConnection _connection;

        #endregion

        #region Constructors

        public BaseVisualsoftTask()
        {
            ConnectionPointer = new ConnectionPointer<VisualsoftConnection>();

            Timeout = 100;
        }

        #endregion

        #region Methods

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            // Result starts as an empty object, so the failure paths return it and not null.
            QuaberiaObject Result = new QuaberiaObject();

            try
            {
                _connection = ConnectionPointer.GetConnection(Parent.ConnectionService);

                if (_connection != null)
                {
                    Client = new VisualsoftApiClient(_connection, Timeout);

                    Result = RunVisualsoftInternal(progress, log, input);
                }
                else
                {
                    log.Error("No connection to Visualsoft has been selected in the task settings.");

                    LastResult = ResultCode.Fail;
                }
            }
            catch (ConnectionException ex)
            {
                log.Error(ex);

                // Connection errors are logged, reported by email and recorded as
                // ConnectionFailed. Any other exception, including those thrown by the paging
                // helpers, is recorded as Fail.
                EmailReportHelper.SendConnectionFailureReport(ex, Parent, log);

                LastResult = ResultCode.ConnectionFailed;
            }
            catch (Exception ex)
            {
                log.Error(ex);

                LastResult = ResultCode.Fail;
            }
            finally
            {
                Client = null;
                _connection = null;
            }

            // Progress is completed after success and after a caught exception alike.
            progress.Complete();

            return Result;
        }

        protected abstract QuaberiaObject RunVisualsoftInternal(IProgress progress, ILog log, QuaberiaObject input);

        /// <summary>
        /// Builds the collection root name by appending "S" to the XmlType name when the type has
        /// one, otherwise to the class name; for example, a class Foo without XmlType gives "FooS".
        /// </summary>
        protected string GetXmlRootElement(Type recordType)
        {
            var XmlTypeAttribute = (System.Xml.Serialization.XmlTypeAttribute)Attribute.GetCustomAttribute(recordType, typeof(System.Xml.Serialization.XmlTypeAttribute));
            if (XmlTypeAttribute != null)
            {
                return XmlTypeAttribute.TypeName + "S";
            }
            return recordType.Name + "S";
        }
        
        #endregion
    }
}
