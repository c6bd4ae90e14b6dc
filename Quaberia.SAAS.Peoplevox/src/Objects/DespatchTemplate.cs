/*
 * Holds despatch integration records and a list type that groups them. Each record is a set of
 * quoted string fields that link a despatch number, tracking data and timestamps to a sales order
 * number.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using FileHelpers;

namespace Quaberia.SAAS.Peoplevox.Objects
{
    public class DespatchesIntegrationTemplate : List<DespatchIntegrationTemplate>
    {
        /// <summary>
        /// The public parameterless constructor lets a serializer create the list before filling
        /// it.
        /// </summary>
        public DespatchesIntegrationTemplate() { }
    }

    public class DespatchIntegrationTemplate : BaseObject
    {
        [FieldQuoted]
        public string DespatchNumber;
        [FieldQuoted]
        public string TrackingNumber;
        [FieldQuoted]
        public string StartTimestamp;
        [FieldQuoted]
        public string EndTimestamp;
        [FieldQuoted]
        public string TrackingTimestamp;
        [FieldQuoted]
        public string LoadReference;
        [FieldQuoted]
        public string SalesOrderNumber;
    }
}
