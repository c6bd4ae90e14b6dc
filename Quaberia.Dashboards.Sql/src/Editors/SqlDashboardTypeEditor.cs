using System;
using System.Linq;
using Quaberia.Core.Connections;
using Quaberia.Core.Editors;
using Quaberia.Dashboards.Core.Editors;

namespace Quaberia.Dashboards.Sql.Editors
{
    /// <summary>
    /// Overrides the standard dashboard type editor to inject the current database connection.
    /// </summary>
    public class SqlDashboardTypeEditor<T> : DashboardTypeEditor
        where T : PersistentConnection, Quaberia.Core.Interfaces.IDatabaseConnection
    {
        #region Public Properties
        /// <summary>
        /// Gets the assembly from which the available dashboard elements are loaded.
        /// </summary>
        public override System.Reflection.Assembly LoadDashboardElementsFrom
        {
            // Element types are looked up in the assembly holding this editor, so
            // CustomQueryDashboardElement becomes available to the editor.
            get
            {
                //Load the dashboard tasks from this assembly.
                return System.Reflection.Assembly.GetExecutingAssembly();
            }
        }
        #endregion
        #region Public Methods
        /// <summary>
        /// Attempts to load an additional parameters to add to the editor's constructor.
        /// </summary>
        public override object[] GetAdditionalParameters(System.ComponentModel.ITypeDescriptorContext context)
        {
            // The result is either a one-item array holding the connection, which may itself be
            // null, or null when the lookup throws.
            object[] value;

            // Only BaseSqlDashboard instances with the same connection type T are accepted; any
            // other edited object gets NotSupportedException.
            if (context.Instance is BaseSqlDashboard<T>)
            {
                //Load the additional object the editor is expecting, in this case the database connection.
                try
                {
                    BaseSqlDashboard<T> dashboard = (BaseSqlDashboard<T>)context.Instance;

                    value = new object[1];

                    // The service is disposed once the lookup finishes; the connection object
                    // returned from it is kept in the array.
                    using (Quaberia.Core.Connections.ConnectionService service = new ConnectionService())
                    {
                        value[0] = dashboard.ConnectionPointer.GetConnection(service);
                    }
                }
                catch
                {
                    // A failed lookup still lets the editor open, just without a connection.
                    value = null;
                }
            }
            else
            {
                throw new NotSupportedException($"Expected a {nameof(BaseSqlDashboard<T>)}<{typeof(T).Name}> task.");
            }

            return value;
        }
        #endregion
    }
}
