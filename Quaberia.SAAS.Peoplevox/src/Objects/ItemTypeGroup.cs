/*
 * Holds an item group's name and the name of its parent group, with a list type that XmlSerializer
 * names ItemTypeGroups; the parent is linked by name only.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using FileHelpers;

namespace Quaberia.SAAS.Peoplevox.Objects
{
    [Serializable]
    [XmlType("ItemTypeGroups")]
    public class ItemTypeGroups : List<ItemTypeGroup>
    {
    }

    public class ItemTypeGroup : BaseObject
    {
        [FieldQuoted]
        public string Name;
        [FieldQuoted]
        public string ParentGroup;
    }
}
