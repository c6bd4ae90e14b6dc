/*
 * Base for Salesforce tasks that work through a bulk connection of type SalesforceDetails, and it
 * carries a concurrency mode setting for bulk jobs. Connect resolves the selected connection
 * through the parent's connection service and stores it in Connection before opening it. When no
 * connection is selected, Connect logs an error and returns false. Subclasses must call Connect
 * before reading Connection.
 */
using System;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Editors;
using Quaberia.Core.Interfaces;
using Quaberia.SAAS.SalesForce.Objects;
using Quaberia.Core.Objects;
using System.ComponentModel;
using System.Drawing.Design;

namespace Quaberia.SAAS.SalesForce
{
    [Serializable]
    [SystemAttribute("CRM", "Salesforce")]
    public abstract class SalesforceSoapBase : Task, IConvertableConnectionTask<SalesforceDetails>
    {
        /// <summary>
        /// Null until Connect has run or while no connection is selected, and only this class can
        /// set it.
        /// </summary>
        protected SalesforceDetails Connection { get; private set; }
        [Category("Connection Settings")]
        [DisplayName("Salesforce (Bulk) Connection")]
        [Description("The bulk connection to Salesforce")]
        [Editor(typeof(ConnectionTypeEditor<SalesforceDetails>), typeof(UITypeEditor))]
        public ConnectionPointer<SalesforceDetails> ConnectionPointer { get; set; }

        /// <summary>
        /// Not read in this class.
        /// </summary>
        [Category("Salesforce Settings")]
        [DisplayName("Concurrency Mode")]
        [Description("The concurrency mode for bulk jobs. Use serial mode if you experience errors related to locking.")]
        public ConcurrencyModeEnum ConcurrencyMode { get; set; }

        public bool Connect()
        {
            var success = false;
            Connection = ConnectionPointer.GetConnection(this.Parent.ConnectionService);
            if (Connection != null)
            {
                // Success depends only on the connection's own Connect call.
                success = Connection.Connect(PersistentConnectionService.Instance, this.Parent.Log);
            }
            else
            {
                this.Parent.Log.Error("No connection to Salesforce has been selected in the task settings.");
            }

            return success;
        }
    }
}
