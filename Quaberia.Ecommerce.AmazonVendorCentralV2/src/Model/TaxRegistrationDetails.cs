using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Quaberia.Ecommerce.AmazonVendorCentralV2.Model
{
    /// <summary>
    /// Compares by reference, because there is no Equals override. TaxRegistrationType is nullable,
    /// so an absent value stays null instead of taking a default. The enum carries
    /// StringEnumConverter, so its JSON form is the member name, and renaming VAT or GST changes
    /// the text.
    /// </summary>
    public class TaxRegistrationDetails
    {

        /// <summary>
        /// Indicates the type of tax registration.
        /// </summary>
        /// <value>Indicates the type of tax registration.</value>
        [JsonProperty("taxRegistrationType")]
        public TaxRegistrationTypeEnum? TaxRegistrationType { get; set; }
        /// <summary>
        /// Defines values for TaxRegistrationTypeEnum.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum TaxRegistrationTypeEnum
        {
            /// <summary>
            /// Enum VAT for value: VAT
            /// </summary>
            VAT = 1,
            /// <summary>
            /// Enum GST for value: GST
            /// </summary>
            GST = 2
        }
        /// <summary>
        /// The tax registration number.
        /// </summary>
        /// <value>The tax registration number.</value>
        [JsonProperty("taxRegistrationNumber")]
        public string TaxRegistrationNumber { get; set; }

        /// <summary>
        /// Gets or Sets TaxRegistrationAddress
        /// </summary>
        [JsonProperty("taxRegistrationAddress")]
        public Address TaxRegistrationAddress { get; set; }

        /// <summary>
        /// A place to store messages that can be used to communicate extra information about Tax Registration Details. The semantics are defined in the context of a particular application.
        /// </summary>
        /// <value>A place to store messages that can be used to communicate extra information about Tax Registration Details. The semantics are defined in the context of a particular application.</value>
        [JsonProperty("taxRegistrationMessages")]
        public string TaxRegistrationMessages { get; set; }
    }
}
