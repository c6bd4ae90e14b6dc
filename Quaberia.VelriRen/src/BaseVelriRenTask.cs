/*
 * Base for VelriRen accounting tasks: it first turns a VelriRenCompany into a connection string
 * and then lets a subclass run with it. RunInternal calls Connect, which resolves the company
 * through ConnectionPointer, asks AccountingHelper for connection details and stores them in
 * Connection. RunInternalVelriRenBase runs only when that string is non-empty. SetupConnection
 * instead rebuilds the company from six workflow variables. If that company is not valid, it shows
 * a login form and saves the chosen company back into the same variables.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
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
    public abstract class BaseVelriRenTask : Core.Task, ILicense, IConvertableConnectionTask<VelriRenCompany>
    {
        #region Properties
        /// <summary>
        /// Holds the connection string from Connect, which subclasses read once
        /// RunInternalVelriRenBase is called.
        /// </summary>
        protected string Connection {get;set;}
        protected VelriRenCompany Company { get; set; }

        [Category("Connection Settings"),
        DisplayName("Connection"),
        Description("The connection to use when utilising this connector."),
        Editor(typeof(ConnectionTypeEditor<VelriRenCompany>), typeof(UITypeEditor))]
        public ConnectionPointer<VelriRenCompany> ConnectionPointer { get; set; }
        #endregion Properties

        #region ctor
        public BaseVelriRenTask()
        {
            this.Name = "Base VelriRen Task";
        }
        #endregion

        #region IConvertableConnectionsTask implementation
        public bool SetupConnection()
        {
            bool ret = false;

            this.WorkflowToCompany();
            // A cancelled login form returns false and keeps the company built from the variables.
            if (!this.Company.IsValid())
            {
                VelriRenLoginForm login = new VelriRenLoginForm();

                if (login.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    this.Company = login.SelectedCompany;
                    this.CompanyToWorkflow();
                    ret = true;
                }
                else
                {
                    ret = false;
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

            // A null company returns false without logging here; RunInternal then logs the
            // failure.
            this.Company = this.ConnectionPointer.GetConnection(this.Parent.ConnectionService);

            if (this.Company != null)
            {
                try
                {
                    var  connectionString = AccountingHelper.GetConnectionDetails(
                        this.Company.Site,
                        this.Company.Directory,
                        this.Company.Company,
                        this.Company.Username,
                        this.Company.Password,
                        this.Company.UseSsl
                    );


                    // An empty string counts as a failed connection, even though no exception was
                    // thrown.
                    if (!string.IsNullOrEmpty(connectionString))
                    {
                        this.Connection = connectionString;
                        ret = true;
                    }
                    else if (RunTime.CanLog)
                    {
                        RunTime.ActiveWorkflow.Log.Error("Unable to connect to VelriRen.");
                    }
                }
                catch(Exception ex)
                {
                    // Any exception from building the connection details is logged when logging is
                    // available and turns into false rather than escaping the run.
                    if(RunTime.CanLog)
                    {
                        RunTime.ActiveWorkflow.Log.Error(ex);
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// On a failed connection the subclass is never called, and an empty object is returned
        /// with Fail.
        /// </summary>
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            var result = new QuaberiaObject();

            if (this.Connect())
            {
                result = this.RunInternalVelriRenBase(progress, log, input);
            }
            else
            {
                log.Error("No Connection found");
                LastResult = ResultCode.Fail;
            }

            return result;
        }
        protected abstract QuaberiaObject RunInternalVelriRenBase(IProgress progress, ILog log, QuaberiaObject input);

        private void CompanyToWorkflow()
        {
            this.Parent.Variables.Upsert("VELRIREN.COMPANY",     this.Company.Company, false);
            this.Parent.Variables.Upsert("VELRIREN.USERNAME",    this.Company.Username, false);
            this.Parent.Variables.Upsert("VELRIREN.PASSWORD",    this.Company.Password, true);
            this.Parent.Variables.Upsert("VELRIREN.SITE",        this.Company.Site, false);
            this.Parent.Variables.Upsert("VELRIREN.DIRECTORY",   this.Company.Directory, false);
            // UseSsl is stored as its text form, True or False, which WorkflowToCompany parses
            // back. Only the password is upserted with the true flag.
            this.Parent.Variables.Upsert("VELRIREN.USESSL",      this.Company.UseSsl.ToString(), false);
        }

        private void WorkflowToCompany()
        {
            this.Company = new VelriRenCompany
            {
                Company     = this.Parent.Variables.Search("VELRIREN.COMPANY"),
                Username    = this.Parent.Variables.Search("VELRIREN.USERNAME"),
                Password    = this.Parent.Variables.Search("VELRIREN.PASSWORD"),
                Site        = this.Parent.Variables.Search("VELRIREN.SITE"),
                Directory   = this.Parent.Variables.Search("VELRIREN.DIRECTORY")
            };

            bool useSsl;

            // A missing or unparsable value leaves useSsl false, so SSL is off unless the variable
            // reads true.
            bool.TryParse(this.Parent.Variables.Search("VELRIREN.USESSL"), out useSsl);

            this.Company.UseSsl = useSsl;
        }

    }
}
