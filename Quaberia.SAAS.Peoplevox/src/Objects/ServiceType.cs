/*
 * A FileHelpers CSV record for a carrier service with quoted Carrier, Name and Code columns, plus
 * a ServiceTypes list type named for XML serialization.
 */
using FileHelpers;
using System;
using System.Collections.Generic;
using Quaberia.SAAS.Peoplevox.Converters;

namespace Quaberia.SAAS.Peoplevox.Objects
{
    [Serializable()]
    [System.Xml.Serialization.XmlType("ServiceTypes")]
    public class ServiceTypes : System.Collections.Generic.List<ServiceType>
    {
        public ServiceTypes() { }
    }

    [Serializable()]
    public class ServiceType : BaseObject
    {
        [FieldQuoted()]
        public string Carrier;

        [FieldQuoted()]
        public string Name;

        [FieldQuoted()]
        public string Code;
    }
}
