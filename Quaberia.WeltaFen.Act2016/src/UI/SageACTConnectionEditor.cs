using Quaberia.Core.Connections;

namespace WeltaFen.Act2016.UI
{
    /// <summary>
    /// Edits the ACT! connection settings (username, password, host and database), one row each.
    /// </summary>
    public class SageACTConnectionEditor : GenericConnectionEditor
    {
        public SageACTConnectionEditor()
            : base("Please enter your ACT! username, password, host and database name.")
        {
        }
    }
}
