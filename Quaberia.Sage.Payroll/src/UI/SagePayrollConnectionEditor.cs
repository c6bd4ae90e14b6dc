using Quaberia.Core.Connections;

namespace Quaberia.Sage.Payroll.UI
{
    /// <summary>
    /// Edits a Sage Payroll connection: one row each for the data path, username and password.
    /// </summary>
    public class SagePayrollConnectionEditor : GenericConnectionEditor
    {
        public SagePayrollConnectionEditor()
            : base("Please enter the data path of the Sage 50 Payroll company, and the username and password to log on with.")
        {
        }
    }
}
