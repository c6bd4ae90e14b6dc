/*
 * Records one kit component, linking a parent item code to a child item code with a nullable
 * quantity that stays null when unset, plus an ItemTypeKittings list for XML.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using FileHelpers;

namespace Quaberia.SAAS.Peoplevox.Objects
{
    [Serializable]
    [XmlType("ItemTypeKittings")]
    public class ItemTypeKittings : List<ItemTypeKitting>
    {
    }

    [Serializable]
    public class ItemTypeKitting : BaseObject
    {
        [FieldQuoted]
        public string ParentItemCode;
        [FieldQuoted]
        public string ChildItemCode;
        [FieldQuoted]
        public int? Quantity;
    }
}
