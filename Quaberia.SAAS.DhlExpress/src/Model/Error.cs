/*
 * Holds one error code and message. With no JsonProperty attributes, Json.NET uses the property
 * names as they stand.
 */
using Newtonsoft.Json;

namespace Quaberia.SAAS.DhlExpress.Model
{
    public class Error
    {
        #region Properties

        public string Code { get; set; }

        public string Message { get; set; }

        #endregion


        #region Constructors

        public Error()
        {
        }

        #endregion
    }
}
