/*
 * Models an item variation with nullable fields for stock rules, order quantity limits, sizes,
 * costs and the ids of linked records. Like the other API objects, it gets id and its timestamps
 * from BasePlentyMarketsObject.
 */
using System;

namespace Quaberia.Ecommerce.PlentyMarkets.Objects
{
    public class Variation: BasePlentyMarketsObject
    {
        public bool? isMain { get; set; }
        public int? mainVariationId { get; set; }
        public int? itemId { get; set; }
        public int? position { get; set; }
        public bool? isActive { get; set; }
        public string number { get; set; }
        public string model { get; set; }
        public string externalId { get; set; }
        public int? availability { get; set; }
        public DateTime? estimatedAvailableAt { get; set; }
        public decimal? purchasePrice { get; set; }
        public decimal? movingAveragePrice { get; set; }
        public string relatedUpdatedAt { get; set; }
        public int? priceCalculationId { get; set; }
        public string picking { get; set; }
        /// <summary>
        /// Visibility and availability each depend on whether net stock is positive. They are held
        /// as four separate nullable flags, so each one can be left unset.
        /// </summary>
        public int? stockLimitation { get; set; }
        public bool? isVisibleIfNetStockIsPositive { get; set; }
        public bool? isInvisibleIfNetStockIsNotPositive { get; set; }
        public bool? isAvailableIfNetStockIsPositive { get; set; }
        public bool? isUnavailableIfNetStockIsNotPositive { get; set; }
        public int? mainWarehouseId { get; set; }
        /// <summary>
        /// Order quantities are decimals, so fractional minimum, maximum and interval values such
        /// as 0.5 are kept as given.
        /// </summary>
        public decimal? maximumOrderQuantity { get; set; }
        public decimal? minimumOrderQuantity { get; set; }
        public decimal? intervalOrderQuantity { get; set; }
        /// <summary>
        /// availableUntil and releasedAt, like relatedUpdatedAt, stay raw strings, so no date
        /// parsing takes place on deserialization, unlike estimatedAvailableAt.
        /// </summary>
        public string availableUntil { get; set; }
        public string releasedAt { get; set; }
        public string name { get; set; }
        public int? unitCombinationId { get; set; }
        /// <summary>
        /// The unit is in the name: weights are whole grams and the three sizes are whole
        /// millimetres.
        /// </summary>
        public int? weightG { get; set; }
        public int? weightNetG { get; set; }
        public int? widthMM { get; set; }
        public int? lengthMM { get; set; }
        public int? heightMM { get; set; }
        public decimal? extraShippingCharge1 { get; set; }
        public decimal? extraShippingCharge2 { get; set; }
        public int? unitsContained { get; set; }
        public int? palletTypeId { get; set; }
        public int? packingUnits { get; set; }
        public int? packingUnitTypeId { get; set; }
        public decimal? transportationCosts { get; set; }
        public decimal? storageCosts { get; set; }
        public decimal? customs { get; set; }
        public decimal? operatingCosts { get; set; }
        public int? vatId { get; set; }
        public string bundleType { get; set; }
        public int? automaticClientVisibility { get; set; }
        public bool? isHiddenInCategoryList { get; set; }
        public decimal? defaultShippingCosts { get; set; }
        public bool? mayShowUnitPrice { get; set; }
        public int? salesRank { get; set; }
        /// <summary>
        /// These are integer ids of linked records; only the numbers are held, not the records
        /// themselves.
        /// </summary>
        public int? categoryVariationId { get; set; }
        public int? marketVariationId { get; set; }
        public int? clientVariationId { get; set; }
        public int? salesPriceVariationId { get; set; }
        public int? supplierVariationId { get; set; }
        public int? warehouseVariationId { get; set; }
        public int? propertyVariationId { get; set; }
    }
}
