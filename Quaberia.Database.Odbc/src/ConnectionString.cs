/*
 * Describes one ODBC data source as a persistent connection. The DSN, user name and extra
 * parameters are stitched into an ODBC connection string. Open builds and opens an OdbcConnection
 * from that string, and the ODBC tasks pass the resulting DbConnection to DatabaseHelper. Details
 * shows the same string with any password value masked. IsOpen closes a connection it finds broken
 * before reporting the state.
 */
using System;
using System.Data;
using System.Data.Odbc;
using System.ComponentModel;
using System.Xml.Serialization;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Editors;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Database.Odbc.Properties;

namespace Quaberia.Database.Odbc
{
    [Serializable()]
    [ConnectionTypeName("ODBC Database")]
    [ConnectionEditor(typeof(DefaultConnectionEditor), "Enter your database connection details", typeof(Resources), "odbc_logo")]
    [HelpLink(Consts.HelpLink.Connection)]
    public class OdbcConnectionString : PersistentConnection, IDatabaseConnection
    {
        /// <summary>
        /// User Name
        /// </summary>
        [Category("ODBC Connection Settings")]
        [DisplayName("Username")]
        [Description("Enter the username to be used when connecting to the database")]
        public QuaberiaObject Username { get; set; }

        /// <summary>
        /// DSN
        /// </summary>
        [Category("ODBC Connection Settings")]
        [DisplayName("DSN")]
        [Description("Enter the Data Source Name for the ODBC driver")]
        public QuaberiaObject Dsn { get; set; }

        /// <summary>
        /// Additional Parameters
        /// </summary>
        [Category("ODBC Connection Settings")]
        [DisplayName("Additional Parameters")]
        [Description("Enter the username to be used when connecting to the database")]
        public QuaberiaObject AdditionalParams { get; set; }

        [Category("Connection String")]
        [DisplayName("Connection String")]
        [Description("Allows you to specify any additional parameters for the connections string")]
        public override string Details
        {
            get
            {
                // Parses ConnectionString and replaces the password value with the same number of
                // asterisks, so pwd=abc becomes pwd=***. Only the first key found, password before
                // pwd, is masked.
                var cleanConnectionStringBuilder = new OdbcConnectionStringBuilder();
                cleanConnectionStringBuilder.ConnectionString = this.ConnectionString;

                if (cleanConnectionStringBuilder.ContainsKey("password"))
                {
                    cleanConnectionStringBuilder["password"] = new string('*', cleanConnectionStringBuilder["password"].ToString().Length);
                }
                else if (cleanConnectionStringBuilder.ContainsKey("pwd"))
                {
                    cleanConnectionStringBuilder["pwd"] = new string('*', cleanConnectionStringBuilder["pwd"].ToString().Length);
                }

                return cleanConnectionStringBuilder.ToString();
            }
        }

        /// <summary>
        /// User defined connection string
        /// </summary>
        [Browsable(false)]
        public string ConnectionString
        {
            get
            {
                // Each part is added only when non-empty, in the order DSN, uid, then extra
                // parameters. For example, DSN Sales, user user1 and extra PWD=x give
                // Dsn=Sales;uid=user1;PWD=x. Extra parameters are appended verbatim, so they must
                // carry their own separators. With nothing set the result is an empty string,
                // which Open rejects.
                string connection = string.Empty;
                // The QuaberiaObject properties convert implicitly to strings here, and these
                // locals shadow the property names.
                string Username = this.Username;
                string DSN = this.Dsn;
                string addParms = this.AdditionalParams;

                if (!string.IsNullOrEmpty(DSN))
                {
                    connection += string.Format("Dsn={0};", DSN);
                }

                if (!string.IsNullOrEmpty(Username))
                {
                    connection += string.Format("uid={0};", Username);
                }

                if (!String.IsNullOrEmpty(addParms))
                {
                    connection += addParms;
                }

                return connection;
            }
        }

        /// <summary>
        /// The ADODB connection to the database
        /// </summary>
        [XmlIgnore()]
        [Browsable(false)]
        public System.Data.Common.DbConnection DbConnection { get; private set; }

        /// <summary>
        /// The type of the database
        /// </summary>
        [Browsable(false)]
        new public DatabaseTypeEnum DbType
        {
            // Declared with new, so this constant Odbc value is seen only through an
            // OdbcConnectionString reference, not through the base type.
            get
            {
                return DatabaseTypeEnum.Odbc;
            }
        }

        /// <summary>
        /// Is the connection currently open.
        /// </summary>
        [Browsable(false)]
        public override bool IsOpen
        {
            get
            {
                bool result = false;

                if (this.DbConnection != null)
                {
                    // A Broken connection is closed first; if closing throws, the error is only
                    // logged as a warning, and only when the active workflow can log.
                    if (this.DbConnection.State == ConnectionState.Broken)
                    {
                        try
                        {
                            this.DbConnection.Close();
                        }
                        catch (Exception ex)
                        {
                            if (RunTime.CanLog)
                            {
                                RunTime.ActiveWorkflow.Log.Warning($"The '{base.Title}' connection is in a broken state, and the following error occurred when attempting to close it", ex);
                            }
                        }
                    }

                    // Open, Connecting, Executing and Fetching count as open; Closed and Broken do
                    // not.
                    result = this.DbConnection.State != ConnectionState.Closed && this.DbConnection.State != ConnectionState.Broken;
                }

                return result;
            }
        }

        public OdbcConnectionString()
        {
            this.Username = new QuaberiaObject(string.Empty);
            this.Dsn = new QuaberiaObject(string.Empty);
            this.AdditionalParams = new QuaberiaObject(string.Empty);
        }

        /// <summary>
        /// Opens a new ODBC Connection
        /// </summary>
        protected override bool Open(out string message)
        {
            bool result = false;

            try
            {
                // Each successful path assigns a new OdbcConnection to DbConnection; any error
                // while opening is returned through message with a false result instead of being
                // thrown.
                if (!string.IsNullOrEmpty(this.ConnectionString))
                {
                    this.DbConnection = new OdbcConnection();
                    this.DbConnection.ConnectionString = this.ConnectionString;
                    this.DbConnection.Open();

                    result = true;
                    message = "Successfully connected to the database.";
                }
                else
                {
                    message = "No connection details have been provided.";
                }
            }
            catch (Exception ex)
            {
                message = ex.Message;
            }

            return result;
        }

        /// <summary>
        /// Close the connection
        /// </summary>
        public override void Close()
        {
            // Does nothing when Open was never called or failed before DbConnection was assigned.
            if (this.DbConnection != null)
            {
                this.DbConnection.Close();
            }
        }

        /// <summary>
        /// Must override object Equals
        /// </summary>
        public override bool Equals(object obj)
        {
            // Two connections are equal when their built connection strings match, so the same
            // DSN, user and extra parameters compare equal whatever their Title.
            if (obj == null || !(obj is OdbcConnectionString))
            {
                return false;
            }

            return ((OdbcConnectionString)obj).ConnectionString == this.ConnectionString;
        }

        /// <summary>
        /// Must override object GetHashCode
        /// </summary>
        public override int GetHashCode()
        {
            // Hashes only the user name's string form, so all connections with the same user name
            // share a hash value.
            return this.Username.ToString().GetHashCode();
        }

        /// <summary>
        /// Explicit interface member that exposes the base Type through IDatabaseConnection.
        /// </summary>
        string IDatabaseConnection.Type => base.Type;
    }
}
