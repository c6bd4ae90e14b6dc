/*
 * Base class for the ACT! 2016 workflow tasks. Each task holds a ConnectionPointer picked in its
 * settings. Subclasses call Connect before they touch ActCompany. Connect resolves the pointer
 * through the parent's connection service, opens it with the shared persistent connection service,
 * and logs an error when no connection was selected.
 */
using System.ComponentModel;
using System.Drawing.Design;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Editors;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using WeltaFen.Act2016.Helpers;

namespace WeltaFen.Act2016
{
    [System("CRM", Consts.SystemName, Consts.VersionName)]
    public abstract class BaseSageActTask : Task, ILicense, IConvertableConnectionTask<SageActCompany>
    {
        /// <summary>
        /// Assigned only by Connect, so it is null until Connect runs, and null again after a run
        /// where the pointer resolved to nothing.
        /// </summary>
        protected SageActCompany ActCompany { get; private set; }

        [Category("Connection Settings"), DisplayName(Consts.ConnectionName + " Connection"), Description("The connection to the Sage " + Consts.SystemName + " company"), Editor(typeof(ConnectionTypeEditor<SageActCompany>), typeof(UITypeEditor))]
        public ConnectionPointer<SageActCompany> ConnectionPointer { get; set; }

        public BaseSageActTask()
        {
            Name = "Base Task";

            ConnectionPointer = new ConnectionPointer<SageActCompany>();
        }

        /// <summary>
        /// Returns false without trying to connect when no connection is selected; otherwise the
        /// result is whatever SageActCompany.Connect reports.
        /// </summary>
        public bool Connect()
        {
            bool Result = false;

            ActCompany = ConnectionPointer.GetConnection(Parent.ConnectionService);
            if (ActCompany != null)
            {
                Result = ActCompany.Connect(PersistentConnectionService.Instance, Parent.Log);
            }
            else
            {
                Parent.Log.Error(string.Format("No connection to {0} has been selected in the task settings.", Consts.ConnectionName));
            }

            return Result;
        }
    }
}
