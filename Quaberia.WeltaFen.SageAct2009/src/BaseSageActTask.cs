using System.ComponentModel;
using System.Drawing.Design;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Editors;
using Quaberia.Core.Interfaces;

namespace WeltaFen.SageAct2009
{
    /// <summary>
    /// Base of the Sage ACT! 2009 tasks: holds the connection pointer and opens the connection.
    /// </summary>
    [System("CRM", "Sage ACT!", "2009")]
    public abstract class BaseSageActTask : Task, ILicense, IConvertableConnectionTask<SageActCompany>
    {
        protected SageActCompany ActCompany { get; private set; }

        [Category("Connection Settings"), DisplayName("Sage ACT! 2009 Connection"), Description("The connection to the Sage ACT! company"), Editor(typeof(ConnectionTypeEditor<SageActCompany>), typeof(UITypeEditor))]
        public ConnectionPointer<SageActCompany> ConnectionPointer { get; set; }

        public BaseSageActTask()
        {
            Name = "Base Task";
            ConnectionPointer = new ConnectionPointer<SageActCompany>();
        }

        /// <summary>
        /// Returns false when no connection is selected (logged here) or when it does not open.
        /// </summary>
        public bool Connect()
        {
            bool result = false;

            ActCompany = ConnectionPointer.GetConnection(Parent.ConnectionService);
            if (ActCompany != null)
            {
                result = ActCompany.Connect(PersistentConnectionService.Instance, Parent.Log);
            }
            else
            {
                Parent.Log.Error("No connection to Sage ACT! 2009 has been selected in the task settings.");
            }

            return result;
        }
    }
}
