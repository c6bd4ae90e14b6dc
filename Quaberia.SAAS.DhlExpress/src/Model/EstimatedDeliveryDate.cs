/*
 * Describes an estimated-delivery-date option as a type code from a two-value enum and a requested
 * flag. Both are nullable, so either can be left unset.
 */
using Newtonsoft.Json;

namespace Quaberia.SAAS.DhlExpress.Model
{
    public class EstimatedDeliveryDate
    {
        public enum EddTypeCodeEnum
        {
            QDDC = 1, QDDF = 2
        }
        
        #region Properties
        
        [JsonProperty("typeCode")]
        public EddTypeCodeEnum? TypeCode { get; set; }

        [JsonProperty("isRequested")]
        public bool? IsRequested { get; set; }

        #endregion

        #region Constructors
        
        public EstimatedDeliveryDate()
        {
        }
        
        #endregion
    }
}
