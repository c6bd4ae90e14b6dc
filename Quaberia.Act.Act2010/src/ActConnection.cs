/*
 * Holds the four ACT! login values, checks them, and compares connections by value. IsValid is the
 * cheap check used before logging on, while TestConnection performs a real log on and log off.
 */
using Act.Framework;
using System;
using Quaberia.Act.Act2010.Properties;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;

namespace Quaberia.Act.Act2010
{
    [Serializable]
                    [ConnectionTypeNameAttribute(Consts.ConnectionName)]
                    [ConnectionEditorAttribute(typeof(GenericConnectionEditor), Consts.ConnectionHelpText, typeof(Resources), Consts.ImageName)]
    [HelpLink(Consts.HelpLink.Connection)]
    public class ActConnection : Connection
    {
        #region Public Properties
        public string Username { get; set; }
        public string Password { get; set; }
        public string Host { get; set; }
        public string Company { get; set; }
        #endregion

        #region Constructors
        public ActConnection()
        {
            Username = string.Empty;
            Password = string.Empty;
            // Only Company must be filled for IsValid. Username, Password and Host may stay as set
            // here.
            Host = ".";
            Company = string.Empty;
        }
        #endregion

        #region Public Methods
        public bool IsValid()
        {
            bool returnValue = false;

            if (!string.IsNullOrEmpty(Company))
            {
                returnValue = true;
            }

            return returnValue;
        }

        /// <summary>
        /// Returns true only when LogOn leaves the framework logged on. Any other outcome,
        /// including a thrown exception, ends with the generic login message, since that message is
        /// assigned whenever returnValue is still false.
        /// </summary>
        public override bool TestConnection(out string errorMsg)
        {
            bool returnValue = false;
            errorMsg = string.Empty;

            if (IsValid())
            {
                try
                {
                    // The framework is disposed by the using block whether or not LogOff ran.
                    using (ActFramework af = new ActFramework())
                    {
                        af.LogOn(Username, Password, Host, Company);

                        if (af.IsLoggedOn)
                        {
                            returnValue = true;
                            af.LogOff();
                        }
                    }
                }
                catch (Exception ex)
                {
                    errorMsg = ex.Message;
                }


                if (!returnValue)
                {
                    errorMsg = "The login details are not valid, please check your Username and Password.";
                }
            }
            else
            {
                errorMsg = "You have not entered all of the required information.";
            }

            return returnValue;
        }

        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is ActConnection))
                return false;

            var connection = (ActConnection)obj;
            return connection.Company == Company
                && connection.Username == Username
                && connection.Password == Password
                && connection.Host == Host;
        }

        /// <summary>
        /// Hashes Company alone, which stays consistent with Equals because equal connections share
        /// the same Company. A null Company hashes to 0.
        /// </summary>
        public override int GetHashCode()
        {
            if (Company == null) return 0;
            return Company.GetHashCode();
        }
        #endregion
    }
}
