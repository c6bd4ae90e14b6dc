/*
 * Holds one product row from a search; unlike Product, its cost, price and flags are nullable, and
 * it adds UpdatedBy and LastUpdated.
 */
namespace DorteRen
{
    public class ProductFindResult
    {
        public int Id { get; set; }

        public string ItemIdentifier { get; set; }

        public string Description { get; set; }

        public string Type { get; set; }

        public string Category { get; set; }

        /// <summary>
        /// Spelled SubCategory, UOM and VendorSKU here, against Subcategory, Uom and VendorSku on
        /// Product.
        /// </summary>
        public string SubCategory { get; set; }

        public string UOM { get; set; }

        /// <summary>
        /// Null means the value was absent, which Product cannot express, so copying into Product
        /// needs a fallback.
        /// </summary>
        public System.Nullable<decimal> Cost { get; set; }

        public System.Nullable<decimal> Price { get; set; }

        public System.Nullable<bool> Taxable { get; set; }

        public string Class { get; set; }

        public System.Nullable<bool> IsPhaseProduct { get; set; }

        public System.Nullable<bool> Inactive { get; set; }

        public string LongDescription { get; set; }

        public System.Nullable<bool> Serialized { get; set; }

        public string Manufacturer { get; set; }

        public string Vendor { get; set; }

        public string VendorSKU { get; set; }

        public string ManufacturerPartNumber { get; set; }

        public string UpdatedBy { get; set; }

        public System.Nullable<System.DateTime> LastUpdated { get; set; }
    }
}
