/*
 * Gives every ACT! 2015 task one shared way to open its company connection. Subclasses call
 * Connect before touching ActCompany. Connect resolves the selected ConnectionPointer through the
 * parent workflow's connection service and then opens it through the persistent connection
 * service. If nothing is selected, it logs an error and returns false.
 */
using Act.Framework;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml.Serialization;
using Quaberia.Common.Serialization;
using WeltaFen.Act2015.Extensions;
using WeltaFen.Act2015.Helpers;
using WeltaFen.Objects;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Editors;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace WeltaFen.Act2015
{
    [SystemAttribute("CRM", "ACT!", "2015")]
    public abstract class BaseSageActTask : Task, ILicense, IConvertableConnectionTask<SageActCompany>
    {
        /// <summary>
        /// Null until Connect runs, and reassigned on every call, so it should be read only after
        /// Connect has returned true.
        /// </summary>
        protected SageActCompany ActCompany { get; private set; }

        [Category("Connection Settings"), DisplayName(Consts.ConnectionName + " Connection"), Description("The connection to the Sage ACT! company"), Editor(typeof(ConnectionTypeEditor<SageActCompany>), typeof(UITypeEditor))]
        public ConnectionPointer<SageActCompany> ConnectionPointer { get; set; }

        /// <summary>
        /// The pointer is created here so a new task starts with an empty, non-null selection that
        /// the custom editor can fill.
        /// </summary>
        public BaseSageActTask()
        {
            Name = "Base Task";
            ConnectionPointer = new ConnectionPointer<SageActCompany>();
        }

        /// <summary>
        /// Returns false in two cases, but only logs one of them: when no connection is selected.
        /// When ActCompany.Connect itself fails, reporting is left to that call, which is given
        /// Parent.Log.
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
                Parent.Log.Error(string.Format("No connection to {0} has been selected in the task settings.", Consts.ConnectionName));
            }

            return result;
        }
    }
}
