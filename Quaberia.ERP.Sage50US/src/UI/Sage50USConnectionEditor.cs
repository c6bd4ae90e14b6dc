using Quaberia.Core.Connections;

namespace Quaberia.ERP.Sage50US.UI
{
    /// <summary>
    /// Edits a Sage 50 US connection: the server, the company and its path, and the COM and ODBC
    /// credentials.
    /// </summary>
    public class Sage50USConnectionEditor : GenericConnectionEditor
    {
        public Sage50USConnectionEditor()
            : base("Please enter the Sage 50 US server and select a company")
        {
        }
    }
}
