/*
 * Supplies the shared run sequence for this family of tasks. It resolves the selected connection,
 * connects it, builds an API client, calls Initialise and then hands over to the subclass's
 * RunYoozInternal. Deinitialise runs in finally, and progress is completed afterwards. Connection
 * is assigned on this path and ApiClient only after a successful connect, so subclasses can rely
 * on both inside RunYoozInternal. The class also provides XML list helpers that give input and
 * output files a pluralised root element, and an upgrade helper that moves an organisation code
 * from old task settings into a copy of the connection.
 */
using System;
using System.ComponentModel;
using System.Data.Entity.Design;
using System.Data.Entity.Design.PluralizationServices;
using System.Drawing.Design;
using System.Xml;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Editors;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.SAAS.Yooz.Api;
using Quaberia.SAAS.Yooz.Model;
using Quaberia.SAAS.Yooz.Objects;

namespace Quaberia.SAAS.Yooz.Tasks
{
    [SystemAttribute("Other", "Yooz")]
    public abstract class BaseYoozTask : Task, ILicense
    {
        [Category("Connection Settings")]
        [DisplayName("Yooz Connection")]
        [Description("The connection details for your Yooz account")]
        [Editor(typeof(ConnectionTypeEditor<YoozConnection>), typeof(UITypeEditor))]
        public ConnectionPointer<YoozConnection> ConnectionPointer { get; set; }

        /// <summary>
        /// Private setters: RunInternal fills both for the current run, and ApiClient is assigned
        /// only after Connect returns true.
        /// </summary>
        protected YoozConnection Connection { get; private set; }
        protected YoozApiClient ApiClient { get; private set; }

        public BaseYoozTask() : base()
        {
            ConnectionPointer = new ConnectionPointer<YoozConnection>();
        }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            QuaberiaObject toReturn = new QuaberiaObject();

            try
            {
                Connection = ConnectionPointer.GetConnection(Parent.ConnectionService);

                if(Connection != null)
                {
                    if(Connection.Connect(PersistentConnectionService.Instance, Parent.Log))
                    {
                        ApiClient = new YoozApiClient(Connection);
                        Initialise();

                        // The subclass result is returned as is; any exception it lets escape is
                        // caught below, which replaces its LastResult with Fail.
                        toReturn = RunYoozInternal(progress, log, input);
                    }
                    else
                    {
                        LastResult = ResultCode.ConnectionFailed;
                    }
                }
                else
                {
                    log.Error("No connection to Yooz has been selected in the task settings.");
                    LastResult = ResultCode.Fail;
                }
            }
            catch(Exception ex)
            {
                log.Error(ex);
                LastResult = ResultCode.Fail;
            }
            finally
            {
                // Runs even when no connection was selected or connecting failed, so overrides
                // must cope with ApiClient not having been assigned in this run.
                Deinitialise();
            }

            progress.Complete();

            return toReturn;
        }

        protected abstract QuaberiaObject RunYoozInternal(IProgress progress, ILog log, QuaberiaObject input);

        protected virtual void Initialise()
        {

        }

        protected virtual void Deinitialise()
        {

        }

        /// <summary>
        /// Leaves the root element open so the caller can serialize records into it;
        /// WriteEndDocument closes it. The xsi and xsd namespace declarations are written once here
        /// on the root.
        /// </summary>
        protected void WriteStartList(XmlWriter xmlWriter, Type type)
        {
            xmlWriter.WriteStartElement(GetListRootElement(type));
            xmlWriter.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
            xmlWriter.WriteAttributeString("xmlns", "xsd", null, "http://www.w3.org/2001/XMLSchema");
        }

        protected virtual string GetListRootElement(Type type)
        {
            string name = type.Name;
            // Pluralises the type name with the en-gb culture, e.g. Invoice becomes Invoices; the
            // same name is used to read input lists and to write output lists.
            PluralizationService pluraliser = PluralizationService.CreateService(new System.Globalization.CultureInfo("en-gb"));

            return pluraliser.Pluralize(name);
        }

        protected void Upgrade(Version serializedVersion, QuaberiaObject organisationCode)
        {
            Version versionThatSupportsMultipleOrgs = new Version("2024.3.1");

            // Runs only when a connection is actually selected, since the organisation code is
            // folded into a copy of that connection.
            if(ShouldUpgrade(serializedVersion, versionThatSupportsMultipleOrgs) && ConnectionPointer.IsConnectionSet)
            {
                // Update: in 2024.3.1 the connection type changed such that the Yooz organisation code is part of the
                // connection details rather than the task. This way, we can connect into multiple Yooz organisations in a task
                try
                {
                    using(ConnectionService connectionService = new ConnectionService())
                    {
                        Objects.YoozConnection connection = ConnectionPointer.GetConnection(connectionService);
                        string orgCode = (string)organisationCode;

                        if(connection != null &&
                            !string.IsNullOrEmpty(orgCode))
                        {
                            // A new connection is created only when the stored one lacks an
                            // organisation code or has a different one; when the codes already
                            // match, the pointer is left unchanged.
                            if(string.IsNullOrEmpty(connection.Organisation?.Code) ||
                                connection.Organisation.Code != orgCode)
                            {
                                YoozConnection newConnection = new YoozConnection();
                                // The title gains the code as a suffix, e.g. "Main" with code FR01
                                // becomes "Main - FR01"; the base URL, application id and
                                // credentials are copied unchanged.
                                newConnection.Title = connection.Title + " - " + orgCode;
                                newConnection.BaseUrl = connection.BaseUrl;
                                newConnection.ApplicationId = connection.ApplicationId;
                                newConnection.Username = connection.Username;
                                newConnection.Password = connection.Password;
                                newConnection.Organisation = new OrganisationalUnit { Code = orgCode };

                                // Save the connection with the organisation code in it - replacing the existing connection if it already
                                // matches. This is important because we want to avoid creating duplicate connections in the Resource database
                                Objects.YoozConnection savedConnection = (Objects.YoozConnection)connectionService.SaveConnectionAvoidingDuplicates(newConnection);

                                // Assign the resultant connection pointer to the task
                                ConnectionPointer = new ConnectionPointer<YoozConnection>(savedConnection);
                            }
                        }
                    }

                    // Bump the recorded version
                    serializedVersion = versionThatSupportsMultipleOrgs;
                }
                catch(Exception ex)
                {
                    // Errors are reported but not rethrown, so loading the task continues with its
                    // existing connection pointer.
                    if(RunTime.CanLog)
                    {
                        RunTime.ActiveWorkflow.Log.Error(new Exception("An error occurred which prevented the Yooz connection being converted to a newer format", ex));
                    }
                    else
                    {
                        // As we are upgrading, we've lost the ability to use the logging system.
                        // Write to the window instead.
                        Console.WriteLine($"The following error occurred which prevented the Yooz being converted to a newer format");
                        Console.WriteLine(ex.StackTrace);
                    }
                }
            }
        }
    }
}
