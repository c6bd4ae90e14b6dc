/*
 * Base for the Sage 50 CA tasks. It carries a system attribute naming Accounting, Sage 50 CA and
 * 2024.1, and a connection setting edited with a picker for Sage 50 CA connections.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Editors;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.ERP.Sage50CAV2024_1.Objects;

namespace Quaberia.ERP.Sage50CAV2024_1.Tasks
{
    [Serializable()]
    [SystemAttribute("Accounting", "Sage 50 CA", "2024.1")]
    public abstract class BaseTask : Task, ILicense
    {
        [Category("Connection Settings")]
        [DisplayName("Sage 50 CA Connection")]
        [Description("The connection to a Sage 50 CA company.")]
        [Editor(typeof(ConnectionTypeEditor<Sage50CAConnection>), typeof(UITypeEditor))]
        public ConnectionPointer<Sage50CAConnection> ConnectionPointer { get; set; }

        /// <summary>
        /// The private setter means derived tasks can read this but cannot assign it.
        /// </summary>
        protected Sage50CAConnection Connection { get; private set; }

        public BaseTask()
        {
            ConnectionPointer = new ConnectionPointer<Sage50CAConnection>();
        }
    }
}
