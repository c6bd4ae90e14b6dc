/*
 * Base class for Sage 50 US tasks, giving each one a connection pointer that the settings grid
 * edits through a connection picker.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Threading.Tasks;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Editors;
using Quaberia.Core.Interfaces;

namespace Quaberia.ERP.Sage50US.Tasks
{
    [SystemAttribute("Accounting", "Sage 50 US", "v2018.0")]
    [Serializable]
    public abstract class BaseTask : Quaberia.Core.Task, Core.Interfaces.ILicense
    {
        [Category("Connection Settings")]
        [DisplayName("Sage 50 US Connection")]
        [Description("The connection to Sage 50 US")]
        [Editor(typeof(ConnectionTypeEditor<Sage50USConnection>), typeof(UITypeEditor))]
        public ConnectionPointer<Sage50USConnection> ConnectionPointer { get; set; }

        /// <summary>
        /// The pointer is created here so a new task never starts with a null connection setting;
        /// BaseTaskRuntime.Run reads it through reflection.
        /// </summary>
        public BaseTask()
        {
            ConnectionPointer = new ConnectionPointer<Sage50USConnection>();
        }
    }
}
