namespace Quaberia.SAAS.SalesForce.Objects
{
    /// <summary>
    /// The JSON reply of the OAuth token endpoint; property names match the payload.
    /// </summary>
    public class TokenResponse
    {
        public string access_token { get; set; }

        public string refresh_token { get; set; }

        public string id { get; set; }

        public string instance_url { get; set; }

        public string token_type { get; set; }
    }
}
