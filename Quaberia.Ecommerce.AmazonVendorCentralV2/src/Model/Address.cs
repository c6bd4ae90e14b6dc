using System.Linq;
using Newtonsoft.Json;

namespace Quaberia.Ecommerce.AmazonVendorCentralV2.Model
{ 
    /// <summary>
    /// Wire model for a postal address. Each field maps onto the JSON name in its attribute, and
    /// any field may be null when the sender omits it.
    /// </summary>
    public class Address : System.IEquatable<Address>
    {
        /// <summary>
        /// The name of the contact, business, institution, or person associated with this address. The following characters are not supported: &#39;&lt;&#39;, &#39;&gt;&#39;, &#39;?&#39;, &#39;!&#39;, &#39;$&#39;, &#39;%&#39;, &#39;^&#39;, &#39;*&#39;.
        /// </summary>
        /// <value>The name of the contact, business, institution, or person associated with this address. The following characters are not supported: &#39;&lt;&#39;, &#39;&gt;&#39;, &#39;?&#39;, &#39;!&#39;, &#39;$&#39;, &#39;%&#39;, &#39;^&#39;, &#39;*&#39;.</value>
        [JsonProperty("name")]
        public string Name { get; set; }

        /// <summary>
        /// Name of the person to direct shipment delivery to (if different from name).
        /// </summary>
        /// <value>Name of the person to direct shipment delivery to (if different from name).</value>
        [JsonProperty("attention")]
        public string Attention { get; set; }

        /// <summary>
        /// The street address.
        /// </summary>
        /// <value>The street address.</value>
        [JsonProperty("addressLine1")]
        public string AddressLine1 { get; set; }

        /// <summary>
        /// Additional street address information, if required.
        /// </summary>
        /// <value>Additional street address information, if required.</value>
        [JsonProperty("addressLine2")]
        public string AddressLine2 { get; set; }

        /// <summary>
        /// Additional street address information, if required.
        /// </summary>
        /// <value>Additional street address information, if required.</value>
        [JsonProperty("addressLine3")]
        public string AddressLine3 { get; set; }

        /// <summary>
        /// The city.
        /// </summary>
        /// <value>The city.</value>
        [JsonProperty("city")]
        public string City { get; set; }

        /// <summary>
        /// The county.
        /// </summary>
        /// <value>The county.</value>
        [JsonProperty("county")]
        public string County { get; set; }

        /// <summary>
        /// The district.
        /// </summary>
        /// <value>The district.</value>
        [JsonProperty("district")]
        public string District { get; set; }

        /// <summary>
        /// The state or region.
        /// </summary>
        /// <value>The state or region.</value>
        [JsonProperty("stateOrRegion")]
        public string StateOrRegion { get; set; }

        /// <summary>
        /// The postal code.
        /// </summary>
        /// <value>The postal code.</value>
        [JsonProperty("postalCode")]
        public string PostalCode { get; set; }

        /// <summary>
        /// The two digit country code in ISO 3166 format.
        /// </summary>
        /// <value>The two digit country code in ISO 3166 format.</value>
        [JsonProperty("countryCode")]
        public string CountryCode { get; set; }

        /// <summary>
        /// The phone number.
        /// </summary>
        /// <value>The phone number.</value>
        [JsonProperty("phone")]
        public string Phone { get; set; }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // The as cast gives null for any argument that is not an Address, so such a comparison
            // reaches the null check and returns false.
            return Equals(input as Address);
        }

        /// <summary>
        /// Returns true if Address instances are equal
        /// </summary>
        /// <param name="input">Instance of Address to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(Address input)
        {
            // A null argument is never equal, even to an instance whose fields are all null.
            if (input == null)
                return false;

            // Every field is compared with ordinal, case-sensitive string equality. A null field
            // matches only another null, never an empty string.
            return
                (
                    Name == input.Name ||
                    (Name != null && Name.Equals(input.Name))
                ) &&
                (
                    Attention == input.Attention ||
                    (Attention != null && Attention.Equals(input.Attention))
                ) &&
                (
                    AddressLine1 == input.AddressLine1 ||
                    (AddressLine1 != null && AddressLine1.Equals(input.AddressLine1))
                ) &&
                (
                    AddressLine2 == input.AddressLine2 ||
                    (AddressLine2 != null && AddressLine2.Equals(input.AddressLine2))
                ) &&
                (
                    AddressLine3 == input.AddressLine3 ||
                    (AddressLine3 != null && AddressLine3.Equals(input.AddressLine3))
                ) &&
                (
                    City == input.City ||
                    (City != null && City.Equals(input.City))
                ) &&
                (
                    County == input.County ||
                    (County != null && County.Equals(input.County))
                ) &&
                (
                    District == input.District ||
                    (District != null && District.Equals(input.District))
                ) &&
                (
                    StateOrRegion == input.StateOrRegion ||
                    (StateOrRegion != null && StateOrRegion.Equals(input.StateOrRegion))
                ) &&
                (
                    PostalCode == input.PostalCode ||
                    (PostalCode != null && PostalCode.Equals(input.PostalCode))
                ) &&
                (
                    CountryCode == input.CountryCode ||
                    (CountryCode != null && CountryCode.Equals(input.CountryCode))
                ) &&
                (
                    Phone == input.Phone ||
                    (Phone != null && Phone.Equals(input.Phone))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // Starts at 41 and folds in each non-null field as hash * 59 + field hash. It uses the
            // same fields as Equals, so equal addresses give equal
            // codes. With only Name set, the result is 41 * 59 + Name hash = 2419 + Name hash.
            int hashCode = 41;
            // A null field adds nothing, so Name "x" alone and AddressLine1 "x" alone give the
            // same code. Equals still tells them apart.
            if (Name != null)
                hashCode = hashCode * 59 + Name.GetHashCode();
            if (Attention != null)
                hashCode = hashCode * 59 + Attention.GetHashCode();
            if (AddressLine1 != null)
                hashCode = hashCode * 59 + AddressLine1.GetHashCode();
            if (AddressLine2 != null)
                hashCode = hashCode * 59 + AddressLine2.GetHashCode();
            if (AddressLine3 != null)
                hashCode = hashCode * 59 + AddressLine3.GetHashCode();
            if (City != null)
                hashCode = hashCode * 59 + City.GetHashCode();
            if (County != null)
                hashCode = hashCode * 59 + County.GetHashCode();
            if (District != null)
                hashCode = hashCode * 59 + District.GetHashCode();
            if (StateOrRegion != null)
                hashCode = hashCode * 59 + StateOrRegion.GetHashCode();
            if (PostalCode != null)
                hashCode = hashCode * 59 + PostalCode.GetHashCode();
            if (CountryCode != null)
                hashCode = hashCode * 59 + CountryCode.GetHashCode();
            if (Phone != null)
                hashCode = hashCode * 59 + Phone.GetHashCode();
            // Overflow wraps unless the build turns on checked arithmetic. String hashes are not
            // guaranteed stable across runs or platforms, so this value must not be stored.
            return hashCode;
        }

    }
}
