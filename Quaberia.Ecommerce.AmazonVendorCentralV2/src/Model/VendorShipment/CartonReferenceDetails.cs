using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace Quaberia.Ecommerce.AmazonVendorCentralV2.Model.VendorShipment
{
    /// <summary>
    /// Carton count and reference numbers for a shipment. CartonCount is nullable, so an absent
    /// count stays null instead of becoming 0.
    /// </summary>
    public class CartonReferenceDetails : System.IEquatable<CartonReferenceDetails>
    {
        /// <summary>
        /// The number of cartons associated with the shipment. This will always be at least 1 because a shipment must always contain at least 1 carton.
        /// </summary>
        /// <value>The number of cartons associated with the shipment. This will always be at least 1 because a shipment must always contain at least 1 carton.</value>
        [JsonProperty("cartonCount")]
        public int? CartonCount { get; set; }
        
        /// <summary>
        /// List of carton reference numbers. Can be used for carton (not ASN) identification.
        /// </summary>
        /// <value>List of carton reference numbers. Can be used for carton (not ASN) identification.</value>
        [JsonProperty("cartonReferenceNumbers")]
        public List<string> CartonReferenceNumbers { get; set; }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            return Equals(input as CartonReferenceDetails);
        }

        /// <summary>
        /// Returns true if CartonReferenceDetails instances are equal
        /// </summary>
        /// <param name="input">Instance of CartonReferenceDetails to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(CartonReferenceDetails input)
        {
            if (input == null)
                return false;

            // Reference numbers compare in order with ordinal string equality, so ["A","B"] and
            // ["B","A"] are unequal. A null list and an empty list differ, and a null count
            // matches only null. The null check on the input side keeps SequenceEqual from
            // throwing.
            return 
                (
                    CartonCount == input.CartonCount ||
                    (CartonCount != null && CartonCount.Equals(input.CartonCount))
                ) && 
                (
                    CartonReferenceNumbers == input.CartonReferenceNumbers ||
                    (CartonReferenceNumbers != null && input.CartonReferenceNumbers != null && CartonReferenceNumbers.SequenceEqual(input.CartonReferenceNumbers))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            int hashCode = 41;
                if (CartonCount != null)
                    hashCode = hashCode * 59 + CartonCount.GetHashCode();
                if (CartonReferenceNumbers != null)
                    hashCode = hashCode * 59 + CartonReferenceNumbers.GetHashCode();
            return hashCode;
        }

    }
}
