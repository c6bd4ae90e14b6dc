/*
 * Holds one saved Sage 200 connection definition: the credentials and company name, which are
 * bound to workflow variables. At run time it also holds a live Application session and a SQL
 * connection to the company's database. Open validates the fields, then SetActiveCompany connects
 * if needed and selects the company by name. IsOpen reports whether the session's active company
 * still matches CompanyName. ConnectionString and DbConnection also go through SetActiveCompany,
 * so reading either one can open a session by itself. Close releases both the session and the SQL
 * connection, and DbConnection calls Close on any failure.
 */
using System;
using System.Data.SqlClient;
using System.Xml.Serialization;
using Sage.Accounting;
using Sage.Accounting.Common;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Interfaces;
using WeltaFen.Sage200V10.Extensions;
using WeltaFen.Sage200V10.UI;
using System.Data.Common;

namespace WeltaFen.Sage200V8.Helpers
{
    [Serializable]
    [ConnectionTypeName("Sage 200 v8 (2011)")]
    [ConnectionEditor(typeof(Sage200ConnectionEditor))]
    [HelpLink("sage-200/connection.html")]
    public class Sage200Company : SinglePersistentConnection, IDatabaseConnection
    {
        /// <summary>
        /// Created lazily on the first DbConnection read; Close disposes it and resets it to null.
        /// </summary>
        private SqlConnection _dbConnection;

        [WorkflowVariableKey("SAGE200_USERNAME")]
        public string Username { get; set; }

        [WorkflowVariableKey("SAGE200_PASSWORD")]
        public string Password { get; set; }

        [WorkflowVariableKey("SAGE200_COMPANY_NAME")]
        public string CompanyName { get; set; }

        [WorkflowVariableKey("SAGE200_COMPANY_PASSWORD")]
        public string CompanyPassword { get; set; }

        public bool UnattendedMode { get; set; }

        /// <summary>
        /// Runtime-only and not serialized, so a deserialized instance starts with no session and
        /// IsOpen is false.
        /// </summary>
        [XmlIgnore]
        public Application MMSApp { get; private set; }

        [XmlIgnore]
        public override bool IsOpen
        {
            get
            {
                // Turns false as soon as CompanyName changes after opening, until SetActiveCompany
                // selects the new company.
                return MMSApp != null && MMSApp.ActiveCompany != null && MMSApp.ActiveCompany.Name.Equals(CompanyName);
            }
        }

        /// <summary>
        /// Starts with empty strings, so a new instance fails IsValid until CompanyName and
        /// Username are set.
        /// </summary>
        public Sage200Company()
        {
            Username = string.Empty;
            Password = string.Empty;
            CompanyName = string.Empty;
            CompanyPassword = string.Empty;
            UnattendedMode = false;
        }

        /// <summary>
        /// Password and CompanyPassword are not checked, so an empty password still counts as
        /// valid.
        /// </summary>
        public bool IsValid()
        {
            bool result = false;
            if (!string.IsNullOrEmpty(CompanyName))
            {
                result = !string.IsNullOrEmpty(Username);
            }
            return result;
        }

        protected override bool Open(out string message)
        {
            message = string.Empty;
            if (IsValid())
            {
                // When the credentials connect but CompanyName, say "Demo", is not in the
                // session's list, the session is closed so the next attempt reconnects from
                // scratch.
                if (!SetActiveCompany())
                {
                    message = string.Format("Company '{0}' not found.", CompanyName);
                    Close();
                    return false;
                }
                // MMSApp is non-null here, because SetActiveCompany returns true only after
                // holding a session.
                message = string.Format("Successfully connected to Sage 200 Company '{0}'.", MMSApp.ActiveCompany.Name);
                return true;
            }
            message = "The company or username has not been specified.";
            return false;
        }

        /// <summary>
        /// Can be called repeatedly. Nulling both fields lets SetActiveCompany and DbConnection
        /// build fresh ones on the next use.
        /// </summary>
        public override void Close()
        {
            if (MMSApp != null)
            {
                MMSApp.Disconnect();
                MMSApp.Dispose();
                MMSApp = null;
            }

            if (_dbConnection != null)
            {
                _dbConnection.Dispose();
                _dbConnection = null;
            }
        }

        private Application GetApplication()
        {
            return CompanyHelper.GetConnection(Username, Password);
        }

        /// <summary>
        /// Reuses an existing session. If GetConnection returns null, MMSApp stays null and the
        /// method returns false, so the next call tries again.
        /// </summary>
        private bool SetActiveCompany()
        {
            if (MMSApp == null)
            {
                MMSApp = GetApplication();
            }

            if (MMSApp != null)
            {
                if (MMSApp.ActiveCompany != null && MMSApp.ActiveCompany.Name.Equals(CompanyName))
                {
                    return true;
                }
                // Clearing first means a failed search leaves no active company, and IsOpen
                // reports false.
                MMSApp.ActiveCompany = null;
                foreach (Company company in MMSApp.Companies)
                {
                    if (company.Name == CompanyName)
                    {
                        // The company password is applied only when one is set; an empty value
                        // leaves the Company object's password untouched.
                        if (!string.IsNullOrEmpty(CompanyPassword))
                        {
                            company.Password = CompanyPassword;
                        }
                        MMSApp.ActiveCompany = company;
                        return true;
                    }
                }
            }
            return false;
        }

        public override bool Equals(object obj)
        {
            // CompanyPassword and UnattendedMode take no part in equality.
            if (obj == null || !(obj is Sage200Company)) return false;
            var x = (Sage200Company)obj;
            return x.CompanyName == CompanyName && x.Username == Username && x.Password == Password;
        }

        public override int GetHashCode()
        {
            // Hashing only CompanyName stays consistent with Equals, because equal instances
            // always share CompanyName.
            if (CompanyName == null) return 0;
            return CompanyName.GetHashCode();
        }

        public string ConnectionString
        {
            get
            {
                // This getter has side effects: it may open a session or switch the active
                // company, and it throws when neither succeeds.
                if (SetActiveCompany())
                {
                    return MMSApp.ActiveCompany.ConnectionString();
                }

                throw new Exception("Unable to connect to Sage 200. Please check the connection specified on the task.");
            }
        }

        public DbConnection DbConnection
        {
            get
            {
                try
                {
                    // The connection string is read again at each reopen, so a later change of
                    // CompanyName reaches the company's own database.
                    if (_dbConnection == null)
                    {
                        _dbConnection = new SqlConnection();
                        _dbConnection.ConnectionString = this.ConnectionString;
                    }

                    // Only a Closed connection is reopened; a connection in any other state is
                    // returned as it is.
                    if (_dbConnection.State == System.Data.ConnectionState.Closed)
                    {
                        _dbConnection.ConnectionString = this.ConnectionString;
                        _dbConnection.Open();
                    }
                }
                catch
                {
                    // Any failure, whether getting the connection string or opening, releases both
                    // the session and the SQL connection before the original exception is
                    // rethrown.
                    Close();
                    throw;
                }

                return _dbConnection;
            }
        }

        public DatabaseTypeEnum DbType
        {
            get
            {
                // Always SQL Server, matching the SqlConnection built in DbConnection.
                return DatabaseTypeEnum.MsSql;
            }
        }

        /// <summary>
        /// Explicit interface implementation that forwards to the Type of
        /// SinglePersistentConnection.
        /// </summary>
        string IDatabaseConnection.Type => base.Type;
    }
}
