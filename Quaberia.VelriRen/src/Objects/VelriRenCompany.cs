/*
 * Stores the login details for the VelriRen accounting interface as a workflow connection and
 * checks them. IsValid only confirms that Company, Username, Password, Site and Directory are
 * non-empty. TestConnection calls it first, and only then builds connection parameters through
 * AccountingHelper and runs the GetUnpostedInvoices method as a live probe. Equals compares all
 * six settings, while GetHashCode uses Company alone, so equal connections still hash alike.
 */
namespace Quaberia.VelriRen.Objects
{
    using System.ComponentModel;

    using Quaberia.Core;
    using Quaberia.Core.Connections;
    using Quaberia.Core.Attributes;
    using Quaberia.VelriRen.Properties;
    using Quaberia.VelriRen.Helpers;

    [ConnectionTypeName("VelriRen (Accounting Interface)")]
    [ConnectionEditor(typeof(GenericConnectionEditor), "Please enter the details for your VelriRen install.", typeof(Resources), "VelriRen_logo")]
    [ConnectionHidden(true)]
    [HelpLink("924-connecting-to-velriren-accounting-interface")]
    public class VelriRenCompany : Connection
    {
        [WorkflowVariableKey("VELRIREN.COMPANY")]
        public string Company { get; set; }
        [WorkflowVariableKey("VELRIREN.USERNAME")]
        public string Username { get; set; }
        [WorkflowVariableKey("VELRIREN.PASSWORD")]
        [PasswordPropertyText(true)]
        public string Password { get; set; }
        [DisplayName("PSA Site")]
        [WorkflowVariableKey("VELRIREN.SITE")]
        public string Site { get; set; }
        [DisplayName("PSA Directory")]
        [WorkflowVariableKey("VELRIREN.DIRECTORY")]
        public string Directory { get; set; }
        [DisplayName("Use SSL")]
        [WorkflowVariableKey("VELRIREN.USESSL")]
        public bool UseSsl { get; set; }

        /// <summary>
        /// Directory starts with a default, so a new connection needs only the other four strings
        /// filled in to pass IsValid.
        /// </summary>
        public VelriRenCompany()
        {
            Directory = "v4_6_release";
        }

        /// <summary>
        /// UseSsl is not checked because a bool always has a value. An empty string counts the same
        /// as null.
        /// </summary>
        public bool IsValid()
        {
            var result = false;

            if (!string.IsNullOrEmpty(Company) && !string.IsNullOrEmpty(Username) && !string.IsNullOrEmpty(Password) && !string.IsNullOrEmpty(Site) && !string.IsNullOrEmpty(Directory))
            {
                result = true;
            }

            return result;
        }

        public override bool TestConnection(out string errorMsg)
        {
            var success = false;

            errorMsg = string.Empty;

            if (IsValid())
            {
                // This early true is always overwritten by the ExecuteMethod result just below.
                success = true;
                var parameters = AccountingHelper.GetConnectionDetails(Site, Directory, Company, Username, Password, UseSsl);

                string returnValue;
                // The probe's result decides success. On failure, returnValue is logged only when
                // logging is available and it is non-empty, while the caller always gets the fixed
                // INVALID_DETAILS message.
                success = AccountingHelper.ExecuteMethod(parameters, "GetUnpostedInvoices", string.Empty, out returnValue, false);

                // The username or password is incorrect
                if (!success)
                {
                    if (RunTime.CanLog)
                    {
                        if (!string.IsNullOrEmpty(returnValue))
                        {
                            RunTime.ActiveWorkflow.Log.Error(returnValue);
                        }
                    }

                    errorMsg = Quaberia.VelriRen.Consts.INVALID_DETAILS;
                }
            }
            else
            {
                errorMsg = "You have not provided all of the required details.";
            }

            return success;
        }

        public override bool Equals (object obj)
        {
            if (obj == null || ! (obj is VelriRenCompany) )
            {
                return false;
            }
            else
            {
                var connection = (VelriRenCompany)obj;
                return (connection.Company == Company && connection.Username == Username && connection.Password == Password && connection.Site == Site && connection.Directory == Directory && connection.UseSsl == UseSsl);
            }
        }

        /// <summary>
        /// Hashing on Company alone stays consistent with Equals, because equal connections share a
        /// Company and so share a hash. A null Company gives 0.
        /// </summary>
        public override int GetHashCode()
        {
            if (Company == null)
            {
                return 0;
            }
            else
            {
                return Company.GetHashCode();
            }
        }
    }
}
