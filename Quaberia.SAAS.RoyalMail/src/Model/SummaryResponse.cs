using System.Collections.Generic;
using Newtonsoft.Json;

namespace Quaberia.SAAS.RoyalMail.Model
{
    public class SummaryResponse
    {
        [JsonProperty("mailPieces")]
        public List<MailPiece> MailPieces { get; set; }
    }
}
