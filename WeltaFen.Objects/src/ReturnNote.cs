/*
 * Describes a return note with order, document and supplier order numbers and its goods lines;
 * ReturnNoteCollection lists them.
 */
using System;


namespace WeltaFen.Objects
{
    [Serializable]
    public class ReturnNoteCollection : BaseCollection<ReturnNote>
    {
        public ReturnNoteCollection()
            : base()
        {
        }
    }

    [Serializable]
    [System.Runtime.InteropServices.ComVisible(true)]
    public class ReturnNote : BaseObject
    {
        public string OrderNumber { get; set; }
        public string DocumentNumber { get; set; }
        public string SupplierOrderNumber { get; set; }
        public GoodsNoteCollection GoodsNotes { get; set; }

        public ReturnNote()
            : base()
        {
            // OrderNumber starts empty rather than null, and GoodsNotes starts as an empty
            // collection.
            this.OrderNumber = string.Empty;
            this.GoodsNotes = new GoodsNoteCollection();
        }
    }
}
