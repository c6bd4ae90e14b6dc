/*
 * Supplies the common run step for CalviTro tasks. RunInternal resolves the selected connection
 * through the parent's connection service and stores it in Connection, and only then hands control
 * to the subclass's RunCalviTroInternal. If no connection resolves, it logs an error, marks the
 * task failed and returns an empty object.
 */
using System.ComponentModel;
using System.Drawing.Design;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Editors;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace Quaberia.SAAS.CalviTro
{
    [SystemAttribute("Accounting", "CalviTro")]
    public abstract class CalviTroBase : Task, ILicense
    {
        [Category("CalviTro Connection")]
        [DisplayName("Connection")]
        [Description("The connection to CalviTro")]
        [Editor(typeof(ConnectionTypeEditor<CalviTroConnection>), typeof(UITypeEditor))]
        public ConnectionPointer<CalviTroConnection> ConnectionPointer { get; set; }
        /// <summary>
        /// Set again at the start of every run, so subclasses can rely on it only inside
        /// RunCalviTroInternal.
        /// </summary>
        internal CalviTroConnection Connection { get; set; }

        public CalviTroBase()
        {
            Name = "CalviTro";
            ConnectionPointer = new ConnectionPointer<CalviTroConnection>();
        }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            var ret = new QuaberiaObject();
            // This must come before RunCalviTroInternal, because subclasses read Connection for
            // timeouts, keep-alive and tickets.
            Connection = ConnectionPointer.GetConnection(Parent.ConnectionService);
            if (Connection != null)
            {
                ret = RunCalviTroInternal(progress, log, ret);
            }
            else
            {
                Parent.Log.Error($"No connection to {"CalviTro"} has been selected in the task settings.");
                LastResult = ResultCode.Fail;
            }
            // Reached on both branches, so progress is closed even when no connection was found.
            progress.Complete();
            return ret;
        }

        protected abstract QuaberiaObject RunCalviTroInternal(IProgress progress, ILog log, QuaberiaObject input);
    }
}
