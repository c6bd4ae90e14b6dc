/*
 * Gives the ODBC tasks one shared run path. RunInternal resolves the chosen OdbcConnectionString
 * through the parent workflow's connection service and connects it through the persistent
 * connection service. Only then does it hand control to the subclass's RunODBCInternal, which
 * reads the open connection from the protected OdbcConnection property. A missing connection, a
 * failed connect or any exception becomes a Fail result with an empty output object instead of
 * propagating. The DSN, Username and AdditionalParameters fields are read only by Upgrade, which
 * folds them into a saved connection record and points ConnectionPointer at it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml.Serialization;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Editors;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Core.Serializers;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;

namespace Quaberia.Database.Odbc
{
    [Serializable()]
    [SystemAttribute("Database", Consts.SystemName)]
    public abstract class BaseOdbcTask : Task, ILicense, IDatabaseQueryTask
    {
        /// <summary>
        /// Set at the start of each RunInternal call, before RunODBCInternal runs; subclasses take
        /// DbConnection from it, so it only holds the current connection during a run.
        /// </summary>
        protected OdbcConnectionString OdbcConnection { get; private set; }

        public BaseOdbcTask()
        {
            this.Name = "Base Task";
            // The old inline fields start as empty static values so Upgrade can read them even
            // when a serialized task never set them; ConnectionPointer is created so a new task
            // never has a null pointer.
            this.DSN = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            this.Username = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            this.AdditionalParameters = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            this.Query = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            this.Timeout = 30;
            this.ConnectionPointer = new ConnectionPointer<OdbcConnectionString>(); 
        }

        /// <summary>
        /// Data Source Name
        /// </summary>
        [Browsable(false)]
        public QuaberiaObject DSN { get; set; }

        /// <summary>
        /// User Name
        /// </summary>
        [Browsable(false)]
        public QuaberiaObject Username { get; set; }

        /// <summary>
        /// Additional Parameters
        /// </summary>
        [Browsable(false)]
        public QuaberiaObject AdditionalParameters { get; set; }

        /// <summary>
        /// The connection to the database to  be used.
        /// </summary>
        [Category("Connection Settings")]
        [DisplayName("ODBC Connection")]
        [Description("The connection to the database")]
        [Editor(typeof(ConnectionTypeEditor<OdbcConnectionString>), typeof(UITypeEditor))]
        public ConnectionPointer<OdbcConnectionString> ConnectionPointer { get; set; }

        /// <summary>
        /// The connection to the database to  be used.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore()]
        public IDatabaseConnection DatabaseConnection
        {
            get
            {
                // Resolves the pointer through a short-lived ConnectionService that is disposed as
                // soon as the lookup returns; unlike RunInternal, it does not use the parent
                // workflow's service.
                using (var connectionService = new ConnectionService())
                {
                    return this.ConnectionPointer.GetConnection(connectionService);
                }
            }
        }

        /// <summary>
        /// Query Parameters
        /// </summary>
        [Browsable(false)]
        [XmlIgnore()]
        public Dictionary<string, object> QueryParameters
        {
            get
            {
                // Returns a new empty dictionary on every read, so ODBC queries carry no named
                // parameters and changes made to the returned dictionary are not kept.
                return new Dictionary<string, object>();
            }
        }

        /// <summary>
        /// The query to run against the database
        /// </summary>
        [Category("Query Settings")]
        [DisplayName("Query")]
        [Description("The query to run against the database")]
        [Editor(typeof(QueryTypeEditor), typeof(UITypeEditor))]
        public QuaberiaObject Query { get; set; }

        /// <summary>
        /// Timeout
        /// </summary>
        [Category("Query Settings")]
        [DisplayName("Timeout")]
        [Description("The time in seconds to wait for the query to execute")]
        public int Timeout { get; set; }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            QuaberiaObject output = new QuaberiaObject();

            try
            {
                // Uses the parent workflow's connection service, so Parent must be set before the
                // task runs; a null result means no connection has been selected.
                this.OdbcConnection = this.ConnectionPointer.GetConnection(this.Parent.ConnectionService);

                if (this.OdbcConnection != null)
                {
                    // When Connect returns false, RunODBCInternal is skipped and the empty output
                    // is returned with a Fail result.
                    if (this.OdbcConnection.Connect(PersistentConnectionService.Instance, log))
                    {
                        output = RunODBCInternal(progress, log, input);
                    }
                    else
                    {
                        this.LastResult = ResultCode.Fail;
                    }
                }
                else
                {
                    log.Error(string.Format("No connection to {0} has been selected in the task settings.", "an ODBC database"));
                    this.LastResult = ResultCode.Fail;
                }
            }
            catch (Exception ex)
            {
                // Exceptions from resolving, connecting or the subclass body are logged and
                // recorded as Fail, so the caller gets the output object (possibly empty) instead
                // of an exception.
                log.Error(ex);
                this.LastResult = ResultCode.Fail;
            }

            return output;
        }

        /// <summary>
        /// Each concrete task implements this; it runs only after OdbcConnection is set and
        /// connected, and each implementation here sets LastResult itself.
        /// </summary>
        protected abstract QuaberiaObject RunODBCInternal(IProgress progress, ILog log, QuaberiaObject input);

        /// <summary>
        /// Upgrade this task from a prevous version of Xcalibur
        /// </summary>
        /// <param name="serializedVersion">The version this object was serialized at</param>
        public override void Upgrade(Version serializedVersion)
        {
            // ShouldUpgrade compares serializedVersion against 2.0.0 to decide whether the inline
            // DSN, Username and AdditionalParameters values must be moved into a connection
            // record.
            var version200 = new Version("2.0.0");

            if (base.ShouldUpgrade(serializedVersion, version200))
            {
                // The values are copied into a new OdbcConnectionString whose title embeds the
                // DSN; for example, DSN Sales gives the title ODBC connection to 'Sales'.
                string dsn = DSN.GetObjectValue(true, true, false);
                string uname = Username.GetObjectValue(true, true, false);
                string addparms = AdditionalParameters.GetObjectValue(true, true, false);

                var connection = new OdbcConnectionString();
                connection.Title = String.Format("ODBC connection to '{0}'", dsn);
                connection.Dsn = dsn;
                connection.Username = uname;
                connection.AdditionalParams = addparms;

                try
                {
                    using (var connManager = new ConnectionService())
                    {
                        // The pointer is built around the connection returned by the save, not the
                        // local object, so it refers to whatever record the service kept.
                        var dbConnection = (OdbcConnectionString)connManager.SaveConnectionAvoidingDuplicates(connection);
                        this.ConnectionPointer = new ConnectionPointer<OdbcConnectionString>(dbConnection);
                    }

                    serializedVersion = version200;
                }
                catch (Exception ex)
                {
                    // On failure the task keeps its previous ConnectionPointer. The error goes to
                    // the active workflow log when that can log, otherwise to the console as the
                    // inner exception's stack trace.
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
