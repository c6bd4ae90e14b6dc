/*
 * Reads or writes item movement rows as comma-separated, quoted columns in the declared order,
 * from Timestamp to Item_barcode. ItemMovementHistory groups the rows in a list whose XML type
 * name is ItemMovementHistory.
 */
using System.Collections.Generic;
using FileHelpers;

namespace Quaberia.SAAS.Peoplevox.Objects
{
    [DelimitedRecord(",")]
    public class ItemMovement
    {
        [FieldQuoted]
        public string Timestamp;
        [FieldQuoted]
        public string User;
        [FieldQuoted]
        public string Availability_event_type;
        [FieldQuoted]
        public string Reason;
        [FieldQuoted]
        public string Quantity_changed;
        [FieldQuoted]
        public string Item_code;
        [FieldQuoted]
        public string Item_name;
        [FieldQuoted]
        public string Item_barcode;
    }

    [System.Serializable]
    [System.Xml.Serialization.XmlType("ItemMovementHistory")]
    public class ItemMovementHistory : List<ItemMovement> { }

}
