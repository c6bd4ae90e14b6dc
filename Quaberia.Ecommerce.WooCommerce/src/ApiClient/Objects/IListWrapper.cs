using System.Collections.Generic;

namespace Quaberia.Ecommerce.WooCommerce.ApiClient.Objects
{
    /// <summary>
    /// Defines an interface for handling lists in a class
    /// </summary>
    public interface IListWrapper<T>
    {
        /// <summary>
        /// Gives callers the wrapped list of records.
        /// </summary>
        List<T> AsList();
    }
}
