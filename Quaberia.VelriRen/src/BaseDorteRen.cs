/*
 * Base for VelriRen SDK tasks: it finds a VelriRenIntegratorSDKConnection before each run and then
 * hands the run to a subclass. At run time, RunInternal calls Connect, which loads the connection
 * through ConnectionPointer and tests it. Only when that test passes does it call
 * RunInternalDorteRenBase. SetupConnection is a separate, interactive path: it rebuilds the
 * connection from the parent workflow's variables, and if that connection is not valid it asks for
 * credentials in a login form and writes them back to those variables. Both paths store their
 * result in _dorteRenConnection, so whichever runs last decides which connection the subclass
 * sees.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml.Serialization;
using Quaberia.VelriRen.Helpers;
using Quaberia.VelriRen.Objects;
using Quaberia.SAAS.VelriRen.UI;
using Quaberia.Core;
using Quaberia.Core.Connections;
using Quaberia.Core.Editors;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace Quaberia.VelriRen
{
    [Serializable]
    public abstract class BaseDorteRen<VelriRenAPI> : Core.Task, ILicense, IConvertableConnectionTask<VelriRenIntegratorSDKConnection>
    {
        #region Declarations
        /// <summary>
        /// Set by SetupConnection or Connect. RunInternalDorteRenBase runs only after Connect has
        /// set this to a connection whose test passed.
        /// </summary>
        protected VelriRenIntegratorSDKConnection _dorteRenConnection;
        #endregion

        #region Properties
        [XmlIgnore]
        [Browsable(false)]
        public VelriRenIntegratorSDKConnection DorteRenConnection {
            get {
                return this._dorteRenConnection;
            }
        }

        [Category("Velriren Settings"),
        DisplayName("Connection"),
        Description("The connection to use when utilising this connector."),
        Editor(typeof(ConnectionTypeEditor<VelriRenIntegratorSDKConnection>), typeof(UITypeEditor))]
        public ConnectionPointer<VelriRenIntegratorSDKConnection> ConnectionPointer { get; set; }
        #endregion

        #region ctor
        public BaseDorteRen()
        {
            this.Name = "Base VelriRen SDK Task";
            this.ConnectionPointer = new ConnectionPointer<VelriRenIntegratorSDKConnection>();
        }
        #endregion

        #region IConvertableConnectionsTask implementation
        /// <summary>
        /// Returns true when the stored variables already form a valid connection or when the user
        /// confirms the login form. A cancelled form returns false and leaves in place the
        /// connection built from the variables.
        /// </summary>
        public bool SetupConnection()
        {
            bool ret = false;

            this.WorkflowToCompany();

            if (!this._dorteRenConnection.IsValid())
            {
                VelriRenIntegratorLoginForm login = new VelriRenIntegratorLoginForm();

                if (login.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    this._dorteRenConnection = login.SelectedCompany;
                    this.CompanyToWorkflow();
                    ret = true;
                }
            }
            else
            {
                ret = true;
            }

            return ret;
        }
        #endregion

        public bool Connect()
        {
            bool ret = false;

            // Overwrites any connection left by SetupConnection with the one the pointer resolves
            // through the parent's connection service.
            this._dorteRenConnection = this.ConnectionPointer.GetConnection(this.Parent.ConnectionService);

            if (this._dorteRenConnection != null)
            {
                string errorMessage;

                // The test's error text is logged only when the test fails and logging is
                // available.
                ret = this._dorteRenConnection.TestConnection(out errorMessage);

                if (!ret && RunTime.CanLog)
                {
                    RunTime.ActiveWorkflow.Log.Error($"Unable to connect to VelriRen: {errorMessage}");
                }
            }
            else
            {
                RunTime.ActiveWorkflow.Log.Error("No connection to VelriRen SDK has been specified");
            }

            return ret;
        }
        private void CompanyToWorkflow()
        {
            // Only the password is upserted with the last argument set to true. These four
            // variable names are the ones WorkflowToCompany reads back.
            this.Parent.Variables.Upsert("VELRIREN.INTEGRATOR.COMPANY", this._dorteRenConnection.Company, false);
            this.Parent.Variables.Upsert("VELRIREN.INTEGRATOR.USERNAME", this._dorteRenConnection.Username, false);
            this.Parent.Variables.Upsert("VELRIREN.INTEGRATOR.PASSWORD", this._dorteRenConnection.Password, true);
            this.Parent.Variables.Upsert("VELRIREN.INTEGRATOR.SITE", this._dorteRenConnection.Site, false);
        }

        private void WorkflowToCompany()
        {
            this._dorteRenConnection = new VelriRenIntegratorSDKConnection
            {
                Company = this.Parent.Variables.Search("VELRIREN.INTEGRATOR.COMPANY"),
                Username = this.Parent.Variables.Search("VELRIREN.INTEGRATOR.USERNAME"),
                Password = this.Parent.Variables.Search("VELRIREN.INTEGRATOR.PASSWORD"),
                Site = this.Parent.Variables.Search("VELRIREN.INTEGRATOR.SITE"),
            };
        }


        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            var result = new QuaberiaObject();

            // On failure the returned object is a new, empty QuaberiaObject and the result is
            // marked Fail.
            if (this.Connect())
            {
                result = this.RunInternalDorteRenBase(progress, log, input);
            }
            else
            {
                log.Error("No Connection found");
                LastResult = ResultCode.Fail;
            }

            return result;
        }
        protected abstract QuaberiaObject RunInternalDorteRenBase(IProgress progress, ILog log, QuaberiaObject input);
    }
}
