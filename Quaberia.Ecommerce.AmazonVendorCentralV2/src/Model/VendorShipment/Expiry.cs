using System;
using Newtonsoft.Json;

namespace Quaberia.Ecommerce.AmazonVendorCentralV2.Model.VendorShipment
{
    /// <summary>
    /// Product dates plus an optional shelf life, and any of the three may be null. Nothing here
    /// requires ExpiryDate to equal ManufacturerDate plus ExpiryAfterDuration.
    /// </summary>
    public class Expiry : System.IEquatable<Expiry>
    {
        /// <summary>
        /// Manufacturer date of a product.
        /// </summary>
        /// <value>Manufacturer date of a product.</value>
        [JsonProperty("manufacturerDate")]
        public DateTime? ManufacturerDate { get; set; }
        /// <summary>
        /// Expiry date of a product.
        /// </summary>
        /// <value>Expiry date of a product.</value>
        [JsonProperty("expiryDate")]
        public DateTime? ExpiryDate { get; set; }

        /// <summary>
        /// Gets or Sets ExpiryAfterDuration
        /// </summary>
        [JsonProperty("expiryAfterDuration")]
        public Duration ExpiryAfterDuration { get; set; }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            return Equals(input as Expiry);
        }

        /// <summary>
        /// Returns true if Expiry instances are equal
        /// </summary>
        /// <param name="input">Instance of Expiry to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(Expiry input)
        {
            if (input == null)
                return false;

            // DateTime equality compares ticks only and ignores Kind, so a UTC value and a local
            // value with the same clock reading are equal. The duration is compared by value
            // through Duration.Equals.
            return 
                (
                    ManufacturerDate == input.ManufacturerDate ||
                    (ManufacturerDate != null && ManufacturerDate.Equals(input.ManufacturerDate))
                ) && 
                (
                    ExpiryDate == input.ExpiryDate ||
                    (ExpiryDate != null && ExpiryDate.Equals(input.ExpiryDate))
                ) && 
                (
                    ExpiryAfterDuration == input.ExpiryAfterDuration ||
                    (ExpiryAfterDuration != null && ExpiryAfterDuration.Equals(input.ExpiryAfterDuration))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            int hashCode = 41;
                if (ManufacturerDate != null)
                    hashCode = hashCode * 59 + ManufacturerDate.GetHashCode();
                if (ExpiryDate != null)
                    hashCode = hashCode * 59 + ExpiryDate.GetHashCode();
                if (ExpiryAfterDuration != null)
                    hashCode = hashCode * 59 + ExpiryAfterDuration.GetHashCode();
            return hashCode;
        }
    }
}
