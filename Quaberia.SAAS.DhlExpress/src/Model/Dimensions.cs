/*
 * Holds a package's length, width and height for JSON. Each is a nullable decimal, so an unset
 * dimension stays null instead of defaulting to zero.
 */
using Newtonsoft.Json;

namespace Quaberia.SAAS.DhlExpress.Model
{
    public class Dimensions
    {
        #region Properties
        
        [JsonProperty("length")]
        public decimal? Length { get; set; }
        
        [JsonProperty("width")]
        public decimal? Width { get; set; }
        
        [JsonProperty("height")]
        public decimal? Height { get; set; }
        
        #endregion
        
        #region Constructors
        
        public Dimensions()
        {
        }
        
        #endregion
    }
}
