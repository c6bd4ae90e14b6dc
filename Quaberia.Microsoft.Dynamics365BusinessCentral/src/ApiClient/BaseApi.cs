/*
 * Holds the shared client that each API class uses for its requests. It is set once in the
 * constructor and subclasses can only read it.
 */
namespace Quaberia.Microsoft.Dynamics365BusinessCentral.ApiClient
{
    public abstract class BaseApi
    {
        protected Dynamics365BusinessCentralClient ApiClient { get; private set; }

        public BaseApi(Dynamics365BusinessCentralClient apiClient)
        {
            ApiClient = apiClient;
        }
    }
}
