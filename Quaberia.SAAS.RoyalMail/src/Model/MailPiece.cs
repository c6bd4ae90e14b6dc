using Newtonsoft.Json;

namespace Quaberia.SAAS.RoyalMail.Model
{
    public class MailPiece
    {
        [JsonProperty("mailPieceId")]
        public string MailPieceId { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }

        [JsonProperty("carrierShortName")]
        public string CarrierShortName { get; set; }
        
        [JsonProperty("carrierFullName")]
        public string CarrierFullName { get; set; }

        [JsonProperty("summary")]
        public Summary Summary { get; set; }

        [JsonProperty("links")]
        public Links Links { get; set; }

        [JsonProperty("error")]
        public Error Error { get; set; }

    }
}
