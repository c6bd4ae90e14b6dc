/*
 * Describes a quotation status by name and description, with its id inherited from QuikflwRecord.
 */
using Newtonsoft.Json;
using Quaberia.SAAS.Quikflw;

namespace  Quaberia.SAAS.Quikflw.Objects
{
    public class QuotationStatus : QuikflwRecord
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

    }

 }
