using System;
using Newtonsoft.Json;

namespace Quaberia.SAAS.ShipStation.Model
{
    /// <summary>
    /// Address model.
    /// </summary>
    [Serializable]
    public class Address
    {
        /// <summary>
        /// Gets or sets the name of the recipient or name of the Ship From contact.
        /// </summary>
        [JsonProperty("name")]
        public string Name
        {
            // ImportOrders requires this on both BillTo and ShipTo; an empty string counts as
            // missing.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Company Name associated with the address.
        /// </summary>
        [JsonProperty("company")]
        public string Company
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets first line of the address.
        /// </summary>
        [JsonProperty("street1")]
        public string Street1
        {
            // ImportOrders requires this on ShipTo only. Street2 and Street3 are optional
            // everywhere in the shown code.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets second line of the address.
        /// </summary>
        [JsonProperty("street2")]
        public string Street2
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets third line of the address.
        /// </summary>
        [JsonProperty("street3")]
        public string Street3
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the city.
        /// </summary>
        [JsonProperty("city")]
        public string City
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the State or Province. Used only if Country is US (USA) or CA (Canada). Must be a valid 2-character state or province code for the respective country.
        /// </summary>
        [JsonProperty("state")]
        public string State
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the postal code.
        /// </summary>
        [JsonProperty("postalCode")]
        public string PostalCode
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets address country specified as 'US' or 'CA'.
        /// </summary>
        [JsonProperty("country")]
        public string Country
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the phone number.
        /// </summary>
        [JsonProperty("phone")]
        public string Phone
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the address is residential.
        /// </summary>
        [JsonProperty("residential")]
        public bool? Residential
        {
            // Nullable so that an unknown residential status stays distinct from false.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets if the address has been validated.
        /// </summary>
        [JsonProperty("addressVerified")]
        public string AddressVerified {
            // Held as a string rather than a bool, so the text returned for verification is kept
            // as given.
            get;
            set;
        }
    }
}
