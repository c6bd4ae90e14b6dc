/*
 * Marks records that can carry an API error response.
 */
namespace Quaberia.VelriRen.Objects.Rest.Interfaces {
    using Quaberia.VelriRen.RestApiClient;

    public interface IHasErrorResponse {

        /// <summary>
        /// BaseVelriRenRestObject supplies this member and marks it JsonIgnore.
        /// </summary>
        ErrorResponse error { get; set; }

    }
}
