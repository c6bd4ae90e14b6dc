using Quaberia.Microsoft.Dynamics365BusinessCentral.Model;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Interface
{
    /// <summary>
    /// Represents an interface for an updateable child API with a record of type T.
    /// </summary>
    /// <typeparam name="T">The type of the record.</typeparam>
    public interface IUpdateableChildApi<T> where T : BaseDynamics365Object
    {
        /// <summary>
        /// Updates the record of type T with the specified parentId.
        /// </summary>
        /// <param name="parentId">The ID of the parent record.</param>
        /// <param name="record">The record to update.</param>
        /// <returns>The updated record of type T.</returns>
        T Update(string parentId, T record);
    }
}
