using Quaberia.Microsoft.Dynamics365BusinessCentral.Model;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Objects;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Interface
{
    /// <summary>
    /// Represents an interface for getting child objects from a parent object.
    /// </summary>
    /// <typeparam name="T">The type of the child objects.</typeparam>
    public interface IGettableChildApi<T> where T : BaseDynamics365Object
    {
        /// <summary>
        /// Gets a child object with the specified ID from the parent object.
        /// </summary>
        /// <param name="parentId">The ID of the parent object.</param>
        /// <param name="id">The ID of the child object.</param>
        /// <param name="parameters">Optional parameters for the request.</param>
        /// <returns>The child object with the specified ID.</returns>
        T Get(string parentId, string id, ODataParameters parameters = null);

        /// <summary>
        /// Lists child objects of type T within a parent object.
        /// </summary>
        /// <param name="parentId">The ID of the parent object.</param>
        /// <param name="parameters">Optional parameters for filtering the list.</param>
        /// <returns>A list response containing child objects of type T.</returns>
        ListResponse<T> List(string parentId, ODataParameters parameters = null);
    }
}
