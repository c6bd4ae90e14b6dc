/*
 * Account code record exchanged with the API as JSON: a name and description, plus two flags
 * marking whether the code applies to sales and to purchases.
 */
using Newtonsoft.Json;

namespace Quaberia.SAAS.Quikflw.Objects
{
    public class AccountCode : QuikflwRecord
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("is_sales")]
        public bool IsSales { get; set; }

        [JsonProperty("is_purchases")]
        public bool IsPurchases { get; set; }
    }
}
