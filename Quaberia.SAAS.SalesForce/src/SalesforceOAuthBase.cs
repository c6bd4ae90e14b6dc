/*
 * Shared base for the REST-based Salesforce tasks. It holds a pointer to the selected
 * SalesforceOAuthConnection, and Connect resolves and opens that connection on demand. Subclasses
 * call Connect at the start of a run and then read _connection for the instance URL, API version
 * and access token.
 */
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Editors;
using System.ComponentModel;
using System.Drawing.Design;
using Quaberia.Core.Interfaces;
using Quaberia.SAAS.SalesForce.Objects;
using Quaberia.Core.Objects;

namespace Quaberia.SAAS.SalesForce
{
    [SystemAttribute("CRM", "Salesforce")]
    public abstract class SalesforceOAuthBase : Task, ILicense, IConvertableConnectionTask<SalesforceOAuthConnection>
    {
        [Category("Connection Settings")]
        [DisplayName("Salesforce Connection")]
        [Description("The connection to Salesforce")]
        [Editor(typeof(ConnectionTypeEditor<SalesforceOAuthConnection>), typeof(UITypeEditor))]
        public ConnectionPointer<SalesforceOAuthConnection> ConnectionPointer { get; set; }
        /// <summary>
        /// Set only by Connect, and null until Connect has run or when no connection has been
        /// selected.
        /// </summary>
        protected SalesforceOAuthConnection _connection { get; private set; }

        public bool Connect()
        {
            var success = false;
            // Resolved through the parent's connection service, so Parent must be set before this
            // is called.
            _connection = ConnectionPointer.GetConnection(this.Parent.ConnectionService);
            if (_connection != null)
            {
                // The outcome is whatever the connection's own Connect reports; no retry happens
                // here.
                success = _connection.Connect(PersistentConnectionService.Instance, this.Parent.Log);
            }
            else
            {
                // Without a selected connection the error is logged and false is returned.
                this.Parent.Log.Error("No connection to Salesforce has been selected in the task settings.");
            }

            return success;
        }
    }
}
