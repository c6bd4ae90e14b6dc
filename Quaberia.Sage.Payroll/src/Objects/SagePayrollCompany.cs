/*
 * Holds the settings for the payroll database: a data path, a username and a password, each bound
 * to a workflow variable key. IsValid checks them locally, while TestConnection actually tries to
 * open the database through the COM connection and reports a failure as a message.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Sage.Payroll.UI;

namespace Quaberia.Sage.Payroll.Objects
{
    [Serializable()]
    [ConnectionTypeName("Sage Payroll")]
    [ConnectionEditor(typeof(SagePayrollConnectionEditor))]
    [HelpLink("sage-50-payroll/connection.html")]
    public class SagePayrollCompany : Connection
    {
        [WorkflowVariableKey("SAGE.PAYROLL.DATAPATH")]
        public string DataPath { get; set; }

        [WorkflowVariableKey("SAGE.PAYROLL.USERNAME")]
        public string Username { get; set; }

        [WorkflowVariableKey("SAGE.PAYROLL.PASSWORD")]
        public string Password { get; set; }

        /// <summary>
        /// Only checks that DataPath names an existing file and that Username is non-empty; the
        /// password may be empty, and no connection is attempted.
        /// </summary>
        public bool IsValid()
        {
            var isValid = false;
            if (File.Exists(DataPath) && !string.IsNullOrEmpty(Username))
            {
                isValid = true;
            }
            return isValid;
        }

        public override bool TestConnection(out string errorMsg)
        {
            var result = false;
            // Created as the tasks create it: the class of CLSID 653BE2FF-98AA-48EA-8800-085C896E9946.
            var connection = new PAYSDOLib.Connection();
            errorMsg = string.Empty;

            // Copied to locals because ConnectToDatabase takes ref arguments, and a property
            // cannot be passed by ref.
            var datapath = DataPath;
            var username = Username;
            var password = Password;

            try
            {
                connection.ConnectToDatabase(ref datapath, ref username, ref password);
                result = true;
            }
            catch (COMException ex)
            {
                // Only a COMException is turned into a message; any other exception propagates to
                // the caller.
                errorMsg = string.Format("Datapath, username or password invalid.  Please check details : {0}", ex.Message);
                result = false;
            }

            return result;
        }
    }
}
