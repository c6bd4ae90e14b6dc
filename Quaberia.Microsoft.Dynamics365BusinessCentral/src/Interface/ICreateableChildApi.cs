using Quaberia.Microsoft.Dynamics365BusinessCentral.Model;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Interface
{
    /// <summary>
    /// Represents an interface for a creatable child API.
    /// </summary>
    /// <typeparam name="T">The type of the child record.</typeparam>
    public interface ICreateableChildApi<T> where T : BaseDynamics365Object
    {
        /// <summary>
        /// Creates a new child record under the specified parent.
        /// </summary>
        /// <param name="parentId">The ID of the parent record.</param>
        /// <param name="record">The child record to create.</param>
        /// <returns>The created child record.</returns>
        T Create(string parentId, T record);
    }
}
