using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Quaberia.Ecommerce.AmazonVendorCentralV2.Model.VendorShipment
{
    /// <summary>
    /// A count of days or months. DurationUnit is non-nullable and its members start at 1, so a
    /// missing unit reads as 0, not Days.
    /// </summary>
    public class Duration : System.IEquatable<Duration>
    {

        /// <summary>
        /// Gets or Sets DurationUnit
        /// </summary>
        [JsonProperty("durationUnit")]
        public DurationUnitEnum DurationUnit { get; set; }
        /// <summary>
        /// Defines values for DurationUnitEnum.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum DurationUnitEnum
        {
            /// <summary>
            /// Enum Days for value: DAYS
            /// </summary>
            Days = 1,
            /// <summary>
            /// Enum Months for value: MONTHS
            /// </summary>
            Months = 2
        }
        /// <summary>
        /// Represents the durationUnit quantity. Value is an int32 value.
        /// </summary>
        /// <value>Represents the durationUnit quantity. Value is an int32 value.</value>
        [JsonProperty("durationValue")]
        public int? DurationValue { get; set; }
        
        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            return Equals(input as Duration);
        }

        /// <summary>
        /// Returns true if Duration instances are equal
        /// </summary>
        /// <param name="input">Instance of Duration to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(Duration input)
        {
            if (input == null)
                return false;

            // Units are not converted: 30 DAYS and 1 MONTHS are unequal. A null DurationValue
            // matches only null.
            return 
                (
                    DurationUnit == input.DurationUnit ||
                    DurationUnit.Equals(input.DurationUnit)
                ) && 
                (
                    DurationValue == input.DurationValue ||
                    (DurationValue != null && DurationValue.Equals(input.DurationValue))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            int hashCode = 41;
                // The unit is hashed even at 0, so a Duration with both fields unset hashes to 41
                // * 59 + 0 = 2419.
                hashCode = hashCode * 59 + DurationUnit.GetHashCode();
                if (DurationValue != null)
                    hashCode = hashCode * 59 + DurationValue.GetHashCode();
            return hashCode;
        }
    }
}
