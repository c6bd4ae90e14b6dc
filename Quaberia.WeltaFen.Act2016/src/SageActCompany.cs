/*
 * Holds the settings for an ACT! 2016 connection and manages its logged-on framework. Open logs a
 * new framework on with the stored credentials and keeps it only if logon succeeds. Close cleans
 * up the shared field cache, logs off and disposes the framework, after which IsOpen is false. The
 * credentials are serializable and bound to workflow variable keys, while the live framework is
 * left out of XML.
 */
using System;
using System.Xml.Serialization;
using Act.Framework;
using WeltaFen.Act2016.Singletons;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;

namespace WeltaFen.Act2016
{
    [Serializable]
    [ConnectionTypeName("ACT! 2016")]
    [ConnectionEditor(typeof(UI.SageACTConnectionEditor))]
    [HelpLink("act/connection.html")]
    public class SageActCompany : PersistentConnection
    {
        #region Public Properties

        [WorkflowVariableKey("SAGEACT.USERNAME")]
        public string Username { get; set; }

        [WorkflowVariableKey("SAGEACT.PASSWORD")]
        public string Password { get; set; }

        [WorkflowVariableKey("SAGEACT.HOST")]
        public string Host { get; set; }

        [WorkflowVariableKey("SAGEACT.COMPANY")]
        public string Company { get; set; }

        public override bool IsOpen
        {
            get
            {
                return Framework != null && Framework.IsLoggedOn;
            }
        }

        [XmlIgnore]
        public ActFramework Framework { get; private set; }

        #endregion

        #region Public Methods

        public SageActCompany()
        {
            Username = string.Empty;
            Password = string.Empty;
            // Host starts as "." and the other settings start empty, so a new instance fails
            // IsValid until Username and Company are filled in.
            Host = ".";
            Company = string.Empty;
        }

        public bool IsValid()
        {
            var valid = false;

            // Password and Host are not checked here, so an empty password goes to LogOn
            // unchanged.
            if (!string.IsNullOrEmpty(Username) && !string.IsNullOrEmpty(Company))
            {
                valid = true;
            }

            return valid;
        }

        #endregion

        #region Private Methods

        protected override bool Open(out string message)
        {
            var success = false;
            message = string.Empty;

            if (IsValid())
            {
                var connection = new ActFramework();

                connection.LogOn(Username, Password, Host, Company);
                // After a failed logon the new framework is disposed and any existing Framework is
                // kept unchanged.
                if (connection.IsLoggedOn)
                {
                    Framework = connection;
                    success = true;
                }
                else
                {
                    message = "The login details are not valid, please check your Username and Password.";
                    connection.Dispose();
                }
            }
            else
            {
                message = "You have not entered all of the required information.";
            }

            return success;
        }

        public override void Close()
        {
            // Does nothing unless a logged-on framework is held. The shared FieldSingleton is
            // cleaned up before the framework is logged off and disposed.
            if (Framework != null && Framework.IsLoggedOn)
            {
                FieldSingleton.Cleanup();
                Framework.LogOff();
                Framework.Dispose();
                //free up sage act engine.
                Framework = null;
            }
        }

        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is SageActCompany))
            {
                return false;
            }

            var other = (SageActCompany)obj;

            return other.Company == Company && other.Username == Username
                && other.Password == Password && other.Host == Host;
        }

        public override int GetHashCode()
        {
            // Hashing only Company stays consistent with Equals, because instances that are equal
            // always share the same Company.
            return Company == null ? 0 : Company.GetHashCode();
        }

        #endregion
    }
}
