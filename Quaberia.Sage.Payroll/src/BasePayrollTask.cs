/*
 * Base for payroll tasks. It holds the configured Sage Payroll connection settings and opens and
 * closes the COM payroll connection. Connect gets the company settings through ConnectionPointer
 * and the workflow's connection service, checks that they are valid and installs and registers the
 * SDO. It then connects to the database with the company's data path, username and password.
 * Disconnect releases that connection, and subclasses use PayrollConnection between the two calls.
 */
using PAYSDOLib;
using System;
using System.ComponentModel;
using System.Drawing.Design;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Editors;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Sage.Payroll.Helpers;
using Quaberia.Sage.Payroll.Objects;

namespace Quaberia.Sage.Payroll
{
    [Serializable]
    [SystemAttribute("Other", "Sage Payroll")]
    public abstract class BasePayrollTask : Core.Task, ILicense, IConvertableConnectionTask<SagePayrollCompany>
    {
        /// <summary>
        /// Null until Connect succeeds, and null again after Disconnect.
        /// </summary>
        protected PAYSDOLib.Connection PayrollConnection { get; set; }

        protected SagePayrollCompany PayrollCompany { get; set; }

        [System.ComponentModel.Category("Connection Settings")]
        [System.ComponentModel.DisplayName("Sage 50 Payroll Connection")]
        [System.ComponentModel.Description("The instance of payroll to connect to.")]
        [System.ComponentModel.Editor(typeof(ConnectionTypeEditor<SagePayrollCompany>), typeof(UITypeEditor))]
        public ConnectionPointer<SagePayrollCompany> ConnectionPointer { get; set; }

        public BasePayrollTask()
        {
            ConnectionPointer = new ConnectionPointer<SagePayrollCompany>();
        }

        /// <summary>
        /// Stores the current company's data path, username and password as workflow variables
        /// under the keys in Consts.Variables; LoadSettings reads them back into a new
        /// PayrollCompany.
        /// </summary>
        private void SaveSettings()
        {
            Parent.Variables.Upsert(Consts.Variables.DataPath, PayrollCompany.DataPath);
            Parent.Variables.Upsert(Consts.Variables.Username, PayrollCompany.Username);
            Parent.Variables.Upsert(Consts.Variables.Password, PayrollCompany.Password, true);
        }

        private void LoadSettings()
        {
            PayrollCompany = new SagePayrollCompany();
            PayrollCompany.DataPath = Parent.Variables.Search(Consts.Variables.DataPath);
            PayrollCompany.Username = Parent.Variables.Search(Consts.Variables.Username);
            PayrollCompany.Password = Parent.Variables.Search(Consts.Variables.Password);
        }

        private bool SetupConnection()
        {
            bool success = false;

            // Replaces any earlier PayrollCompany. Errors are logged only when the runtime allows
            // logging; otherwise the false result is the only sign of failure.
            PayrollCompany = ConnectionPointer.GetConnection(Parent.ConnectionService);
            if (PayrollCompany != null)
            {
                if (PayrollCompany.IsValid())
                {
                    success = true;
                }
                else if (RunTime.CanLog)
                {
                    RunTime.ActiveWorkflow.Log.Error("The connection to Sage Payroll is not valid. Please ensure you have provided all of the required information.");
                }
            }
            else if (RunTime.CanLog)
            {
                RunTime.ActiveWorkflow.Log.Error("No connection to Sage Payroll has been provided");
            }

            return success;
        }

        

        public bool Connect()
        {
            bool success = false;
            string errorMessage = string.Empty;

            //Check we can setup the connection and also register the SDO file
            if (SetupConnection() && GeneralHelper.InstallAndRegisterSDO(out errorMessage))
            {
                PayrollConnection = new PAYSDOLib.Connection();

                // ConnectToDatabase takes its arguments by ref, so the values are first copied
                // into locals.
                string dataPath = PayrollCompany.DataPath;
                string username = PayrollCompany.Username;
                string password = PayrollCompany.Password;

                PayrollConnection.ConnectToDatabase(ref dataPath, ref username, ref password);
                
                // Connect does not check the result of ConnectToDatabase here; any error it raises
                // as an exception goes to the caller instead of a false return.
                success = true;
            }
            else if (!string.IsNullOrEmpty(errorMessage))
            {
                // Reached only when the settings were valid but SDO registration failed. When
                // SetupConnection fails, the && stops before registration, errorMessage stays
                // empty and SetupConnection has already logged.
                Parent.Log.Error(errorMessage);
            }

            return success;
        }

        public void Disconnect()
        {
            if (PayrollConnection != null)
            {
                // Errors from disconnecting are swallowed, so this call does not throw inside a
                // caller's finally block. The field is cleared either way, so a second call does
                // nothing.
                try
                {
                    PayrollConnection.Disconnect();
                }
                catch
                {
                }

                PayrollConnection = null;
            }
        }
    }
}
