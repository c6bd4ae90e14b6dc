using Quaberia.Microsoft.Dynamics365BusinessCentral.Model;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Interface
{
    /// <summary>
    /// Interface for a creatable API with a record of type T.
    /// </summary>
    /// <typeparam name="T">The type of the record.</typeparam>
    public interface ICreateableApi<T> where T : BaseDynamics365Object
    {
        /// <summary>
        /// Creates a record of type T.
        /// </summary>
        /// <param name="record">The record to create.</param>
        /// <returns>The created record.</returns>
        T Create(T record);
    }
}
