/*
 * Links an inventory item reference and part number to a list of price levels. The constructor
 * starts that list empty. HasErrors passes on any errors from the list and ignores the list when
 * it is null. The hash adds both strings, read as empty when null, and the list's hash to the base
 * hash.
 */
using System;

namespace Quaberia.ERP.Sage50US.Objects
{
    [Serializable]
    public class Prices : BaseObject
    {
        #region Properties
        public string InventoryItemReference { get; set; }

        public string PartNumber { get; set; }

        public BaseObjectList<PriceLevel> PriceLevels { get; set; }
        #endregion

        public Prices()
        {
            this.PriceLevels = new BaseObjectList<PriceLevel>();
        }

        public override bool HasErrors
        {
            get { return base.HasErrors || (this.PriceLevels != null && this.PriceLevels.HasErrors()); }
        }

        public override int GetHashCode()
        {
            return base.GetHashCode() +
                (this.InventoryItemReference ?? string.Empty).GetHashCode() +
                (this.PartNumber ?? string.Empty).GetHashCode() +
                (this.PriceLevels != null ? this.PriceLevels.GetHashCode() : 0);
        }
    }
}
