using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using Quaberia.SAAS.Mintsoft.API;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Editors;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using System;
using System.Data.Entity.Design.PluralizationServices;
using System.Globalization;
using System.Xml;
using System.Xml.Serialization;
using Quaberia.SAAS.Mintsoft.API.Enums;
using Quaberia.SAAS.Mintsoft.API.Model;
using Quaberia.SAAS.Mintsoft.API.Model.Product;

namespace Quaberia.SAAS.Mintsoft.Tasks
{
    /// <summary>
    /// Base for every Mintsoft task: it opens the connection, builds the client, then hands over to
    /// RunMintsoftInternal, which each subclass supplies.
    /// </summary>
    [SystemAttribute("OMS", "Mintsoft")]
    public abstract class
        BaseMintsoftTask<TMintsoft> : Core.Task, ILicense
        where TMintsoft :
        Quaberia.SAAS.Mintsoft.API.Model.BaseMintsoftObject, new()
    {
        protected abstract string GetFriendlyIdentifier(TMintsoft record);

        protected abstract QuaberiaObject RunMintsoftInternal();

        public BaseMintsoftTask()
        {
            // The service follows English rules, so the pluralised root element name is the same
            // whatever culture the task runs under.
            PluralizationService =
                PluralizationService.CreateService(
                    new CultureInfo("en-gb"));
            // For an ASN record type this gives a root such as "ASNs", with each record written as
            // an "ASN" row inside it.
            RootElement =
                PluralizationService.Pluralize(typeof(TMintsoft).Name);
            RowElement = typeof(TMintsoft).Name;
            XmlSerializer =
                new XmlSerializer(typeof(TMintsoft));
            // CloseOutput means disposing the writer also closes the stream it wraps.
            // CheckCharacters is off so text holding characters XML forbids is written rather than
            // throwing.
            XmlWriterSettings = new XmlWriterSettings()
            {
                Indent = true,
                Encoding = Core.RunTime.DefaultEncoding,
                CloseOutput = true,
                CheckCharacters = false
        };
        }

        [Category("Connection Settings")]
        [DisplayName("Connection")]
        [Description("The connection to use when utilising this connector.")]
        [Editor(typeof(ConnectionTypeEditor<MintsoftConnection>), typeof(UITypeEditor))]
        public ConnectionPointer<MintsoftConnection> ConnectionPointer { get; set; } = new ConnectionPointer<MintsoftConnection>();

        protected MintsoftClient Client { get; private set; }

        protected MintsoftConnection Connection { get; private set; }
        
        protected ILog Log { get; private set; }
        
        protected PluralizationService PluralizationService { get; private set; }

        protected string RootElement { get; private set; }

        protected string RowElement { get; private set; }

        protected IProgress Progress { get; private set; }

        protected XmlSerializer XmlSerializer { get; private set; }

        protected XmlWriterSettings XmlWriterSettings { get; private set; }
        

        /// <summary>
        /// Used for any additional clean up work that needs to be executed
        /// at the end of the <see cref="RunInternal"/> method.
        /// </summary>
        protected virtual void Deinitialise()
        {
        }

        /// <summary>
        /// Falls back to the numeric ID when the subclass gives no readable identifier, so every
        /// record can still be named in the log.
        /// </summary>
        protected string GetIdentifier(TMintsoft record)
        {
            string identifier = GetFriendlyIdentifier(record);

            if (!string.IsNullOrEmpty(identifier))
            {
                return identifier;
            }

            return record.ID.ToString();
        }

        /// <summary>
        /// Used for any additional setup work prior to the execution of
        /// the <see cref="RunMintsoftInternal"/> method.
        /// </summary>
        protected virtual void Initialise()
        {
        }

        /// <summary>
        /// Declares the xsi and xsd prefixes once on the root element, which matches the namespaces
        /// XmlSerializer declares on each record.
        /// </summary>
        protected void WriteStartList(XmlWriter xmlWriter)
        {
            xmlWriter.WriteStartElement(RootElement);
            xmlWriter.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
            xmlWriter.WriteAttributeString("xmlns", "xsd", null, "http://www.w3.org/2001/XMLSchema");
        }

        /// <summary>
        /// The entry point of the task, used to execute the task.
        /// </summary>
        /// <param name="progress">Provides status updates as the process is being executed (optional).</param>
        /// <param name="log">The log to write messages to.</param>
        /// <param name="input">Input data from previous process (optional).</param>
        /// <returns>Output data to pass to other process (optional).</returns>
        protected override QuaberiaObject RunInternal(
            IProgress progress, ILog log, QuaberiaObject input)
        {
            QuaberiaObject output = new QuaberiaObject();

            try
            {
                // Client, Log and Progress stay unset until the connection succeeds, so Initialise
                // and RunMintsoftInternal must never run before this point.
                Connection = ConnectionPointer.GetConnection(Parent.ConnectionService);

                if (Connection != null)
                {
                    if (Connection.Connect(PersistentConnectionService.Instance, log))
                    {                       
                        Client = new MintsoftClient(Connection)
                        {
                            SaveAPIDataToFile = DebugLoggingEnabled
                        };

                        // Log and Progress are assigned before Initialise because subclasses use
                        // them during setup.
                        Log = log;

                        Progress = progress;

                        Initialise();

                        // If connecting fails or throws, output stays as the empty object created
                        // above.
                        output = RunMintsoftInternal();                                                                                                                       
                    }
                    else
                    {
                        LastResult = ResultCode.Fail;
                    }
                }
                else
                {
                    Parent.Log.Error(string.Format("No connection to {0} has been selected in the task settings.", "Mintsoft"));

                    LastResult = ResultCode.Fail;
                }
            }
            catch (ConnectionException cex)
            {
                log.Error(cex);
                
                // Only connection failures trigger the emailed report. Any other exception is
                // logged and marked as failed without it.
                EmailReportHelper.SendConnectionFailureReport(cex, Parent, log);

                LastResult = ResultCode.Fail;
            }
            catch (Exception ex)
            {
                log.Error(ex);

                LastResult = ResultCode.Fail;
            }
            finally
            {
                // Deinitialise runs even when the connection was never made, so overrides must
                // cope with Client and Log being unset.
                Deinitialise();

                // This assumes progress is not null, even though the parameter is documented as
                // optional.
                progress.Complete();
            }

            return output;
        }
    }
}
