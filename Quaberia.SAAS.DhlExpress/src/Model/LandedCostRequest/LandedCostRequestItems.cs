using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Linq;
using RestSharp;
using Newtonsoft.Json;

namespace Quaberia.SAAS.DhlExpress.Model.LandedCostRequest {
    public class LandedCostRequestItems {
        /// <summary>
        /// The quantity type of the declared quantity. If &#x60;additionalQuantityDefinitions&#x60; is not supplied then this value is mandatory for Duty/Tax Deffered shipments.**PRT:** Please enter the total number of pieces (corresponds to the ShipmentItem- Quantity element).**BOX:** Please enter the total number of inner packing boxes (corresponds to the ShipmentItem - QuantityInPackages element).
        /// </summary>
        /// <value>The quantity type of the declared quantity. If &#x60;additionalQuantityDefinitions&#x60; is not supplied then this value is mandatory for Duty/Tax Deffered shipments.**PRT:** Please enter the total number of pieces (corresponds to the ShipmentItem- Quantity element).**BOX:** Please enter the total number of inner packing boxes (corresponds to the ShipmentItem - QuantityInPackages element).</value>
        [JsonProperty("quantityType")]
        public QuantityTypeEnum? QuantityType { get; set; }

        /// <summary>
        /// Gets or Sets WeightUnitOfMeasurement
        /// </summary>
        [JsonProperty("weightUnitOfMeasurement")]
        public UnitOfMeasurementEnum? WeightUnitOfMeasurement { get; set; }

        /// <summary>
        /// A duty estimate is done based on this classification, if enabled in your profile. Depending on the classifcation assigned to a particular line item, values for both ‘Highest’ and ‘Lowest’ rates may also be returned on the response
        /// </summary>
        /// <value>A duty estimate is done based on this classification, if enabled in your profile. Depending on the classifcation assigned to a particular line item, values for both ‘Highest’ and ‘Lowest’ rates may also be returned on the response</value>
        [JsonProperty("estimatedTariffRateType")]
        public EstimatedTariffRateTypeEnum? EstimatedTariffRateType { get; set; }

        /// <summary>
        /// Any ID to differentiate this piece from the others
        /// </summary>
        /// <value>Any ID to differentiate this piece from the others</value>
        [JsonProperty("number")]
        public decimal? Number { get; set; }

        /// <summary>
        /// Gets or Sets Name
        /// </summary>
        [JsonProperty("name")]
        public string Name { get; set; }

        /// <summary>
        /// Gets or Sets Description
        /// </summary>
        [JsonProperty("description")]
        public string Description { get; set; }

        /// <summary>
        /// Gets or Sets ManufacturerCountry
        /// </summary>
        [JsonProperty("manufacturerCountry")]
        public string ManufacturerCountry { get; set; }

        /// <summary>
        /// Gets or Sets PartNumber
        /// </summary>
        [JsonProperty("partNumber")]
        public string PartNumber { get; set; }

        /// <summary>
        /// Gets or Sets Quantity
        /// </summary>
        [JsonProperty("quantity")]
        public decimal? Quantity { get; set; }

        /// <summary>
        /// Unit price of the item in export declaration
        /// </summary>
        /// <value>Unit price of the item in export declaration</value>
        [JsonProperty("unitPrice")]
        public decimal? UnitPrice { get; set; }

        /// <summary>
        /// Currency of the item unit price, single item in export declaration
        /// </summary>
        /// <value>Currency of the item unit price, single item in export declaration</value>
        [JsonProperty("unitPriceCurrencyCode")]
        public string UnitPriceCurrencyCode { get; set; }

        /// <summary>
        /// Gets or Sets CustomsValue
        /// </summary>
        [JsonProperty("customsValue")]
        public decimal? CustomsValue { get; set; }

        /// <summary>
        /// Gets or Sets CustomsValueCurrencyCode
        /// </summary>
        [JsonProperty("customsValueCurrencyCode")]
        public string CustomsValueCurrencyCode { get; set; }

        /// <summary>
        /// Gets or Sets CommodityCode
        /// </summary>
        [JsonProperty("commodityCode")]
        public string CommodityCode { get; set; }

        /// <summary>
        /// Gets or Sets Weight
        /// </summary>
        [JsonProperty("weight")]
        public decimal? Weight { get; set; }

        /// <summary>
        /// Gets or Sets Category
        /// </summary>
        [JsonProperty("category")]
        public string Category { get; set; }

        /// <summary>
        /// Gets or Sets Brand
        /// </summary>
        [JsonProperty("brand")]
        public string Brand { get; set; }

        /// <summary>
        /// Gets or Sets GoodsCharacteristics
        /// </summary>
        [JsonProperty("goodsCharacteristics")]
        [XmlArrayItem("GoodsCharacteristic")]
        public List<LandedCostRequestGoodsCharacteristics> GoodsCharacteristics { get; set; }

        /// <summary>
        /// Gets or Sets AdditionalQuantityDefinitions
        /// </summary>
        [JsonProperty("additionalQuantityDefinitions")]
        [XmlArrayItem("AdditionalQuantityDefinition")]
        public List<LandedCostRequestAdditionalQuantityDefinitions> AdditionalQuantityDefinitions { get; set; }

                
        /// <summary>
        /// The quantity type of the declared quantity. If &#x60;additionalQuantityDefinitions&#x60; is not supplied then this value is mandatory for Duty/Tax Deffered shipments.**PRT:** Please enter the total number of pieces (corresponds to the ShipmentItem- Quantity element).**BOX:** Please enter the total number of inner packing boxes (corresponds to the ShipmentItem - QuantityInPackages element).
        /// </summary>
        /// <value>The quantity type of the declared quantity. If &#x60;additionalQuantityDefinitions&#x60; is not supplied then this value is mandatory for Duty/Tax Deffered shipments.**PRT:** Please enter the total number of pieces (corresponds to the ShipmentItem- Quantity element).**BOX:** Please enter the total number of inner packing boxes (corresponds to the ShipmentItem - QuantityInPackages element).</value>
        public enum QuantityTypeEnum : int
        {
            /// <summary>
            /// Enum PrtEnum for prt
            /// </summary>
            prt = 1,
            
            /// <summary>
            /// Enum BoxEnum for box
            /// </summary>
            box = 2
        }

        /// <summary>
        /// A duty estimate is done based on this classification, if enabled in your profile. Depending on the classifcation assigned to a particular line item, values for both ‘Highest’ and ‘Lowest’ rates may also be returned on the response
        /// </summary>
        /// <value>A duty estimate is done based on this classification, if enabled in your profile. Depending on the classifcation assigned to a particular line item, values for both ‘Highest’ and ‘Lowest’ rates may also be returned on the response</value>
        public enum EstimatedTariffRateTypeEnum : int
        {
            /// <summary>
            /// Enum DefaultRateEnum for default_rate
            /// </summary>
            default_rate = 1,
            
            /// <summary>
            /// Enum DerivedRateEnum for derived_rate
            /// </summary>
            derived_rate = 2,
            
            /// <summary>
            /// Enum HighestRateEnum for highest_rate
            /// </summary>
            highest_rate = 3,
            
            /// <summary>
            /// Enum CenterRateEnum for center_rate
            /// </summary>
            center_rate = 4,
            
            /// <summary>
            /// Enum LowestRateEnum for lowest_rate
            /// </summary>
            lowest_rate = 5
        }

    }
}
