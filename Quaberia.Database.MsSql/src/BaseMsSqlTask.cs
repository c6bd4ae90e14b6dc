/*
 * Base class for the SQL Server tasks. RunInternal resolves the task's ConnectionPointer into an
 * MsSqlConnectionString, connects it through the persistent connection service, stores it in
 * MsSqlConnection, and only then hands control to the subclass's RunMsSqlInternal. Each of these
 * ends as ResultCode.Fail with an empty result object: a missing connection, a failed connect, or
 * any exception thrown by the subclass. The hidden Instance, Username, Password, Database and
 * AdditionalParameters properties are read only by Upgrade, which folds them into a saved
 * connection and repoints ConnectionPointer at it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Common;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Editors;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Core.Serializers;
using System.Threading.Tasks;
using System.Drawing.Design;
using Quaberia.Database.MsSql.Properties;
using System.Xml.Serialization;

namespace Quaberia.Database.MsSql
{
    /// <summary>
    /// Database adaptor for executing tasks against a SQL Server database
    /// </summary>
    [Serializable]
    [System("Database", "SQL Server")]
    public abstract class BaseMsSqlTask : Core.Task, ILicense, IDatabaseQueryTask
    {
        #region Editable properties

        /// <summary>
        /// Legacy connection field hidden from the property grid; Upgrade reads it together with
        /// Username, Password, Database and AdditionalParameters to build a saved connection.
        /// </summary>
        [Browsable(false)]
        public QuaberiaObject Instance { get; set; }

        [Browsable(false)]
        public QuaberiaObject Username { get; set; }

        [Browsable(false)]
        public QuaberiaObject Password { get; set; }

        [Browsable(false)]
        public QuaberiaObject Database { get; set; }

        /// <summary>
        /// Selects a saved connection; RunInternal resolves it against the parent workflow's
        /// connection service on every run.
        /// </summary>
        [Category("Connection Settings"), DisplayName("SQL Server Connection"), Description("The connection to the database"), Editor(typeof(ConnectionTypeEditor<MsSqlConnectionString>), typeof(UITypeEditor))]
        public ConnectionPointer<MsSqlConnectionString> ConnectionPointer { get; set; }

        [Browsable(false)]
        public QuaberiaObject AdditionalParameters { get; set; }

        /// <summary>
        /// Resolves the pointer against a new ConnectionService that is disposed as soon as the
        /// lookup returns; excluded from XML serialization.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        public IDatabaseConnection DatabaseConnection
        {
            get
            {
                using (var connections = new ConnectionService())
                {
                    return ConnectionPointer.GetConnection(connections);
                }
            }
        }

        [Browsable(false)]
        [XmlIgnore]
        public Dictionary<string, object> QueryParameters
        {
            // Builds a new empty dictionary on each read, so entries a caller adds to the returned
            // dictionary are not kept.
            get { return new Dictionary<string, object>(); }
        }

        [Category("Query Settings"), DisplayName("Query"), Description("The query to run against the database"), Editor(typeof(QueryTypeEditor), typeof(UITypeEditor))]
        public QuaberiaObject Query { get; set; }

        /// <summary>
        /// Seconds passed to the subclasses as the command timeout; the constructor sets 30, and
        /// SqlDataTableSelect applies it only when it has a value.
        /// </summary>
        [Category("Query Settings"), DisplayName("Operation Timeout"), Description("The time in seconds to wait for the task to execute. The default is 30 seconds.")]
        public int? TimeoutInt { get; set; }

        /// <summary>
        /// The MsSql connection string object for this task to use
        /// </summary>
        protected MsSqlConnectionString MsSqlConnection { get; private set; }

        #endregion

        public BaseMsSqlTask()
        {
            Name = "Base MS Sql Task";

            Instance = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            Username = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            Password = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            Database = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            Query = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            TimeoutInt = 30;
            ConnectionPointer = new ConnectionPointer<MsSqlConnectionString>();
        }

        /// <summary>
        /// Runs this task
        /// </summary>
        /// <param name="log">The log to write to</param>
        /// <param name="input">The input for this task</param>
        /// <returns>The result of this task</returns>
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            // Stays an empty object on every failure path, so callers always get a non-null result
            // and must read LastResult to tell success from failure.
            QuaberiaObject result = new QuaberiaObject();

            try
            {
                // Get the MsSql connection
                MsSqlConnection = ConnectionPointer.GetConnection(Parent.ConnectionService);

                // A null here means no connection was chosen in the task settings, which the else
                // branch logs.
                if (MsSqlConnection != null)
                {
                    // Connect reports failure by returning false rather than throwing; in that
                    // case the subclass never runs and this method logs nothing further.
                    if (MsSqlConnection.Connect(PersistentConnectionService.Instance, log))
                    {
                        // MsSqlConnection is assigned before this call, so subclasses can rely on
                        // its DbConnection and settings inside RunMsSqlInternal.
                        result = RunMsSqlInternal(progress, log, input);
                    }
                    else
                    {
                        LastResult = ResultCode.Fail;
                    }
                }
                else
                {
                    log.Error(string.Format("No connection to {0} has been selected in the task settings.", "SQL Server"));
                    LastResult = ResultCode.Fail;
                }
            }
            catch (Exception ex)
            {
                // Also catches exceptions escaping RunMsSqlInternal, so a subclass that throws
                // ends as Fail instead of propagating to the workflow.
                log.Error(ex);
                LastResult = ResultCode.Fail;
            }

            return result;
        }

        /// <summary>
        /// Implementations must override this method instead of <see cref="RunInternal"/> as we have already ensured a connection to SQL Server exists when calling this method.
        /// </summary>
        /// <param name="progress">The progress reporter for this task</param>
        /// <param name="log">The log to write to</param>
        /// <param name="input">The input into this task</param>
        /// <returns>The resulting QuaberiaObject from processing the <paramref name="input"/></returns>
        protected abstract QuaberiaObject RunMsSqlInternal(IProgress progress, ILog log, QuaberiaObject input);

        /// <summary>
        /// Upgrades the task
        /// </summary>
        /// <param name="serializedVersion"></param>
        public override void Upgrade(Version serializedVersion)
        {
            Version v2 = new Version("2.0.0");
            // Only serialized versions that ShouldUpgrade flags against 2.0.0 are converted; any
            // other version keeps the ConnectionPointer it was saved with.
            if (this.ShouldUpgrade(serializedVersion, v2))
            {
                string database = this.Database.GetObjectValue();
                string username = Username.GetObjectValue();
                string password = Password.GetObjectValue();
                string instance = Instance.GetObjectValue();
                string additionalParameters = AdditionalParameters.GetObjectValue();

                // Copies the legacy values into a new connection titled after the database; for
                // example, database Sales gives the title MSSQL connection to 'Sales'.
                MsSqlConnectionString conn = new MsSqlConnectionString()
                {
                    Title = string.Format("MSSQL connection to '{0}'", database),
                    Username = username,
                    Password = password,
                    Database = database,
                    Instance = instance,
                    AdditionalParams = additionalParameters
                };

                try
                {
                    using (var connections = new ConnectionService())
                    {
                        var saved = (MsSqlConnectionString)connections.SaveConnectionAvoidingDuplicates(conn);
                        // The pointer is built from the object returned by
                        // SaveConnectionAvoidingDuplicates rather than from conn.
                        ConnectionPointer = new ConnectionPointer<MsSqlConnectionString>(saved);
                    }
                    serializedVersion = v2;
                }
                catch (Exception ex)
                {
                    // On failure ConnectionPointer keeps its previous value; the error goes to the
                    // active workflow log when logging is available, otherwise the message and
                    // stack trace go to the console.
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
    }
}
