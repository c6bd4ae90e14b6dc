/*
 * Provides the shared run path for tasks that query an OLEDB database. RunInternal resolves the
 * selected connection through the parent's connection service and connects it through the
 * persistent connection service. Only then does it hand off to the subclass's RunOleDbInternal.
 * The resolved connection is kept in OleDbConnection so subclasses can reach its DbConnection
 * during their run. Provider, Source, Properties and AdditionalParameters hold settings in an
 * older per-task form, and only Upgrade reads them, turning them into a saved
 * OleDbConnectionString that ConnectionPointer then targets. Failures in RunInternal are logged
 * and recorded as ResultCode.Fail instead of being thrown.
 */
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Core.Serializers;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.OleDb;

namespace Quaberia.Database.OleDb
{
    /// <summary>
    /// Base class for communicating with an OLEDB database
    /// </summary>
    [Serializable]
    [SystemAttribute("Database", "OLEDB")]
    public abstract class BaseOleDbTask : Task, ILicense, IDatabaseQueryTask
    {
        #region Properties

        /// <summary>
        /// These four hidden values are the older per-task connection settings; within this class
        /// only Upgrade reads them.
        /// </summary>
        [Browsable(false)]
        public QuaberiaObject Provider { get; set; }
        [Browsable(false)]
        public QuaberiaObject Source { get; set; }
        [Browsable(false)]
        public QuaberiaObject Properties { get; set; }
        [Browsable(false)]
        public QuaberiaObject AdditionalParameters { get; set; }

        /// <summary>
        /// The connection to use.
        /// </summary>
        [Browsable(false)]
        [System.Xml.Serialization.XmlIgnore]
        public IDatabaseConnection DatabaseConnection
        {
            get
            {
                // A new ConnectionService is created and disposed on every read, so the pointer is
                // resolved again each time rather than cached.
                using (var connectionService = new ConnectionService())
                {
                    return ConnectionPointer.GetConnection(connectionService);
                }
            }
        }

        [Browsable(false)]
        [System.Xml.Serialization.XmlIgnore]
        public Dictionary<string, object> QueryParameters
        {
            get
            {
                // Returns a new empty dictionary on every read, so entries a caller adds to it are
                // not kept.
                return new Dictionary<string, object>();
            }
        }

        [Category("Connection Settings")]
        [DisplayName("OLEDB Connection")]
        [Description("The connection to the database")]
        [System.ComponentModel.Editor(typeof(Core.Editors.ConnectionTypeEditor<OleDbConnectionString>), typeof(System.Drawing.Design.UITypeEditor))]
        public ConnectionPointer<OleDbConnectionString> ConnectionPointer { get; set; }

        [Category("Query Settings")]
        [DisplayName("Query")]
        [Description("The query to run against the database")]
        [System.ComponentModel.Editor(typeof(Core.Editors.QueryTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public QuaberiaObject Query { get; set; }

        [Category("Query Settings")]
        [DisplayName("Timeout")]
        [Description("The time in seconds to wait for the query to execute")]
        public int Timeout { get; set; }

        #endregion Properties

        #region Protected Properties

        /// <summary>
        /// RunInternal sets this before calling RunOleDbInternal, and subclasses read its
        /// DbConnection, so it only holds a value during or after a run.
        /// </summary>
        protected OleDbConnectionString OleDbConnection { get; private set; }

        #endregion Protected Properties

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the BaseOleDbTask class
        /// </summary>
        public BaseOleDbTask()
        {
            Name = "Base Task";
            Provider = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            Source = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            Properties = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            AdditionalParameters = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            Query = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            // The 30-second default is what subclasses pass to the database helper calls as the
            // command timeout.
            Timeout = 30;

            ConnectionPointer = new ConnectionPointer<OleDbConnectionString>();
        }

        #endregion Constructor

        #region Protected Functions

        /// <summary>
        /// Abstract function that allows inheriting classes to run OLEDB-based actions.
        /// </summary>
        protected abstract QuaberiaObject RunOleDbInternal(IProgress progress, ILog log, QuaberiaObject input);

        #endregion Protected Functions

        #region Internal Functions

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            var output = new QuaberiaObject();

            try
            {
                // Resolution uses the parent's connection service. A null result means no
                // connection was chosen and is handled by the else branch.
                OleDbConnection = ConnectionPointer.GetConnection(Parent.ConnectionService);
                if (OleDbConnection != null)
                {
                    // If Connect returns false, the subclass is never called and the empty output
                    // created above is returned.
                    var connected = OleDbConnection.Connect(PersistentConnectionService.Instance, log);
                    if (connected)
                    {
                        output = RunOleDbInternal(progress, log, input);
                    }
                    else
                    {
                        LastResult = ResultCode.Fail;
                    }
                }
                else
                {
                    log.Error(string.Format("No connection to {0} has been selected in the task settings.", "an OLEDB database"));
                    LastResult = ResultCode.Fail;
                }
            }
            catch (Exception e)
            {
                // Any exception from resolving, connecting or the subclass run ends here. The
                // caller gets the initial empty output and a Fail result instead of an exception.
                log.Error(e);
                LastResult = ResultCode.Fail;
            }

            return output;
        }

        public override void Upgrade(Version serializedVersion)
        {
            var threshold = new Version("2.0.0");
            // ShouldUpgrade compares the serialized version with 2.0.0 to decide whether the old
            // per-task fields need converting into a stored connection.
            if (ShouldUpgrade(serializedVersion, threshold))
            {
                // Each old value is resolved with GetObjectValue and then cast back to
                // QuaberiaObject for the new connection's fields.
                var provider = QuaberiaObjectHelper.GetObjectValue(Provider, true, true, false);
                var source = QuaberiaObjectHelper.GetObjectValue(Source, true, true, false);
                var additionalParams = QuaberiaObjectHelper.GetObjectValue(AdditionalParameters, true, true, false);
                var properties = QuaberiaObjectHelper.GetObjectValue(Properties, true, true, false);

                // The title embeds the source value, so a source of S yields the title "OLEDB
                // connection to 'S'".
                var connection = new OleDbConnectionString
                {
                    Title = $"OLEDB connection to '{source}'",
                    Provider = (QuaberiaObject)provider,
                    Source = (QuaberiaObject)source,
                    AdditionalParams = (QuaberiaObject)additionalParams,
                    Properties = (QuaberiaObject)properties
                };

                try
                {
                    using (var connectionService = new ConnectionService())
                    {
                        // The pointer is built from the object the service returns rather than
                        // from connection, so it targets whichever stored instance the service
                        // hands back.
                        var cn = (OleDbConnectionString)connectionService.SaveConnectionAvoidingDuplicates(connection);

                        ConnectionPointer = new ConnectionPointer<OleDbConnectionString>(cn);
                    }
                    serializedVersion = threshold;
                }
                catch (Exception ex)
                {
                    // When no workflow log is available, the error and stack trace go to the
                    // console instead. Either way the exception is swallowed and ConnectionPointer
                    // keeps its previous value.
                    if (RunTime.CanLog)
                    {
                        RunTime.ActiveWorkflow.Log.Error(new Exception("An error occurred which prevented the database connection being converted to a newer format", ex));
                    }
                    else
                    {
                        Console.WriteLine("The following error occurred which prevented the database connection being converted to a newer format");
                        Console.WriteLine(ex.StackTrace);
                    }
                }
            }
        }

        #endregion Internal Functions
    }
}
