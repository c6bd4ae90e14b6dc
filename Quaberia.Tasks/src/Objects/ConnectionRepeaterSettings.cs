/*
 * Holds which connections of one connection type a repeater works over and turns that choice into
 * a short summary. ToString resolves the stored full type name through ConnectionTypeCache and
 * ConnectionHelper into a display name, then reports either every connection of that type or the
 * count of manually chosen IDs.
 */
using System;
using Quaberia.Core.Helpers;
using System.Linq;
using Quaberia.Core.Connections;
using System.Collections.Generic;

namespace Quaberia.Tasks.Objects
{
    public class ConnectionRepeaterSettings
    {
        public string ConnectionTypeName { get; set; }
        public SelectionTypeEnum SelectionType { get; set; }
        public List<Guid> SelectedConnections { get; set; }

        /// <summary>
        /// New settings start in manual mode with an empty ID list, so once a type name is set the
        /// summary reads "0 ... connections".
        /// </summary>
        public ConnectionRepeaterSettings() : base()
        {
            SelectionType = SelectionTypeEnum.Manual;
            SelectedConnections = new List<Guid>();
        }
        public override string ToString()
        {
            if (!string.IsNullOrEmpty(ConnectionTypeName))
            {
                
                var connectionTypeName = ConnectionHelper.GetConnectionTypeName(
                    ConnectionTypeCache.Instance.GetTypeByFullName(this.ConnectionTypeName));

                if (SelectionType == SelectionTypeEnum.All)
                {
                    return ("All " + connectionTypeName + " connections");
                }
                else
                {
                    // In manual mode only the number of stored IDs is shown, so three GUIDs give
                    // "3 <name> connections" whatever those IDs refer to.
                    return "" + SelectedConnections.Count + " " + connectionTypeName + " connections";
                }
            }
            else
            {
                return "Not configured";
            }

        }

    }
}
