using Quaberia.Microsoft.Dynamics365BusinessCentral.Model;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Interface
{
    /// <summary>
    /// Interface for an updateable API with a record of type T.
    /// </summary>
    /// <typeparam name="T">The type of the record.</typeparam>
    public interface IUpdateableApi<T> where T : BaseDynamics365Object
    {
        /// <summary>
        /// Updates the specified record.
        /// </summary>
        /// <param name="record">The record to update.</param>
        /// <returns>The updated record.</returns>
        T Update(T record);
    }
}
