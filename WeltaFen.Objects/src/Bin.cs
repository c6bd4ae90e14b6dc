/*
 * Holds a stock bin with its name, stock and allocated quantities, allocation priority and its
 * text, and its batches; the two quantities are marked read-only for component-model editors,
 * though their setters stay public.
 */
using System;
using System.ComponentModel;



namespace WeltaFen.Objects
{
    public class BinCollection : BaseCollection<Bin>
    {
        public BinCollection() : base()
        {
        }
    }


    /// <summary>
    /// Bin class.
    /// </summary>
    [Serializable]
    public class Bin : BaseObject
    {
        public string Name { get; set; }
        [ReadOnly(true)]
        public double? QtyInStock { get; set; }
        [ReadOnly(true)]
        public double? QtyAllocated { get; set; }
        public long? AllocationPriority { get; set; }
        public string AllocationPriorityText { get; set; }
        public Batches Batches { get; set; }

        public Bin():base()
        {
            // Starts with an empty Batches object so callers can add batches without a null check.
            this.Batches = new Batches();
        }
    }
}
