/*
 * Serializable stock item whose prices and quantities are held as strings, with an optional
 * maximum build quantity and a set of locations, grouped in an InventoryCollection.
 */
using System;

namespace WeltaFen.Objects
{
    /// <summary>
    /// Group of Custom Data Collection Objects
    /// </summary>
    public class InventoryCollection : BaseCollection<Inventory>
    {
        public InventoryCollection() {}
    }

    /// <summary>
    /// Web Download Stock Item
    /// </summary>
    [Serializable]
    public class Inventory : BaseObject
    {
        public string Sku { get; set; }
        public string SalesPrice { get; set; }
        public string QtyInStock { get; set; }
        public string QtyAllocated { get; set; }
        public string QtyOnOrder { get; set; }
        public string Barcode { get; set; }

        public decimal? MaximumBuildQty { get; set; }

        /// <summary>
        /// This returns false when MaximumBuildQty is null, so XmlSerializer leaves that element
        /// out.
        /// </summary>
        public virtual bool ShouldSerializeMaximumBuildQty()
        {
            return MaximumBuildQty.HasValue;
        }

        public LocationCollection Locations { get; set; }

        /// <summary>
        /// Locations starts empty rather than null, so callers can add to it straight away.
        /// </summary>
        public Inventory()
        {
            // Serialization Constructor
            Locations = new LocationCollection();
        }
    }
}
