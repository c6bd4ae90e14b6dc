/*
 * Holds an account's type code and number, mapped by Json.NET attributes to the JSON names
 * typeCode and number.
 */
using Newtonsoft.Json;

namespace Quaberia.SAAS.DhlExpress.Model
{
    public class Account
    {
        #region Properties
        
        [JsonProperty("typeCode")]
        public string TypeCode { get; set; }
        
        [JsonProperty("number")]
        public string Number { get; set; }
        
        #endregion

        #region Constructors
        
        public Account()
        {
        }
        
        #endregion
    }
}
