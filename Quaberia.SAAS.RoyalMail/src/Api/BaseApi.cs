using System;
using System.Collections.Generic;
using System.Linq;
using RestSharp;

namespace Quaberia.SAAS.RoyalMail.Api
{
    public abstract class BaseApi
    {
        protected RoyalMailApiClient ApiClient { get; private set; }

        public BaseApi(RoyalMailApiClient apiClient)
        {
            ApiClient = apiClient;
        }

        /// <summary>
        /// Assert a required string parameter has been provided.
        /// </summary>
        /// <param name="parameterValue">An value of that parameter</param>
        /// <param name="parameterName">The name of the parameter</param>
        /// <param name="apiCall">The name of the api call</param>
        protected void AssertParameterProvided(string parameterValue, string parameterName, string apiCall)
        {
            if (string.IsNullOrEmpty(parameterValue))
            {
                throw new Exception($"Missing required parameter '{parameterName}' when calling {apiCall}");
            }
        }


        protected void AssertParameterProvided<T>(IEnumerable<T> parameterValue, string parameterName, string apiCall)
        {
            if (parameterValue == null || parameterValue.Count() == 0)
            {
                throw new Exception($"Missing required parameter '{parameterName}' when calling {apiCall}");
            }
        }

        /// <summary>
        /// Assert an optional parameter has been provided.
        /// </summary>
        /// <param name="parameterValue">An value of that parameter</param>
        /// <param name="parameterName">The name of the parameter</param>
        /// <param name="apiCall">The name of the api call</param>
        protected void AssertParameterProvided(object parameterValue, string parameterName, string apiCall)
        {
            if (parameterValue == null)
            {
                throw new Exception($"Missing required parameter '{parameterName}' when calling {apiCall}");
            }
        }
    }
}
