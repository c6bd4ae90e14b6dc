/*
 * Retrieves sales by posting a search request built from optional filters and returning the
 * deserialized list. GetSales calls GetSalesWithHttpInfo, which copies the configured default
 * headers and picks content and Accept types through EskimoConfiguration.EskimoApiClient. It then
 * serializes a GetSalesRequest as the POST body and calls CallApi with the stored access token.
 * The response goes to the exception factory first, which may throw; otherwise it is deserialized
 * into a List<Sale> and returned with its status code and headers.
 */
using RestSharp;
using System;
using System.Linq;
using System.Collections.Generic;
using Quaberia.SAAS.Eskimo.Api;
using Quaberia.SAAS.Eskimo.Objects;
using Quaberia.SAAS.Eskimo.Interfaces;
using Quaberia.SAAS.Eskimo.Objects.Requests;

namespace Quaberia.SAAS.Eskimo.Api.Clients
{
    public class EskimoSalesClient : IEskimoSaleClient, IEskimoApiAccessor
    {
        /// <summary>
        /// Passed to every CallApi; stays null after the parameterless constructor.
        /// </summary>
        private string _accessToken;
        /// <summary>
        /// Placeholder that never yields an exception; both constructors overwrite it with
        /// EskimoConfiguration.DefaultExceptionFactory.
        /// </summary>
        private EskimoExceptionFactory _eskimoExceptionFactory = (name, response) => null;

        public EskimoSalesClient() 
        {
            EskimoConfiguration = new EskimoConfiguration();
            EskimoExceptionFactory = Quaberia.SAAS.Eskimo.Api.EskimoConfiguration.DefaultExceptionFactory;
        }

        public EskimoSalesClient(string accessToken, bool saveAPIDataToFile = false)
        {
            EskimoConfiguration = new EskimoConfiguration(saveAPIDataToFile);
            EskimoExceptionFactory = Quaberia.SAAS.Eskimo.Api.EskimoConfiguration.DefaultExceptionFactory;

            _accessToken = accessToken;
        }

        public String GetBasePath()
        {
            return this.EskimoConfiguration.BasePath;
        }

        public EskimoConfiguration EskimoConfiguration { get; set; }

        public EskimoExceptionFactory EskimoExceptionFactory
        {
            get
            {
                // Invoking a combined delegate would return only the last handler's exception, so
                // combinations are rejected; this check runs on each read, which happens twice per
                // request.
                if (_eskimoExceptionFactory != null && _eskimoExceptionFactory.GetInvocationList().Length > 1)
                {
                    throw new InvalidOperationException("Multicast delegate for EskimoExceptionFactory is unsupported.");
                }
                return _eskimoExceptionFactory;
            }
            set { _eskimoExceptionFactory = value; }
        }

        /// <summary>
        /// Drops the status code and headers. Only externalIdentifier has a default here, so
        /// callers using the concrete type must supply the first six arguments; the interface's
        /// null defaults apply only when calling through IEskimoSaleClient.
        /// </summary>
        public List<Sale> GetSales(DateTime? fromDate, DateTime? toDate, bool? includeProductDetails, string storeNumber, int? receiptNumber, int? tillNumber, string externalIdentifier = null)
        {
            EskimoApiResponse<List<Sale>> localVarResponse = GetSalesWithHttpInfo(fromDate, toDate, includeProductDetails, storeNumber, receiptNumber, tillNumber, externalIdentifier);
            return localVarResponse.Data;
        }

        public EskimoApiResponse<List<Sale>> GetSalesWithHttpInfo(DateTime? fromDate, DateTime? toDate, bool? includeProductDetails, string storeNumber, int? receiptNumber, int? tillNumber, string externalIdentifier = null)
        {
             var localVarPath = "api/Sales/Search";
             var localVarPathParams = new Dictionary<String, String>();
             var localVarQueryParams = new List<KeyValuePair<String, String>>();
             // Copying keeps the Accept header added below out of the shared DefaultHeader, which
             // must not already hold Accept, as Dictionary.Add throws on a duplicate key.
             var localVarHeaderParams = new Dictionary<String, String>(this.EskimoConfiguration.DefaultHeader);
             var localVarFormParams = new Dictionary<String, String>();
             var localVarFileParams = new Dictionary<String, FileParameter>();
             Object localVarPostBody = null;


             String[] localVarHttpContentTypes = new String[] {
                 "application/json",
                 "text/json",
                 "application/xml",
                 "text/xml",
                 "application/x-www-form-urlencoded"
             };
             String localVarHttpContentType = this.EskimoConfiguration.EskimoApiClient.SelectHeaderContentType(localVarHttpContentTypes);

             // to determine the Accept header
             String[] localVarHttpHeaderAccepts = new String[] {
                 "application/json",
                 "text/json",
                 "application/xml",
                 "text/xml"
             };
             String localVarHttpHeaderAccept = this.EskimoConfiguration.EskimoApiClient.SelectHeaderAccept(localVarHttpHeaderAccepts);
             if (localVarHttpHeaderAccept != null)
                 localVarHeaderParams.Add("Accept", localVarHttpHeaderAccept);

             var request = new GetSalesRequest(fromDate, toDate, includeProductDetails, storeNumber, receiptNumber, tillNumber, externalIdentifier);
             localVarPostBody = EskimoConfiguration.EskimoApiClient.Serialize(request);

            // make the HTTP request
            var localVarResponse = (RestResponse) EskimoConfiguration.EskimoApiClient.CallApi(localVarPath,
                Method.Post, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpContentType, _accessToken);

            var localVarStatusCode = (int) localVarResponse.StatusCode;

             // The factory receives the endpoint path as its methodName argument; a non-null
             // result is thrown, and a null factory or a null result lets any status code reach
             // Deserialize.
             if (EskimoExceptionFactory != null)
             {
                 Exception exception = EskimoExceptionFactory(localVarPath, localVarResponse);
                 if (exception != null) throw exception;
             }

            // ToDictionary throws if two response headers share a name.
            return new EskimoApiResponse<List<Sale>>(localVarStatusCode,
                localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (List<Sale>) EskimoConfiguration.EskimoApiClient.Deserialize(localVarResponse, typeof(List<Sale>)));
        }
    }
}
