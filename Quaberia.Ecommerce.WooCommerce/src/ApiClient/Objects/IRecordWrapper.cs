namespace Quaberia.Ecommerce.WooCommerce.ApiClient.Objects
{
    /// <summary>
    /// Defines an interface for handling record wrapper objects
    /// </summary>
    public interface IRecordWrapper<T>
    {
        /// <summary>
        /// Gives the single record held by a response wrapper.
        /// </summary>
        T GetRecord();
    }
}
