/*
 * Holds one catalogue product as settable properties with no logic. Value types are non-nullable,
 * so an unset cost or price reads as 0 and an unset flag as false. Property casing differs from
 * ProductFindResult (Uom, VendorSku, Subcategory), so case-sensitive name-based mapping will not
 * pair them.
 */
namespace DorteRen
{
    public class Product
    {
        public int Id { get; set; }

        public string ItemIdentifier { get; set; }

        public string Description { get; set; }

        public string Type { get; set; }

        public string Category { get; set; }

        public string Subcategory { get; set; }

        public string Uom { get; set; }

        public decimal Cost { get; set; }

        public decimal Price { get; set; }

        public bool Taxable { get; set; }

        public string LongDescription { get; set; }

        public bool Inactive { get; set; }

        public bool Serialized { get; set; }

        public string Manufacturer { get; set; }

        public string Vendor { get; set; }

        public string VendorSku { get; set; }

        public string Class { get; set; }

        public bool IsPhaseProduct { get; set; }

        public string ManufacturerPartNumber { get; set; }

        public string PriceAttribute { get; set; }

        public System.Collections.Generic.List<Component> BundleComponents { get; set; }
    }
}
