using Newtonsoft.Json;
using System.Collections.Generic;
using System.Xml.Serialization;


namespace Quaberia.SAAS.DhlExpress.Model.ProductResponse
{
    /// <summary>
    /// A named rule saying which service codes must go together with others.
    /// </summary>
    public class ProductsDependencyRuleGroup
    {
        /// <summary>
        /// Identifies a set of mutually dependent services.
        /// </summary>
        [JsonProperty("dependencyRuleName")]
        public string DependencyRuleName { get; set; }

        /// <summary>
        /// Provides details of the dependency rule.
        /// </summary>
        [JsonProperty("dependencyDescription")]
        public string DependencyDescription { get; set; }

        /// <summary>
        /// Dependency condition
        /// </summary>
        [JsonProperty("dependencyCondition")]
        public string DependencyCondition { get; set; }

        /// <summary>
        /// Each entry wraps one service code.
        /// </summary>
        [JsonProperty("requiredServiceCodes")]
        [XmlArrayItem("RequiredServiceCode")]
        public List<ProductsRequiredServiceCodes> RequiredServiceCodes { get; set; }
    }
}
