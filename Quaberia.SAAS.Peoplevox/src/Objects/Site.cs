/*
 * A FileHelpers CSV record for a site with quoted Name and Reference columns, plus a Sites list
 * type whose XML type name is "Sites".
 */
using FileHelpers;
using System;
using System.Collections.Generic;
using Quaberia.SAAS.Peoplevox.Converters;

namespace Quaberia.SAAS.Peoplevox.Objects
{
    [Serializable()]
    [System.Xml.Serialization.XmlType("Sites")]
    public class Sites : System.Collections.Generic.List<Site>
    {
        public Sites() { }
    }

    [Serializable()]
    public class Site : BaseObject
    {
        [FieldQuoted()]
        public string Name;

        [FieldQuoted()]
        public string Reference;
    }
}
