using System;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Quaberia.SAAS.Eskimo.Objects
{
    /// <summary>
    /// Represents data about the item returned from a previous sale, to assist with stock level management and refunds
    /// </summary>
    public class SalesItemRefundDetails : IEquatable<SalesItemRefundDetails>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SalesItemRefundDetails" /> class.
        /// </summary>
        /// <param name="OriginalSalesRef">Uniquely identifies the previous sale of the item being returned..</param>
        /// <param name="OriginalSalesLine">Identifies the item&#39;s line number on the customer&#39;s receipt of the previous sale..</param>
        [JsonConstructorAttribute]
        protected SalesItemRefundDetails() { }
        /// <summary>
        /// Both arguments are optional, so a refund line can be built with neither, one or both
        /// references. The protected parameterless constructor carries JsonConstructorAttribute and
        /// is used when reading JSON.
        /// </summary>
        public SalesItemRefundDetails(string originalSalesRef = null, int? originalSalesLine = default(int?))
        {
            OriginalSalesRef = originalSalesRef;
            OriginalSalesLine = originalSalesLine;
        }

        /// <summary>
        /// Uniquely identifies the previous sale of the item being returned.
        /// </summary>
        /// <value>Uniquely identifies the previous sale of the item being returned.</value>
        [DataMember(Name = "OriginalSalesRef", EmitDefaultValue = false)]
        public string OriginalSalesRef { get; set; }

        /// <summary>
        /// Identifies the item&#39;s line number on the customer&#39;s receipt of the previous sale.
        /// </summary>
        /// <value>Identifies the item&#39;s line number on the customer&#39;s receipt of the previous sale.</value>
        [DataMember(Name = "OriginalSalesLine", EmitDefaultValue = false)]
        public int? OriginalSalesLine { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
          // A null OriginalSalesRef or OriginalSalesLine appends nothing, leaving the label with
          // an empty value.
          var sb = new StringBuilder();
          sb.Append("class SalesItemRefundDetails {\n");
          sb.Append("  OriginalSalesRef: ").Append(OriginalSalesRef).Append("\n");
          sb.Append("  OriginalSalesLine: ").Append(OriginalSalesLine).Append("\n");
          sb.Append("}\n");
          return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
          // This class has no DataContract attribute, so Newtonsoft ignores the DataMember
          // settings here. All public properties are written, and a null member comes out as a
          // JSON null instead of being left out.
          return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // A null argument or one of another type is cast to null and compares as not equal.
            return this.Equals(input as SalesItemRefundDetails);
        }

        /// <summary>
        /// Returns true if SalesItemRefundDetails instances are equal
        /// </summary>
        /// <param name="input">Instance of SalesItemRefundDetails to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(SalesItemRefundDetails input)
        {
            if (input == null)
                return false;

            // The reference is compared by ordinal string value and the line by nullable value.
            // Two instances match only when both members are null in both or hold the same values.
            return 
                (
                    this.OriginalSalesRef == input.OriginalSalesRef ||
                    (this.OriginalSalesRef != null &&
                    this.OriginalSalesRef.Equals(input.OriginalSalesRef))
                ) && 
                (
                    this.OriginalSalesLine == input.OriginalSalesLine ||
                    (this.OriginalSalesLine != null &&
                    this.OriginalSalesLine.Equals(input.OriginalSalesLine))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            unchecked // Overflow is fine, just wrap
            {
                // The seed is 41 with multiplier 59. With only OriginalSalesLine = 2 set, the hash
                // is 41 * 59 + 2 = 2421. With both set, the line is added after the reference's
                // step is multiplied by 59 again.
                int hashCode = 41;
                // A null member adds nothing, so the hash uses the same members as Equals and
                // equal instances always hash alike. Changing either property alters the hash, so
                // an instance held in a hashed collection must not be modified.
                if (this.OriginalSalesRef != null)
                    hashCode = hashCode * 59 + this.OriginalSalesRef.GetHashCode();
                if (this.OriginalSalesLine != null)
                    hashCode = hashCode * 59 + this.OriginalSalesLine.GetHashCode();
                return hashCode;
            }
        }
    }
}
