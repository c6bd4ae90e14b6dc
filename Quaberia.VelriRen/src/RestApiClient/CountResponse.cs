/*
 * The body of a "/count" reply; Count<T> returns its count property.
 */
namespace Quaberia.VelriRen.RestApiClient
{
    public class CountResponse
    {
        public int count { get; set; }
    }
}
