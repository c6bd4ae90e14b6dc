/*
 * Base for the endpoint wrappers. It holds the client that every wrapper sends its requests
 * through, and it offers guard checks that throw a plain Exception naming the missing parameter
 * and the API call before any request is built.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quaberia.SAAS.Zenoti.Api
{
    public abstract class BaseApi
    {
        protected ZenotiApiClient ApiClient { get; private set; }

		public BaseApi(ZenotiApiClient apiClient)
		{
			ApiClient = apiClient;
		}

		/// <summary>
		/// Both null and "" count as missing. A string argument binds to this overload rather than
		/// the IEnumerable&lt;char&gt; or object ones, because string is the closer match.
		/// </summary>
		protected void AssertParameterProvided(string parameterValue, string parameterName, string apiCall)
		{
			if (string.IsNullOrEmpty(parameterValue))
				throw new Exception($"Missing required parameter '{parameterName}' when calling {apiCall}");
		}

        /// <summary>
        /// A null sequence and one with no elements both fail.
        /// </summary>
        protected void AssertParameterProvided<T>(IEnumerable<T> parameterValue, string parameterName, string apiCall)
        {
            if (parameterValue == null || parameterValue.Count() == 0)
                throw new Exception($"Missing required parameter '{parameterName}' when calling {apiCall}");
        }

        protected void AssertParameterProvided(object parameterValue, string parameterName, string apiCall)
		{
			if (parameterValue == null)
				throw new Exception($"Missing required parameter '{parameterName}' when calling {apiCall}");
		}
    }
}
