using Newtonsoft.Json;

namespace Quaberia.Ecommerce.AmazonVendorCentralV2.Model.VendorShipment
{
    /// <summary>
    /// One item inside a container, identified by ItemReference, with the quantity shipped and its
    /// details.
    /// </summary>
    public class ContainerItem : System.IEquatable<ContainerItem>
    {

        /// <summary>
        /// Unique reference key for a container item.
        /// </summary>
        /// <value>Unique reference key for a container item.</value>
        [JsonProperty("itemReference")]
        public string ItemReference { get; set; }

        /// <summary>
        /// Gets or Sets ShippedQuantity
        /// </summary>
        [JsonProperty("shippedQuantity")]
        public ItemQuantity ShippedQuantity { get; set; }

        /// <summary>
        /// Gets or Sets ItemDetails
        /// </summary>
        [JsonProperty("itemDetails")]
        public ItemDetails ItemDetails { get; set; }
        
        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            return Equals(input as ContainerItem);
        }

        /// <summary>
        /// Returns true if ContainerItem instances are equal
        /// </summary>
        /// <param name="input">Instance of ContainerItem to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ContainerItem input)
        {
            if (input == null)
                return false;

            // ItemReference compares ordinally. A null field matches only null, and the nested
            // objects are compared through their own Equals.
            return 
                (
                    ItemReference == input.ItemReference ||
                    (ItemReference != null && ItemReference.Equals(input.ItemReference))
                ) && 
                (
                    ShippedQuantity == input.ShippedQuantity ||
                    (ShippedQuantity != null && ShippedQuantity.Equals(input.ShippedQuantity))
                ) && 
                (
                    ItemDetails == input.ItemDetails ||
                    (ItemDetails != null && ItemDetails.Equals(input.ItemDetails))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // Uses the same 41 and 59 scheme. With all three fields null, the code is 41.
            int hashCode = 41;
                if (ItemReference != null)
                    hashCode = hashCode * 59 + ItemReference.GetHashCode();
                if (ShippedQuantity != null)
                    hashCode = hashCode * 59 + ShippedQuantity.GetHashCode();
                if (ItemDetails != null)
                    hashCode = hashCode * 59 + ItemDetails.GetHashCode();
            return hashCode;
        }
    }
}
