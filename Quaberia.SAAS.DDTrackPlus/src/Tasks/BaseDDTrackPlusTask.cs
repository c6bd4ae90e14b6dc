/*
 * Shared base for the connector's tasks. RunInternal stores the log and progress, resolves and
 * connects the selected connection, builds the API client, and only then calls the subclass's
 * RunDDTrackPlusInternal. Client, Connection, Log and Progress are set nowhere else, so subclass
 * code that uses them must run inside that call. The class also supplies the XML helpers that
 * import and export share: a root element name from the pluralized type name, writer settings and
 * a serializer for T. Connection failures trigger an email report, and any exception ends as a
 * failed result with an empty output object.
 */
using System;
using System.ComponentModel;
using System.Data.Entity.Design.PluralizationServices;
using System.Drawing.Design;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Editors;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.SAAS.DDTrackPlus.API;
using Quaberia.SAAS.DDTrackPlus.Model;

namespace Quaberia.SAAS.DDTrackPlus.Tasks
{
    [SystemAttribute("Third Party Logistics", "DD Track+")]
    public abstract class BaseDDTrackPlusTask<T> : Task, ILicense
    {
        #region Properties

        [Category("Connection Settings")]
        [DisplayName("Connection")]
        [Description("The connection to use when utilising this connector.")]
        [Editor(typeof(ConnectionTypeEditor<DDTrackPlusConnection>), typeof(UITypeEditor))]
        public ConnectionPointer<DDTrackPlusConnection> ConnectionPointer { get; set; } = new ConnectionPointer<DDTrackPlusConnection>();

        protected DDTrackPlusClient Client { get; private set; }

        protected DDTrackPlusConnection Connection { get; private set; }

        protected ILog Log { get; private set; }

        protected PluralizationService PluralizationService
        {
            // Built on each access, with English rules whatever the current culture.
            get { return PluralizationService.CreateService(CultureInfo.GetCultureInfo("en-US")); }
        }

        protected IProgress Progress { get; private set; }

        /// <summary>
        /// Uses the XmlType attribute's name when T or a base type declares one, and otherwise the
        /// CLR class name.
        /// </summary>
        protected string TypeName
        {
            get
            {
                XmlTypeAttribute[] attrs = (XmlTypeAttribute[])typeof(T).GetCustomAttributes(typeof(XmlTypeAttribute), true);

                if (attrs != null && attrs.Any())
                {
                    return attrs[0].TypeName;
                }

                return typeof(T).Name;
            }
        }

        /// <summary>
        /// A new serializer is built on each access.
        /// </summary>
        protected XmlSerializer XmlSerializer
        {
            get { return new XmlSerializer(typeof(T)); }
        }

        protected XmlWriterSettings XmlWriterSettings
        {
            get
            {
                // CloseOutput makes disposing the writer close the underlying file stream. With
                // CheckCharacters off, characters outside the XML character range are written
                // instead of throwing.
                return new XmlWriterSettings
                {
                    Indent = true,
                    Encoding = RunTime.DefaultEncoding,
                    CloseOutput = true,
                    CheckCharacters = false
                };
            }
        }
        #endregion Properties

        #region Constructors

        public BaseDDTrackPlusTask()
        {
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// For example, Order becomes Orders; EncodeName escapes any characters not allowed in an
        /// XML name.
        /// </summary>
        protected string GetRootElement()
        {
            return XmlConvert.EncodeName(PluralizationService.Pluralize(TypeName));
        }

        /// <summary>
        /// Opens the root element and declares the xsi and xsd prefixes; callers close it with
        /// WriteEndDocument after the records.
        /// </summary>
        protected void WriteStartList(XmlWriter xmlWriter)
        {
            // Write the root element
            xmlWriter.WriteStartElement(GetRootElement());

            // Write the namespace declarations
            xmlWriter.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
            xmlWriter.WriteAttributeString("xmlns", "xsd", null, "http://www.w3.org/2001/XMLSchema");
        }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            var output = new QuaberiaObject();

            Log = log;
            Progress = progress;

            try
            {
                // Get the connection
                Connection = ConnectionPointer.GetConnection(Parent.ConnectionService);

                if (Connection != null)
                {
                    // A false result fails the run without running the task body.
                    if (Connection.Connect(PersistentConnectionService.Instance, Parent.Log))
                    {
                        // The client's SaveAPIDataToFile flag follows the task's debug logging
                        // setting.
                        Client = new DDTrackPlusClient(Connection)
                        {
                            SaveAPIDataToFile = DebugLoggingEnabled
                        };

                        output = RunDDTrackPlusInternal();
                    }
                    else
                    {
                        LastResult = ResultCode.Fail;
                    }
                }
                else
                {
                    Log.Error($"No connection to {"DD Track+"} has been selected in the task settings.");
                    LastResult = ResultCode.Fail;
                }
            }
            catch (ConnectionException conEx)
            {
                EmailReportHelper.SendConnectionFailureReport(conEx, Parent, Log);

                Log.Error(conEx);

                LastResult = ResultCode.Fail;
            }
            catch (Exception ex)
            {
                Log.Error(ex);

                LastResult = ResultCode.Fail;
            }

            return output;
        }

        protected abstract QuaberiaObject RunDDTrackPlusInternal();

        #endregion Methods
    }
}
