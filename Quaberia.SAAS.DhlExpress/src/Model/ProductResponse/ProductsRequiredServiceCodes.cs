using Newtonsoft.Json;


namespace Quaberia.SAAS.DhlExpress.Model.ProductResponse
{
    /// <summary>
    /// Wraps a single service code so it serialises as an object with a serviceCode field.
    /// </summary>
    public class ProductsRequiredServiceCodes
    {
        /// <summary>
        /// ServiceCodes that are in a dependent relationships with ServiceCodes contained in ServiceCodeMutuallyExclusiveGroup.
        /// </summary>
        [JsonProperty("serviceCode")]
        public string ServiceCode { get; set; }
    }
}
