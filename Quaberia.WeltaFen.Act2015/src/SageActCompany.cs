using System;
using Quaberia.Core.Connections;
using System.Xml.Serialization;
using Act.Framework;
using Quaberia.Core.Attributes;
using WeltaFen.Act2016.UI;
using WeltaFen.Act2016.Singletons;

namespace WeltaFen.Act2015
{
    /// <summary>
    /// Connection settings are stored with the workflow, so the framework itself is excluded from
    /// serialization and rebuilt by Open.
    /// </summary>
    [Serializable]
    [ConnectionTypeName("ACT! 2015")]
    [ConnectionEditor(typeof(SageACTConnectionEditor))]
    [HelpLink("act/connection.html")]
    public class SageActCompany : PersistentConnection
    {
        #region Properties

        [WorkflowVariableKey("SAGEACT.USERNAME")]
        public string Username { get; set; }

        [WorkflowVariableKey("SAGEACT.PASSWORD")]
        public string Password { get; set; }

        [WorkflowVariableKey("SAGEACT.HOST")]
        public string Host { get; set; }

        [WorkflowVariableKey("SAGEACT.COMPANY")]
        public string Company { get; set; }

        /// <summary>
        /// Returns true if the connection is open
        /// </summary>
        public override bool IsOpen { get { return Framework != null && Framework.IsLoggedOn; } }

        /// <summary>
        /// The ACT! framework
        /// </summary>
        [XmlIgnore]
        public ActFramework Framework { get; private set; }
        #endregion

        /// <summary>
        /// Sets up the connection
        /// </summary>
        public SageActCompany()
        {
            // Setup the default values manually
            this.Username = string.Empty;
            this.Password = string.Empty;
            // "." is the default host and is passed to LogOn as given when the user leaves it
            // unchanged.
            this.Host = ".";
            this.Company = string.Empty;
        }

        /// <summary>
        /// Checks that the required settings have been set
        /// </summary>
        /// <returns></returns>
        public bool IsValid()
        {
            bool ret = false;
            // Password and Host are not required here, so an empty password still reaches LogOn.
            if (!string.IsNullOrEmpty(this.Username) && !string.IsNullOrEmpty(this.Company))
            {
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// Opens the connection
        /// </summary>
        /// <returns></returns>
        protected override bool Open(out string message)
        {
            // Initialise ret, determines if connection opens
            // message is output text for failure reason
            bool ret = false;
            message = string.Empty;

            // Only make ACT! connection if required settings are valid
            if (this.IsValid())
            {
                // Attempt to connect to ACT!
                ActFramework framework = new ActFramework();
                // The framework is only kept once IsLoggedOn is true, so IsOpen never reports a
                // half-open connection.
                framework.LogOn(this.Username, this.Password, this.Host, this.Company);
                if (framework.IsLoggedOn)
                {
                    this.Framework = framework;
                    ret = true;
                }
                else
                {
                    message = "The login details are not valid, please check your Username and Password.";
                    // A failed logon disposes its own framework, leaving Framework as it was.
                    framework.Dispose();
                }
            }
            else
            {
                message = "You have not entered all of the required information.";
            }

            // Return
            return ret;
        }

        /// <summary>
        /// Closes the connection and releases the memory
        /// </summary>
        public override void Close()
        {
            // Close does nothing when no framework is held or it is already logged off, so calling
            // it twice is harmless.
            if (this.Framework != null && this.Framework.IsLoggedOn)
            {
                // Clear Field Cache
                FieldSingleton.Cleanup();
                this.Framework.LogOff();
                this.Framework.Dispose();
                this.Framework = null;
            }
        }

        /// <summary>
        /// Get whether the specified object is equal to the current connection
        /// </summary>
        public override bool Equals(object obj)
        {
            // Any other type, or null, is never equal to this connection.
            if (obj == null || !(obj is SageActCompany))
            {
                return false;
            }

            SageActCompany comp = (SageActCompany)obj;
            // Two connections are equal only when all four settings match, password included.
            return (comp.Company == this.Company && comp.Username == this.Username && comp.Password == this.Password && comp.Host == this.Host);
        }

        /// <summary>
        /// Hashcode of the company is the hashcode of the company name
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // Equal connections always share a company name, so hashing on the name alone keeps
            // Equals and GetHashCode consistent.
            return this.Company != null ? Company.GetHashCode() : 0;
        }
    }
}
