/*
 * Login task that checks its connection fields, builds VelriRen connection details with
 * AccountingHelper and returns them as a static value for later tasks. RunInternal first stores
 * the log in _log, because Validation reports missing fields through it. Then, if validation
 * passes, it builds the connection, keeps it in Connection, and sets the result by whether that
 * connection is empty. Every path reports progress 0 at the start and completes progress at the
 * end. Exceptions are logged and set the result to Fail rather than being rethrown.
 */
using System;
using System.Text;
using System.Xml.Serialization;
using Quaberia.VelriRen.Helpers;
using Quaberia.Core;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace Quaberia.VelriRen
{
    [Serializable]
    public class ConnectionTask : PersistentTask, ILicense
    {
        /// <summary>
        /// Set only inside RunInternal, so Validation can log only when called from there.
        /// </summary>
        [XmlIgnore]
        private ILog _log;
        /// <summary>
        /// Company, Password, PSA_Dir and PSA_Site must each be non-empty when read as strings.
        /// Each missing one adds its own line, and all the lines are logged together as a single
        /// error before returning false.
        /// </summary>
        private bool Validation()
        {
            bool ret = true;
            string message = String.Empty;
            StringBuilder sb = new StringBuilder();
           
            if (String.IsNullOrEmpty(this.Company))
            {
                sb.Append("Company is a required field").Append(Environment.NewLine);
            }
            if (String.IsNullOrEmpty(this.Password))
            {
                sb.Append("Password is a required field").Append(Environment.NewLine);
            }
            if (String.IsNullOrEmpty(this.PSA_Dir))
            {
                sb.Append("PSA Dir is a required field").Append(Environment.NewLine);
            }
            if (String.IsNullOrEmpty(this.PSA_Site))
            {
                sb.Append("PSA Site is a required field").Append(Environment.NewLine);
            }
            message = sb.ToString();
            if (message.Length > 0)
            {
                message = message.Remove(message.Length - 1, 1);
                this._log.Error(message);
                ret = false;
            }
            return ret;
        }
        /// <summary>
        /// SSL defaults to true, so connections use HTTPS unless the setting is turned off.
        /// </summary>
        public ConnectionTask()
        {
            this.Name = "Login";
            this.Username = new QuaberiaObject(Core.Objects.QuaberiaObjectType.StaticValue);
            this.Password = new QuaberiaObject(Core.Objects.QuaberiaObjectType.StaticValue);
            this.Company = new QuaberiaObject(Core.Objects.QuaberiaObjectType.StaticValue);
            this.PSA_Site = new QuaberiaObject(Core.Objects.QuaberiaObjectType.StaticValue);
            this.PSA_Dir = new QuaberiaObject(Core.Objects.QuaberiaObjectType.StaticValue);
            this.SSL = true;
        }

        /// <summary>
        /// On finalisation, a held connection is released by clearing Connection.
        /// </summary>
        ~ConnectionTask()
        {
            if (this.HasConnection)
            {
                this.Connection = null;
            }
        }

        #region Properties
        [System.ComponentModel.Category("Velriren Settings")]
        [System.ComponentModel.DisplayName("Username")]
        [System.ComponentModel.Description("The username you use to log in to VelriRen with.")]
        public QuaberiaObject Username { get; set; }
        [System.ComponentModel.Category("Velriren Settings")]
        [System.ComponentModel.DisplayName("Password")]
        [System.ComponentModel.Description("The password to log in to VelriRen with.")]
        [System.ComponentModel.PasswordPropertyText(true)]
        public QuaberiaObject Password { get; set; }

        [System.ComponentModel.Category("Velriren Settings"),
        System.ComponentModel.DisplayName("Company ID"),
        System.ComponentModel.Description("The VelriRen company to log in to e.g. Quaberia Software Ltd")]
        public QuaberiaObject Company { get; set; }

        [System.ComponentModel.Category("Velriren Settings")]
        [System.ComponentModel.DisplayName("Site")]
        [System.ComponentModel.Description("The VelriRen Site to connect to. e.g test.velriren.com")]
        public QuaberiaObject PSA_Site { get; set; }

        [System.ComponentModel.Category("Velriren Settings")]
        [System.ComponentModel.DisplayName("PSA Directory")]
        [System.ComponentModel.Description("The VelriRen Directory to connect to. e.g. v4_6_release")]
        public QuaberiaObject PSA_Dir { get; set; }

        [System.ComponentModel.Category("Velriren Settings")]
        [System.ComponentModel.DisplayName("Use SSL")]
        [System.ComponentModel.Description("Set to true if you access VelriRen over an SSL (HTTPS) connection")]
        public bool SSL { get; set; }
        #endregion Properties

        protected override QuaberiaObject RunInternal(Quaberia.Core.Interfaces.IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            _log = log;
            // If validation or the connection fails, this empty object is what the task returns.
            QuaberiaObject toReturn = new QuaberiaObject();
            // Now Run the assigned task
            try
            {
                if (this.Validation())
                {
                    // The same AccountingHelper call that BaseVelriRenTask.Connect uses, here fed
                    // from this task's own fields.
                    this.Connection = AccountingHelper.GetConnectionDetails(this.PSA_Site, this.PSA_Dir, this.Company, this.Username, this.Password, this.SSL);
                    // An empty connection is treated as a failure; a non-empty one becomes the
                    // task's output as a StaticValue.
                    if (!String.IsNullOrEmpty(this.Connection.ToString()))
                    {
                        toReturn.Type = QuaberiaObjectType.StaticValue;
                        toReturn.Value = this.Connection;
                        this.LastResult = ResultCode.Success;
                    }
                    else
                    {
                        log.Error("Could not create connection");
                        this.LastResult = ResultCode.Fail;
                    }
                }
                else
                {
                    // Validation has already logged which fields are missing; this adds the
                    // overall reason.
                    log.Error("Could not validate connection details");
                    this.LastResult = ResultCode.Fail;
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
                this.LastResult = ResultCode.Fail;
            }

            // Reached on every path, including after a caught exception.
            progress.Complete();

            return toReturn;
        }
    }
}
