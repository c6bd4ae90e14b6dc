using System;

namespace Quaberia.Ecommerce.AmazonSpApi.Api
{
    /// <summary>
    /// Base of the API classes: each operation goes through the client that created it.
    /// </summary>
    public abstract class BaseApi
    {
        protected AmazonSpApiClient ApiClient { get; private set; }

        protected BaseApi(AmazonSpApiClient client)
        {
            ApiClient = client;
        }

        /// <summary>
        /// Stops the call before a request is made when a required parameter is null.
        /// </summary>
        protected void AssertParameterProvided(object value, string parameterName, string operationName)
        {
            if (value == null)
            {
                throw new ArgumentException($"Missing required parameter '{parameterName}' when calling {GetType().Name}->{operationName}");
            }
        }
    }
}
