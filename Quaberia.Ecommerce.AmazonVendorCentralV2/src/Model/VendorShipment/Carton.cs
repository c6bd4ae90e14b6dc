using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Quaberia.Ecommerce.AmazonVendorCentralV2.Model.DirectFulfillmentShipping_2021_12_28;

namespace Quaberia.Ecommerce.AmazonVendorCentralV2.Model.VendorShipment
{
    /// <summary>
    /// One carton in a shipment: its identifiers, the n-of-n sequence text, size, weight, tracking
    /// number and contents. It compares by value, field by field.
    /// </summary>
    public class Carton : System.IEquatable<Carton>
    {

        /// <summary>
        /// Identifiers for this carton.
        /// </summary>
        /// <value>Identifiers for this carton.</value>
        [JsonProperty("cartonIdentifiers")]
        public List<ContainerIdentification> CartonIdentifiers { get; set; }

        /// <summary>
        /// Sequence number of this carton. This is the n of n (i.e. 1 of 10).
        /// </summary>
        /// <value>Sequence number of this carton. This is the n of n (i.e. 1 of 10).</value>
        [JsonProperty("cartonSequenceNumber")]
        public string CartonSequenceNumber { get; set; }

        /// <summary>
        /// Gets or Sets Dimensions
        /// </summary>
        [JsonProperty("dimensions")]
        public Dimensions Dimensions { get; set; }

        /// <summary>
        /// Gets or Sets Weight
        /// </summary>
        [JsonProperty("weight")]
        public Weight Weight { get; set; }

        /// <summary>
        /// Identifier for a carton within a shipment.
        /// </summary>
        /// <value>Identifier for a carton within a shipment.</value>
        [JsonProperty("trackingNumber")]
        public string TrackingNumber { get; set; }
        /// <summary>
        /// The Items contained within this carton.
        /// </summary>
        /// <value>The Items contained within this carton.</value>
        [JsonProperty("items")]
        public List<ContainerItem> Items { get; set; }
        
        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            return Equals(input as Carton);
        }

        /// <summary>
        /// Returns true if Carton instances are equal
        /// </summary>
        /// <param name="input">Instance of Carton to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(Carton input)
        {
            if (input == null)
                return false;

            // Both lists compare element by element in order, so the same identifiers in a
            // different order make two cartons unequal. A null list equals only null, never an
            // empty list. The null check on the input side is needed because SequenceEqual throws
            // on a null argument. The sequence number is text, so "1" and "01" differ.
            return 
                (
                    CartonIdentifiers == input.CartonIdentifiers ||
                    (CartonIdentifiers != null && input.CartonIdentifiers != null && CartonIdentifiers.SequenceEqual(input.CartonIdentifiers))
                ) && 
                (
                    CartonSequenceNumber == input.CartonSequenceNumber ||
                    (CartonSequenceNumber != null && CartonSequenceNumber.Equals(input.CartonSequenceNumber))
                ) && 
                (
                    Dimensions == input.Dimensions ||
                    (Dimensions != null && Dimensions.Equals(input.Dimensions))
                ) && 
                (
                    Weight == input.Weight ||
                    (Weight != null && Weight.Equals(input.Weight))
                ) && 
                (
                    TrackingNumber == input.TrackingNumber ||
                    (TrackingNumber != null && TrackingNumber.Equals(input.TrackingNumber))
                ) && 
                (
                    Items == input.Items ||
                    (Items != null && input.Items != null && Items.SequenceEqual(input.Items))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            int hashCode = 41;
                if (CartonIdentifiers != null)
                    hashCode = hashCode * 59 + CartonIdentifiers.GetHashCode();
                if (CartonSequenceNumber != null)
                    hashCode = hashCode * 59 + CartonSequenceNumber.GetHashCode();
                if (Dimensions != null)
                    hashCode = hashCode * 59 + Dimensions.GetHashCode();
                if (Weight != null)
                    hashCode = hashCode * 59 + Weight.GetHashCode();
                if (TrackingNumber != null)
                    hashCode = hashCode * 59 + TrackingNumber.GetHashCode();
                if (Items != null)
                    hashCode = hashCode * 59 + Items.GetHashCode();
            return hashCode;
        }
    }
}
