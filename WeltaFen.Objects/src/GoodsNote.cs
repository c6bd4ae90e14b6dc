/*
 * Describes a goods line with account, order, invoice, SKU, quantity, cost, location, bin and
 * batches, plus a three-state over-receipt flag. The flag is a nullable bool mirrored through a
 * string XML attribute, so an unset flag writes no attribute, while AllowOverReceipt reads unset
 * as false. Quantity prefers the sum of batch quantities over its stored value, and the
 * ShouldSerialize methods drop a null Type, Date or CostPrice and an empty batch list.
 */
using System;
using System.Xml.Serialization;

namespace WeltaFen.Objects
{
    [Serializable]
    public class GoodsNoteCollection : BaseCollection<GoodsNote>
    {
        public GoodsNoteCollection()
            : base()
        {

        }
    }

    [Serializable]
    [System.Runtime.InteropServices.ComVisible(true)]
    public class GoodsNote : BaseObject
    {
        private double? _quantity;

        /// <summary>
        /// Writes "True" or "False", or null when unset, which XmlSerializer skips; on read, null
        /// or unparseable text is ignored and the previous setting stays.
        /// </summary>
        [XmlAttribute("AllowOverReceipt")]
        public string AllowOverReceiptAttribute
        {
            get
            {
                if (AllowOverReceiptSetting != null)
                    return AllowOverReceiptSetting.ToString();
                return null;
            }
            set
            {
                bool result;
                if (value != null && bool.TryParse(value, out result))
                    AllowOverReceiptSetting = result;
            }
        }

        [XmlIgnore]
        public bool? AllowOverReceiptSetting { get; set; }

        [XmlIgnore]
        public bool AllowOverReceipt
        {
            get
            {
                if (AllowOverReceiptSetting != null)
                    return AllowOverReceiptSetting.Value;

                return false;
            }
        }

        public GoodsNote() : base()
        {
            // Batches starts non-null, but Quantity and ShouldSerializeBatches still guard against
            // it being replaced with null.
            Batches = new Batches();
        }

        public string AccountReference { get; set; }
        public GoodsNoteType? Type { get; set; }
        public bool ShouldSerializeType()
        {
            return Type != null;
        }
        public string OrderNumber { get; set; }
        public string InvoiceNumber { get; set; }
        public string Reference { get; set; }
        public string Details { get; set; }
        public DateTime? Date { get; set; }
        public bool ShouldSerializeDate()
        {
            return Date != null;
        }
        public string Sku { get; set; }
        /// <summary>
        /// With any batch present, the result is the sum of batch quantities and the stored value
        /// is ignored, e.g. batches of 2 and 3.5 give 5.5 even after Quantity = 10; otherwise it is
        /// the stored value, or 0 if never set.
        /// </summary>
        public double Quantity
        {
            get
            {
                double qty = 0;

                if (Batches != null && Batches.BatchCollection != null && Batches.BatchCollection.Count > 0)
                {
                    foreach (Batch batch in Batches.BatchCollection)
                    {
                        qty += Convert.ToDouble(batch.Quantity);
                    }
                }
                else
                {
                    qty = _quantity ?? 0.0;
                }
                return qty;


            }
            set
            {
                _quantity = value;


            }
        }
        public double? CostPrice { get; set; }
        public bool ShouldSerializeCostPrice() { return CostPrice != null; }
        public string Location { get; set; }
        public string Bin { get; set; }
        public Batches Batches { get; set; }

        public bool ShouldSerializeBatches()
        {
            return Batches != null && Batches.BatchCollection != null && Batches.BatchCollection.Count > 0;
        }
    }
}
