/*
 * Base for the Sage 50 US v2023.0 tasks, giving each one a connection setting that the runtime
 * later reads by reflection under the name ConnectionPointer; the constructor creates an empty
 * pointer, so that read does not return null.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml.Serialization;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Editors;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.ERP.Sage50USV2023_0.Objects;
using Sage50USConnection = Quaberia.ERP.Sage50US.Sage50USConnection;

namespace Quaberia.ERP.Sage50USV2023_0.Tasks
{
    [SystemAttribute("Accounting", "Sage 50 US", "v2023.0")]
    [Serializable]
    public abstract class BaseTask : Core.Task, ILicense
    {
        /// <summary>
        /// Shown under Connection Settings and edited with a picker for Sage50USConnection.
        /// </summary>
        [Category("Connection Settings")]
        [DisplayName("Sage 50 US Connection")]
        [Description("The connection to Sage 50 US")]
        [Editor(typeof(ConnectionTypeEditor<Sage50USConnection>), typeof(UITypeEditor))]
        public ConnectionPointer<Sage50USConnection> ConnectionPointer { get; set; }

        public BaseTask() : base()
        {
            ConnectionPointer = new ConnectionPointer<Sage50USConnection>();
        }
    }
}
