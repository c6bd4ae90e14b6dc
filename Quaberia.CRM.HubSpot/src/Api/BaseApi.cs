/*
 * Holds the API client shared by each derived endpoint wrapper. Its helpers add a query parameter
 * only when it has a value, so optional arguments can be passed straight through.
 */
using RestSharp;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quaberia.CRM.HubSpot.Api
{
    public abstract class BaseApi
    {
        protected HubSpotApiClient ApiClient { get; private set; }

        public BaseApi(HubSpotApiClient apiClient)
        {
            ApiClient = apiClient;
        }

        protected void AddParamIfPopulated(List<Parameter> parameters, String paramName, String paramValue)
        {
            if (!String.IsNullOrEmpty(paramValue))
            {
                parameters.Add(new QueryParameter(paramName, paramValue));
            }
        }

        /// <summary>
        /// Joins the values into one comma-separated parameter, e.g. values a and b give a,b; a
        /// null or empty sequence adds nothing.
        /// </summary>
        protected void AddParamIfPopulated(List<Parameter> parameters, String paramName, IEnumerable<String> paramValues)
        {
            if (paramValues != null && paramValues.Count() > 0)
            {
                parameters.Add(new QueryParameter(paramName, String.Join(",", paramValues)));
            }
        }
    }
}
