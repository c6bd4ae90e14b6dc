using System;
using System.ComponentModel;
using System.Data.Entity.Design.PluralizationServices;
using System.Drawing.Design;
using System.Globalization;
using System.Linq;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Editors;
using Quaberia.Core.GitHub;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.SAAS.GitHub.Enums;
using System.Xml;
using System.Xml.Serialization;
namespace Quaberia.SAAS.GitHub.Tasks
{
    /// <summary>
    /// Base class for all GitHub tasks.
    /// </summary>
    /// <typeparam name="T">The type of record that the task works with.</typeparam>
    [SystemAttribute("Other", Consts.ConnectorName)]
    public abstract class BaseGitHubTask<T> : Core.Task where T : class, new()
    {
        /// <summary>
        /// Gets or sets the pointer to the GitHub connection.
        /// </summary>
        [Category("Connection Settings")]
        [DisplayName("Connection")]
        [Description("Connection")]
        [Editor(typeof(ConnectionTypeEditor<GitHubConnection>), typeof(UITypeEditor))]
        public ConnectionPointer<GitHubConnection> ConnectionPointer { get; set; } = new ConnectionPointer<GitHubConnection>();

        /// <summary>
        /// Gets the GitHub client.
        /// </summary>
        protected GitHubClient Client { get; private set; }

        /// <summary>
        /// Gets the GitHub connection.
        /// </summary>
        protected GitHubConnection Connection { get; private set; }

        /// <summary>
        /// Gets the log for the current task.
        /// </summary>
        protected ILog Log { get; private set; }

        /// <summary>
        /// Gets the pluralization service that can be used for converting nouns from singular to plural and vice versa.
        /// </summary>
        protected PluralizationService PluralizationService => PluralizationService.CreateService(CultureInfo.GetCultureInfo("en-US"));

        /// <summary>
        /// Gets the progress object for the current task.
        /// </summary>
        protected IProgress Progress { get; private set; }

        /// <summary>
        /// Gets the name to relate to the type (for output purposes like xml etc).
        /// </summary>
        protected string TypeName
        {
            get
            {
                // XmlType on T sets the list and element names, so the input file's root element
                // must match the plural of that name rather than the class name.
                var attributes = typeof(T).GetCustomAttributes(typeof(XmlTypeAttribute), true) as XmlTypeAttribute[];
                if (attributes != null && attributes.Any())
                {
                    return attributes[0].TypeName;
                }

                return typeof(T).Name;
            }
        }

        /// <summary>
        /// Gets the xml serializer for the current type.
        /// </summary>
        protected XmlSerializer XmlSerializer => new XmlSerializer(typeof(T));

        /// <summary>
        /// Gets the xml writer settings.
        /// </summary>
        protected XmlWriterSettings XmlWriterSettings => new XmlWriterSettings
        {
            Indent = true,
            Encoding = RunTime.DefaultEncoding,
            CloseOutput = true,
            CheckCharacters = false
        };

        /// <summary>
        /// Gets the root element for the current type.
        /// </summary>
        /// <returns>The root element.</returns>
        protected string GetRootElement()
        {
            // Pluralizing with the current culture means the expected root element can change with
            // the machine's culture settings. EncodeName escapes any character that is not legal
            // in an XML name.
            return XmlConvert.EncodeName(PluralizationService.Pluralize(TypeName));
        }

        /// <summary>
        /// Writes the start element of the list.
        /// </summary>
        /// <param name="xmlWriter">The xml writer.</param>
        protected void WriteStartList(XmlWriter xmlWriter)
        {
            // Only the start element is written here. The caller closes the list, and
            // WriteEndDocument in the import task does that.
            xmlWriter.WriteStartElement(GetRootElement());
            // Declares the xsi and xsd prefixes once on the root, so each record serialized below
            // it can refer to them.
            xmlWriter.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
            xmlWriter.WriteAttributeString("xmlns", "xsd", null, "http://www.w3.org/2001/XMLSchema");
        }

        /// <summary>
        /// Runs the core logic for the task.
        /// </summary>
        /// <param name="progress">The progress object that can be updated with a value from 0 to 100.</param>
        /// <param name="log">The log object that is created for the current task instance.</param>
        /// <param name="input">An optional QuaberiaObject that can be used to pass data from one task to the next.</param>
        /// <returns>An optional QuaberiaObject that is the output from the current task.</returns>
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            var result = new QuaberiaObject();
            // Log and Progress are set before the try block, so the catch blocks can always log
            // even when getting the connection throws.
            Log = log;
            Progress = progress;
            try
            {
                Connection = ConnectionPointer.GetConnection(Parent.ConnectionService);
                if (Connection != null)
                {
                    // The connection is tested before any client is built. A failed test marks the
                    // task Fail, not Error, and runs no records.
                    if (Connection.TestConnection(out var error))
                    {
                        Client = new GitHubClient(Connection)
                        {
                            SaveAPIDataToFile = DebugLoggingEnabled
                        };
                        // The derived task's result is returned only on this path. Every failure
                        // path returns the empty object created above.
                        result = this.RunGitHubInternal();
                    }
                    else
                    {
                        Log.Error(error);
                        LastResult = Core.Objects.ResultCode.Fail;
                    }
                }
                else
                {
                    Log.Error($"No connection to {Consts.ConnectorName} has been selected in the task settings.");
                    LastResult = Core.Objects.ResultCode.Fail;
                }
            }
            catch (ConnectionException ex)
            {
                Log.Error(ex);
                // Only connection failures send the email report. Any other exception is just
                // logged and marks the task Error.
                EmailReportHelper.SendConnectionFailureReport(ex, Parent, log);
                LastResult = Core.Objects.ResultCode.Fail;
            }
            catch (Exception ex)
            {
                Log.Error(ex);
                LastResult = Core.Objects.ResultCode.Fail;
            }

            return result;
        }

        protected abstract QuaberiaObject RunGitHubInternal();
    }
}
