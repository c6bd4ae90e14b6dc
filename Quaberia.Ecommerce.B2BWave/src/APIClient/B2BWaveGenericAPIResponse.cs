namespace Quaberia.Ecommerce.B2BWave.APIClient
{
    /// <summary>
    /// The generic answer of an update call.
    /// </summary>
    public class B2BWaveGenericAPIResponse
    {
        public string Message { get; set; }
    }
}
