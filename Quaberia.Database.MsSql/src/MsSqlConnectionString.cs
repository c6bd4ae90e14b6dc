/*
 * Holds SQL Server connection settings as QuaberiaObjects, composes them into an ADO.NET
 * connection string, and manages one SqlConnection over that string. Open creates and opens the
 * SqlConnection only when the composed string is non-empty, reporting the outcome through its
 * message instead of throwing. IsOpen first closes a connection found in the Broken state, then
 * reports it as not open. Equality compares the composed connection strings, while the hash code
 * uses Instance alone.
 */
using System;
using System.ComponentModel;
using System.Data.Common;
using System.Xml.Serialization;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Database.MsSql;
using Quaberia.Database.MsSql.Properties;

namespace Quaberia.Database.MsSql
{
    [Serializable]
    [ConnectionEditor(typeof(DefaultConnectionEditor), "Enter your database connection details", typeof(Resources), "sql_server")]
    [HelpLink("database/sql-server-connection.html")]
    [ConnectionTypeName("MS SQL Database")]
    public class MsSqlConnectionString : PersistentConnection, IDatabaseConnection
    {
        #region Editable Properties

        [Category("MS SQL Connection Settings"), DisplayName("Username"), Description("Enter your username for SQL Server")]
        public QuaberiaObject Username { get; set; }

        [Category("MS SQL Connection Settings"), DisplayName("Password"), Description("Enter your password for SQL Server"), PasswordPropertyText(true)]
        public QuaberiaObject Password { get; set; }

        [Category("MS SQL Connection Settings"), DisplayName("Instance"), Description("Enter the name of the SQL server instance to connect to")]
        public QuaberiaObject Instance { get; set; }

        [Category("MS SQL Connection Settings"), DisplayName("Database"), Description("Enter the name of the database to connect to")]
        public QuaberiaObject Database { get; set; }

        [Category("MS SQL Connection Settings"), DisplayName("Additional Parameters"), Description("Enter any additional parts of the connection string here")]
        public QuaberiaObject AdditionalParams { get; set; }

        #endregion

        #region Constructor

        public MsSqlConnectionString()
        {
            // Every setting starts empty, so a new instance composes an empty ConnectionString and
            // Open declines to connect.
            this.Username = new QuaberiaObject(string.Empty);
            this.Password = new QuaberiaObject(string.Empty);
            this.Instance = new QuaberiaObject(string.Empty);
            this.Database = new QuaberiaObject(string.Empty);
            this.AdditionalParams = new QuaberiaObject(string.Empty);
        }
        #endregion

        #region Properties

        [Browsable(false)]
        public string ConnectionString
        {
            get
            {
                var output = string.Empty;

                var username = (string)Username;
                var password = (string)Password;
                var instance = (string)Instance;
                var database = (string)Database;
                var additional = (string)AdditionalParams;

                // The result is empty only when all five values are empty; otherwise every key is
                // written even if blank. For example, instance srv, database db, user u, password
                // p and no extras give Data Source=srv;Initial Catalog=db;User Id=u;Password=p;
                // with a trailing semicolon.
                if (!string.IsNullOrEmpty(instance) || !string.IsNullOrEmpty(database) || !string.IsNullOrEmpty(username) || !string.IsNullOrEmpty(password) || !string.IsNullOrEmpty(additional))
                {
                    output = $"Data Source={instance};Initial Catalog={database};User Id={username};Password={password};{additional}";
                }

                return output;
            }
        }

        /// <summary>
        /// Set by Open and left assigned after Close; excluded from XML serialization.
        /// </summary>
        [XmlIgnore, Browsable(false)]
        public DbConnection DbConnection { get; private set; }

        [Browsable(false)]
        public DatabaseTypeEnum DbType
        {
            get
            {
                return DatabaseTypeEnum.MsSql;
            }
        }

        string IDatabaseConnection.Type
        {
            // Explicit interface implementation that exposes the base class's connection type to
            // IDatabaseConnection callers.
            get => base.Type;
        }

        [Browsable(false)]
        public override bool IsOpen
        {
            get
            {
                // A broken connection is closed before the state check; a failure while closing is
                // logged as a warning only when a workflow log is available, and is otherwise
                // swallowed.
                if (DbConnection != null && DbConnection.State == System.Data.ConnectionState.Broken)
                {
                    try
                    {
                        DbConnection.Close();
                    }
                    catch (Exception ex)
                    {
                        if (RunTime.CanLog)
                        {
                            RunTime.ActiveWorkflow.Log.Warning($"The '{Title}' connection is in a broken state, and the following error occurred when attempting to close it", ex);
                        }
                    }
                }

                // Open means a connection object exists and is in any state other than Closed or
                // Broken.
                return DbConnection != null && DbConnection.State != System.Data.ConnectionState.Closed && DbConnection.State != System.Data.ConnectionState.Broken;
            }
        }

        #endregion

        protected override bool Open(out string message)
        {
            bool success = false;
            try
            {
                // When no settings are filled in, nothing is created and the method returns false
                // with an explanatory message.
                if (!string.IsNullOrEmpty(ConnectionString))
                {
                    // DbConnection is assigned before Open runs, so a failed open still leaves the
                    // unopened connection object in DbConnection.
                    DbConnection = new System.Data.SqlClient.SqlConnection();
                    DbConnection.ConnectionString = ConnectionString;
                    DbConnection.Open();
                    success = true;
                    message = "Successfully connected to the database.";
                }
                else
                {
                    message = "No connection details have been provided.";
                }
            }
            catch (Exception e)
            {
                // Any exception becomes the returned message, with success left false.
                message = e.Message;
            }

            return success;
        }

        public override void Close()
        {
            if (DbConnection != null)
            {
                DbConnection.Close();
            }
        }

        #region Equality override

        /// <summary>
        /// Two connections are equal when their composed strings match, so the credentials and
        /// additional parameters all take part in the comparison.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is MsSqlConnectionString))
                return false;

            return ((MsSqlConnectionString)obj).ConnectionString == this.ConnectionString;
        }

        public override int GetHashCode()
        {
            // The hash depends on Instance alone, so connections that differ only in database or
            // credentials share a hash value; a null Instance hashes to 0.
            if (Instance == null)
            {
                return 0;
            }

            return Instance.ToString().GetHashCode();
        }

        #endregion
    }
}
