using Quaberia.Core.Helpers;
using Quaberia.Core.Connections;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Quaberia.Tasks.Objects
{
    [Serializable]
    public class ConnectionPair
    {
        /// <summary>
        /// The ID of the primary connection of the pair
        /// That is the one that will have files put to it.
        /// </summary>
        public Guid PrimaryConnectionId { get; set; }

        /// <summary>
        /// The ID of the secondary connection of the pair
        /// That is the one that will have files taken from it.
        /// </summary>
        public Guid SecondaryConnectionId { get; set; }

        /// <summary>
        /// Whether or not the connection pair pairing is enabled
        /// </summary>
        public bool Enabled { get; set; }

        public List<ManagedSettingValue> ManagedSettingValues { get; set; }
        /// <summary>
        /// Starts with an empty list, so new and XML-deserialised pairs have a non-null
        /// ManagedSettingValues.
        /// </summary>
        public ConnectionPair()
        {
            ManagedSettingValues = new List<ManagedSettingValue>();

        }
    }

    [Serializable]
    public class ConnectionPairRepeaterSettings
    {
        /// <summary>
        /// The full name of the type of the connection that connections in the ConnectionPairs list belong to
        /// </summary>
        public string PrimaryConnectionTypeFullName { get; set; }

        /// <summary>
        /// The full name of the type of the connection that connections in the ConnectionPairs list belong to
        /// </summary>
        public string SecondaryConnectionTypeFullName { get; set; }

        /// <summary>
        /// The list of paired connections, they map a single primary conneciton onto a single secondary connection
        /// </summary>
        public List<ConnectionPair> ConnectionPairs { get; set; }

        /// <summary>
        /// Starts with an empty list so callers can add pairs straight away.
        /// </summary>
        public ConnectionPairRepeaterSettings()
        {
            ConnectionPairs = new List<ConnectionPair>();
        }
        public override string ToString()
        {
            // Counts only enabled pairs. A null list counts as 0 rather than throwing.
            int validConnectionPairsCount = ConnectionPairs?.Where(cp => cp.Enabled)?.Count() ?? 0;
            // Drops the plural only for exactly one pair: "1 Connection Pairing" but "0 Connection
            // Pairings" and "3 Connection Pairings".
            string pluralSuffix = validConnectionPairsCount == 1 ? "" : "s";

            return $"{validConnectionPairsCount} Connection Pairing{pluralSuffix}";
        }
    }
}
