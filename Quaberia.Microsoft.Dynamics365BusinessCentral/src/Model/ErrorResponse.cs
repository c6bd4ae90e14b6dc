using Newtonsoft.Json;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Model {
    /// <summary>
    /// Body of an error answer.
    /// </summary>
    public class ErrorResponse {
        [JsonProperty(PropertyName = "error")]
        public Error Error { get; set; }

        /// <summary>
        /// The message shown for the error, e.g. "BadRequest: The field Number must be filled in."
        /// </summary>
        public override string ToString() {
            return Error == null ? null : Error.Code + ": " + Error.Message;
        }
    }
}
