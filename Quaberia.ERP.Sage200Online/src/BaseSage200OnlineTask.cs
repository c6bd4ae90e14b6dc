/*
 * Common run flow for every Sage 200 Online task. It resolves the selected connection and
 * connects, which may renew the token, then sets the protected Client and Edition before running
 * the Initialise hook and the derived RunSageInternal. A ConnectionException becomes a
 * NotAuthorised result plus a failure report, any other exception becomes Fail, and Deinitialise
 * runs on every path. The class also writes the opening root element shared by the download and
 * upload XML files, naming it from the record type.
 */
using System;
using System.ComponentModel;
using System.Xml;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Editors;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using sageobjects = Quaberia.ERP.Sage200Online.Objects;
using Quaberia.ERP.Sage200Online.ApiClient;

namespace Quaberia.ERP.Sage200Online
{
    [SystemAttribute("Accounting", "Sage 200 Online")]
    public abstract class BaseSage200OnlineTask : Core.Task, ILicense
    {
        [Category("Connection Settings")]
        [DisplayName("Sage 200 Online Connection")]
        [Description("The connection to a Sage 200 Standard/Extra Online company.")]
        [Editor(typeof(ConnectionTypeEditor<Sage200OnlineConnection>), typeof(System.Drawing.Design.UITypeEditor))]
        public ConnectionPointer<Sage200OnlineConnection> ConnectionPointer { get; set; }

        private Sage200OnlineConnection _connection;

        /// <summary>
        /// Set by RunInternal before Initialise and RunSageInternal, and cleared after
        /// RunSageInternal returns normally.
        /// </summary>
        protected Sage200OnlineApiClient Client { get; private set; }

        protected sageobjects.EditionEnum Edition { get; private set; }

        public BaseSage200OnlineTask()
        {
            ConnectionPointer = new ConnectionPointer<Sage200OnlineConnection>();
        }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            // This empty object is what gets returned when no connection is chosen or an exception
            // stops the run.
            QuaberiaObject result = new QuaberiaObject();

            try
            {
                _connection = ConnectionPointer.GetConnection(Parent.ConnectionService);
                
                if(_connection != null)
                {
                    Client = _connection.Connect();
                    Client.SaveAPIDataToFile = DebugLoggingEnabled;
                    
                    Edition = _connection.Edition;

                    log.Debug("Successfully signed into Sage");
                    
                    // Initialise runs after Client and Edition are set, so overrides can rely on
                    // both.
                    Initialise();

                    result = RunSageInternal(progress, log, input);

                    Client = null;
                }
                else
                {
                    log.Error($"No connection to {"Sage 200 Online"} has been selected in the task settings.");

                    LastResult = ResultCode.Fail;
                }
            }
            catch(ConnectionException ce)
            {
                log.Error(ce);

                EmailReportHelper.SendConnectionFailureReport(ce, Parent, log);

                LastResult = ResultCode.NotAuthorised;
            }
            catch(Exception e)
            {
                log.Error(e);

                LastResult = ResultCode.Fail;
            }
            finally
            {
                // Runs even when Initialise never ran, for example with no connection selected or
                // a failed connect, so overrides must cope with that.
                Deinitialise();

                _connection = null;
            }

            // Progress is completed on every path, including failures.
            progress.Complete();

            return result;
        }

        protected abstract QuaberiaObject RunSageInternal(IProgress progress, ILog log, QuaberiaObject input);

        protected virtual void Initialise()
        {
            // derived classes can override this to provide additional functionality
        }

        protected virtual void Deinitialise()
        {
            // derived classes can override this to provide additional functionality
        }

        protected void WriteStartList(XmlWriter xmlWriter, Type type)
        {
            // Leaves the element open; callers close it after writing their records, the download
            // with WriteEndElement and the upload with WriteEndDocument.
            xmlWriter.WriteStartElement(GetListRootElement(type));
            xmlWriter.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
            xmlWriter.WriteAttributeString("xmlns", "xsd", null, "http://www.w3.org/2001/XMLSchema");
        }

        protected string GetListRootElement(Type type)
        {
            string rootElement = string.Empty;

            try
            {
                // Only the first PluralNameAttribute declared on the type itself counts, because
                // inherit is false.
                object[] objAttributes = type.GetCustomAttributes(typeof(sageobjects.PluralNameAttribute), false);
                
                if(objAttributes != null && objAttributes.Length > 0)
                {
                    var plural = objAttributes[0] as sageobjects.PluralNameAttribute;

                    rootElement = plural.Name;
                }
            }
            catch
            {
            }

            // A missing attribute, an empty name or any error while reading it all fall back here;
            // a type named Customer gives 'Customers'.
            if(string.IsNullOrEmpty(rootElement))
            {
                //Default to the record name + "s"
                rootElement = type.Name + "s";
            }

            return rootElement;
        }
    }
}
