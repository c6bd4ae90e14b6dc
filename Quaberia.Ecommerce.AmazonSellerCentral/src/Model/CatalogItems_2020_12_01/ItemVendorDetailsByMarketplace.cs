using Quaberia.Ecommerce.AmazonSpApi.Objects;
using Newtonsoft.Json;
using System;

namespace Quaberia.Ecommerce.AmazonSellerCentral.Model.CatalogItems_2020_12_01
{
    /// <summary>
    /// Vendor details for a specific marketplace.
    /// </summary>
    public class ItemVendorDetailsByMarketplace
    {
        /// <summary>
        /// Replenishment category for the item.
        /// </summary>
        /// <value>Replenishment category for the item.</value>
        public ReplenishmentCategoryEnum? ReplenishmentCategory { get; set; }

        /// <summary>
        /// Marketplace identifier.
        /// </summary>
        public string MarketplaceId { get; set; }

        /// <summary>
        /// Marketplace identifier.
        /// </summary>
        [JsonIgnore]
        public MarketplaceEnum Marketplace
        {
            // Reading a null MarketplaceId yields the enum's default value rather than failing, so
            // a missing id and the default marketplace cannot be told apart here.
            get
            {
                // The null check is needed because the conversion is an extension call on the
                // string, and the null case is handled here instead of being left to it.
                if (MarketplaceId is null)
                    return default(MarketplaceEnum);
                // Any non-null id, including one that matches no known marketplace, is passed
                // through to the conversion and gets whatever result it gives.
                return MarketplaceId.ToMarketplaceEnum();
            }
            // Setting this always overwrites MarketplaceId, so the two properties always describe
            // the same marketplace; only MarketplaceId is serialized because this one is marked
            // JsonIgnore.
            set
            {
                MarketplaceId = value.ToMarketplaceId();
            }
        }

        /// <summary>
        /// Brand identifier for the item.
        /// </summary>
        /// <value>Brand identifier for the item.</value>
        public string BrandCode { get; set; }

        /// <summary>
        /// Product category identifier for the item.
        /// </summary>
        /// <value>Product category identifier for the item.</value>
        public string CategoryCode { get; set; }

        /// <summary>
        /// Manufacturer identifier for the item.
        /// </summary>
        /// <value>Manufacturer identifier for the item.</value>
        public string ManufacturerCode { get; set; }

        /// <summary>
        /// Parent manufacturer identifier for the item.
        /// </summary>
        /// <value>Parent manufacturer identifier for the item.</value>
        public string ManufacturerCodeParent { get; set; }

        /// <summary>
        /// Product group identifier for the item.
        /// </summary>
        /// <value>Product group identifier for the item.</value>
        public string ProductGroup { get; set; }

        /// <summary>
        /// Product subcategory identifier for the item.
        /// </summary>
        /// <value>Product subcategory identifier for the item.</value>
        public string SubcategoryCode { get; set; }

        /// <summary>
        /// Replenishment category for the item.
        /// </summary>
        /// <value>Replenishment category for the item.</value>
        public enum ReplenishmentCategoryEnum
        {
            /// <summary>Enum ALLOCATED for value: ALLOCATED</summary>
            ALLOCATED = 1,

            /// <summary>Enum BASICREPLENISHMENT for value: BASIC_REPLENISHMENT</summary>
            BASICREPLENISHMENT = 2,

            /// <summary>Enum INSEASON for value: IN_SEASON</summary>
            INSEASON = 3,

            /// <summary>Enum LIMITEDREPLENISHMENT for value: LIMITED_REPLENISHMENT</summary>
            LIMITEDREPLENISHMENT = 4,

            /// <summary>Enum MANUFACTUREROUTOFSTOCK for value: MANUFACTURER_OUT_OF_STOCK</summary>
            MANUFACTUREROUTOFSTOCK = 5,

            /// <summary>Enum NEWPRODUCT for value: NEW_PRODUCT</summary>
            NEWPRODUCT = 6,

            /// <summary>Enum NONREPLENISHABLE for value: NON_REPLENISHABLE</summary>
            NONREPLENISHABLE = 7,

            /// <summary>Enum NONSTOCKUPABLE for value: NON_STOCKUPABLE</summary>
            NONSTOCKUPABLE = 8,

            /// <summary>Enum OBSOLETE for value: OBSOLETE</summary>
            OBSOLETE = 9,

            /// <summary>Enum PLANNEDREPLENISHMENT for value: PLANNED_REPLENISHMENT</summary>
            PLANNEDREPLENISHMENT = 10,
        }
    }
}
