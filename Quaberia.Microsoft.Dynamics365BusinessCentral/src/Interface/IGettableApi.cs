using Quaberia.Microsoft.Dynamics365BusinessCentral.Model;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Objects;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Interface
{
    /// <summary>
    /// Represents an API that can retrieve objects from Dynamics 365 Business Central.
    /// </summary>
    /// <typeparam name="T">The type of object to retrieve.</typeparam>
    public interface IGettableApi<T> where T : BaseDynamics365Object
    {
        /// <summary>
        /// Gets an object from Dynamics 365 Business Central.
        /// </summary>
        /// <param name="id">The ID of the object to retrieve.</param>
        /// <param name="parameters">Optional parameters to customize the retrieval operation.</param>
        /// <returns>The retrieved object.</returns>
        T Get(string id, ODataParameters parameters = null);

        /// <summary>
        /// Lists objects of type T from Dynamics 365 Business Central.
        /// </summary>
        /// <param name="parameters">Optional parameters for filtering the results.</param>
        /// <returns>A list response containing the objects of type T.</returns>
        ListResponse<T> List(ODataParameters parameters = null);
    }
}
