/*
 * Defines a persistent OLEDB connection. Its four editable parts are assembled into a connection
 * string, and Open uses that string to create and open an OleDbConnection held in DbConnection.
 * IsOpen closes a broken connection before reporting the state, and Close releases the connection.
 * Equality compares the assembled strings, while the hash code uses only Provider and Source.
 */
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Database.OleDb.Properties;
using System;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;

namespace Quaberia.Database.OleDb
{
    [Serializable]
    [ConnectionTypeName("OLEDB Database")]
    [ConnectionEditor(typeof(DefaultConnectionEditor), "Enter your database connection details", typeof(Resources), "oledb_logo")]
    [HelpLink("database/oledb-connection.html")]
    public class OleDbConnectionString : PersistentConnection, IDatabaseConnection
    {
        #region Properties

        [Category("OLEDB Connection Settings")]
        [DisplayName("Provider")]
        [Description("Enter the 'provider' parameter of the OLEDB connection string")]
        public QuaberiaObject Provider { get; set; }
        [Category("OLEDB Connection Settings")]
        [DisplayName("Source")]
        [Description("Enter the 'source' parameter of the OLEDB connection string")]
        public QuaberiaObject Source { get; set; }
        [Category("OLEDB Connection Settings")]
        [DisplayName("Properties")]
        [Description("Enter the 'properties' parameter of the OLEDB connection string")]
        public QuaberiaObject Properties { get; set; }
        [Category("OLEDB Connection Settings")]
        [DisplayName("Additional Parameters")]
        [Description("Allows you to specify any additional parameters for the connection string")]
        public QuaberiaObject AdditionalParams { get; set; }

        [Browsable(false)]
        public string ConnectionString
        {
            get
            {
                // The result stays empty only when all four parts are empty; Open treats an empty
                // string as no connection details.
                var connectionString = string.Empty;

                var provider = (string)Provider;
                var source = (string)Source;
                var properties = (string)Properties;
                var additionalParams = (string)AdditionalParams;

                if (!string.IsNullOrEmpty(provider) || !string.IsNullOrEmpty(source) || !string.IsNullOrEmpty(properties) || !string.IsNullOrEmpty(additionalParams))
                {
                    // Once any part is set, Provider and Data Source are always written, even when
                    // empty. For example, provider P, source S, no properties and additional "User
                    // ID=u;" give "Provider=P;Data Source=S;User ID=u;".
                    connectionString = $"Provider={provider};";
                    connectionString += $"Data Source={source};";

                    if (!string.IsNullOrEmpty(properties))
                    {
                        connectionString += $"Extended Properties={properties};";
                    }

                    // Additional parameters are appended as-is with no separator added, so they
                    // must carry their own key=value; format.
                    connectionString += additionalParams;
                }

                return connectionString;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        [Browsable(false)]
        public DbConnection DbConnection { get; private set; }

        [Browsable(false)]
        public DatabaseTypeEnum DbType
        {
            get
            {
                return DatabaseTypeEnum.OleDb;
            }
        }

        [Browsable(false)]
        public override bool IsOpen
        {
            get
            {
                // A broken connection is closed first so the check below can see it as Closed. If
                // closing throws, a warning is logged when a workflow log exists, and the Broken
                // state still makes the result false.
                if (DbConnection != null && DbConnection.State == ConnectionState.Broken)
                {
                    try
                    {
                        DbConnection.Close();
                    }
                    catch (Exception e)
                    {
                        if (RunTime.CanLog)
                        {
                            RunTime.ActiveWorkflow.Log.Warning("The '" + Title + "' connection is in a broken state, and the following error occurred when attempting to close it", e);
                        }
                    }
                }

                // Connecting, Executing and Fetching count as open as well as Open; the result is
                // false while no connection has been created.
                return DbConnection != null && DbConnection.State != ConnectionState.Closed && DbConnection.State != ConnectionState.Broken;
            }
        }

        #endregion Properties

        #region Constructor

        public OleDbConnectionString()
        {
            Provider = new QuaberiaObject(string.Empty);
            Source = new QuaberiaObject(string.Empty);
            AdditionalParams = new QuaberiaObject(string.Empty);
            Properties = new QuaberiaObject(string.Empty);
        }

        #endregion Constructor

        #region Internal Functions

        protected override bool Open(out string message)
        {
            var success = false;

            try
            {
                // Each successful call assigns a new OleDbConnection to DbConnection. Any
                // exception, including one from Open, is caught below and turned into a false
                // result carrying the exception message.
                if (!string.IsNullOrEmpty(ConnectionString))
                {
                    DbConnection = new OleDbConnection();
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
            catch (Exception ex)
            {
                message = ex.Message;
            }

            return success;
        }

        public override void Close()
        {
            // Does nothing if Open never created a connection.
            if (DbConnection != null)
            {
                DbConnection.Close();
            }
        }


        #endregion Internal Functions

        #region Public Functions

        /// <summary>
        /// Determines whether the specified System.Object is equal to the current System.Object
        /// </summary>
        /// <param name="obj">The System.Object to compare with the current System.Object</param>
        /// <returns>true if the specified System.Object is equal to the current System.Object; otherwise, false</returns>
        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is OleDbConnectionString))
            {
                return false;
            }
            // Two definitions are equal when their assembled strings match, even if their titles
            // differ.
            return ((OleDbConnectionString)obj).ConnectionString == ConnectionString;
        }

        /// <summary>
        /// Serves as a hash function for a particular type
        /// </summary>
        /// <returns>An int that is the hash code for this instance</returns>
        public override int GetHashCode()
        {
            unchecked
            {
                // Provider and Source text are combined with a 17/23 multiply-add; unchecked lets
                // the multiplication wrap instead of throwing on overflow.
                var hash = 17;
                hash = hash * 23 + (Provider != null ? Provider.ToString().GetHashCode() : 0);
                hash = hash * 23 + (Source != null ? Source.ToString().GetHashCode() : 0);
                return hash;
            }
        }

        string IDatabaseConnection.Type
        {
            get
            {
                // The interface's Type is answered explicitly with the base persistent
                // connection's Type.
                return base.Type;
            }
        }

        #endregion Public Functions
    }
}
