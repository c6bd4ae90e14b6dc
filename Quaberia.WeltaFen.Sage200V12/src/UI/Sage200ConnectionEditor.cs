using Quaberia.Core.Connections;

namespace WeltaFen.Sage200V12.UI
{
    /// <summary>
    /// Edits a Sage 200 v12 connection: the user's logon and the company to open.
    /// </summary>
    public class Sage200ConnectionEditor : GenericConnectionEditor
    {
        public Sage200ConnectionEditor()
            : base("Enter your Sage 200 logon and the name of the company to connect to.")
        {
        }
    }
}
