using Newtonsoft.Json;


namespace Quaberia.SAAS.DhlExpress.Model.LandedCostRequest
{
    /// <summary>
    /// An extra unit of measure and its amount.
    /// </summary>
    public class LandedCostRequestAdditionalQuantityDefinitions
    {
        /// <summary>
        /// regular: Subscript regular, "m²" represents it, This measures surface area. 1 m2 designates area of a surface 1 meter long and 1 meter wide. It is UOM of estimating surface of area
        /// squared: This UOM is available for use in UMO 1 of the envelope, The term "Square" designates a unit of area, and represents a plane surface with contains one square inch, or a square of equal area. The letter symbol is "sq". An indication of area such as "700 sq in" may also mean "700 in."
        /// cubic: Measured in m³/ cu m. Stands for the unit of volume generally used where dimension is measured in centimeters. It is used to inform about volume (capacity) as well as displaced water in both, cubic centimeters or decimeters and implies to "cu" for "cubic"
        /// </summary>
        [JsonProperty("typeCode")]
        public string TypeCode { get; set; }

        /// <summary>
        /// The way units are determined for this UOM type are based on the dimension of the package that already has been entered in the mandatory field. This type of UOM determines units which are not asked from the merchant. The UOM pair created determines the UOM associated with the type code and length of surface of the package boxes present.
        /// </summary>
        [JsonProperty("amount")]
        public decimal? Amount { get; set; }
    }
}
