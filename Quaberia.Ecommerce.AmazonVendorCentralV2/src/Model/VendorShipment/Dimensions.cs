using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Quaberia.Ecommerce.AmazonVendorCentralV2.Model.VendorShipment
{
    /// <summary>
    /// Length, width and height in a single unit. The unit is a non-nullable enum whose members
    /// start at 1, so an absent unit leaves the value 0, which matches no member.
    /// </summary>
    public class Dimensions : System.IEquatable<Dimensions>
    {

        /// <summary>
        /// Gets or Sets UnitOfMeasure
        /// </summary>
        [JsonProperty("unitOfMeasure")]
        public DimensionsUnitOfMeasureEnum UnitOfMeasure { get; set; }
        /// <summary>
        /// Defines values for DimensionsUnitOfMeasureEnum.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum DimensionsUnitOfMeasureEnum
        {
            /// <summary>
            /// Enum In for value: IN
            /// </summary>
            In = 1,
            /// <summary>
            /// Enum Ft for value: FT
            /// </summary>
            Ft = 2,
            /// <summary>
            /// Enum Meter for value: METER
            /// </summary>
            Meter = 3,
            /// <summary>
            /// Enum Yard for value: YARD
            /// </summary>
            Yard = 4
        }
        /// <summary>
        /// Gets or Sets Length
        /// </summary>
        [JsonProperty("length")]
        public double? Length { get; set; }

        /// <summary>
        /// Gets or Sets Width
        /// </summary>
        [JsonProperty("width")]
        public double? Width { get; set; }

        /// <summary>
        /// Gets or Sets Height
        /// </summary>
        [JsonProperty("height")]
        public double? Height { get; set; }
        
        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            return Equals(input as Dimensions);
        }

        /// <summary>
        /// Returns true if Dimensions instances are equal
        /// </summary>
        /// <param name="input">Instance of Dimensions to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(Dimensions input)
        {
            if (input == null)
                return false;

            // Sizes compare as exact doubles, and the Equals branch makes two NaN lengths equal
            // where == alone would not. The unit takes part without conversion, so 12 IN and 1 FT
            // are unequal even though they are the same length.
            return 
                (
                    Length == input.Length ||
                    (Length != null && Length.Equals(input.Length))
                ) && 
                (
                    Width == input.Width ||
                    (Width != null && Width.Equals(input.Width))
                ) && 
                (
                    Height == input.Height ||
                    (Height != null && Height.Equals(input.Height))
                ) && 
                (
                    UnitOfMeasure == input.UnitOfMeasure ||
                    UnitOfMeasure.Equals(input.UnitOfMeasure)
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            int hashCode = 41;
                if (Length != null)
                    hashCode = hashCode * 59 + Length.GetHashCode();
                if (Width != null)
                    hashCode = hashCode * 59 + Width.GetHashCode();
                if (Height != null)
                    hashCode = hashCode * 59 + Height.GetHashCode();
                // The unit is always folded in, even at its default of 0.
                hashCode = hashCode * 59 + UnitOfMeasure.GetHashCode();
            return hashCode;
        }
    }
}
