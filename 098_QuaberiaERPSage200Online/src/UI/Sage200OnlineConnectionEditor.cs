using Quaberia.Core.Connections;

namespace Quaberia.ERP.Sage200Online.UI
{
    /// <summary>
    /// Edits a Sage 200 Online connection: the edition, the site and company, and the tokens that
    /// signing in to Sage gave.
    /// </summary>
    public class Sage200OnlineConnectionEditor : GenericConnectionEditor
    {
        public Sage200OnlineConnectionEditor()
            : base("Sign in to Sage and select the site and company of your Sage 200 Online account.")
        {
        }
    }
}
