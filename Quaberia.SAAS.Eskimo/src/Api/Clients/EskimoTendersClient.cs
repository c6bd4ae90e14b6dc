/*
 * Lists tender types, narrowed by three optional FilterEnum settings, by posting a
 * GetTendersRequest to api/Tenders/All. GetTenders returns the Data of GetTendersWithHttpInfo,
 * which builds headers from a copy of the configuration's defaults and lets EskimoApiClient choose
 * content and Accept types. It serializes the filters into the body and sends them with the stored
 * access token. The response is checked by the single-delegate exception factory before being
 * deserialized into a List<TenderTypes> alongside its status code and headers.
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
    public class EskimoTendersClient : IEskimoTendersClient, IEskimoApiAccessor
    {
        /// <summary>
        /// Set only by the token constructor; otherwise null is sent.
        /// </summary>
        private string _accessToken;
        /// <summary>
        /// Default that accepts every response; overwritten by each constructor.
        /// </summary>
        private EskimoExceptionFactory _eskimoExceptionFactory = (name, response) => null;

        /// <summary>
        /// Uses EskimoConfiguration's parameterless constructor, so no saveAPIDataToFile choice is
        /// made here.
        /// </summary>
        public EskimoTendersClient() 
        {
            EskimoConfiguration = new EskimoConfiguration();
            EskimoExceptionFactory = Quaberia.SAAS.Eskimo.Api.EskimoConfiguration.DefaultExceptionFactory;
        }

        public EskimoTendersClient(string accessToken, bool saveAPIDataToFile = false)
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
                // A delegate with more than one target is refused, because only its last result
                // would come back from the call.
                if (_eskimoExceptionFactory != null && _eskimoExceptionFactory.GetInvocationList().Length > 1)
                {
                    throw new InvalidOperationException("Multicast delegate for EskimoExceptionFactory is unsupported.");
                }
                return _eskimoExceptionFactory;
            }
            set { _eskimoExceptionFactory = value; }
        }

        /// <summary>
        /// No defaults on the concrete method; IEskimoTendersClient declares null defaults and
        /// capitalised names, which apply, including to named arguments, only through that
        /// interface.
        /// </summary>
        public List<TenderTypes> GetTenders(FilterEnum? creditCardTenders, FilterEnum? eskimoRangeTenders, FilterEnum? activeTenders)
        {
            EskimoApiResponse<List<TenderTypes>> localVarResponse = GetTendersWithHttpInfo(creditCardTenders, eskimoRangeTenders, activeTenders);
            return localVarResponse.Data;
        }

        public EskimoApiResponse<List<TenderTypes>> GetTendersWithHttpInfo(FilterEnum? creditCardTenders, FilterEnum? eskimoRangeTenders, FilterEnum? activeTenders)
        {
             // Sent as POST with the filters in the body; the query list stays empty.
             var localVarPath = "api/Tenders/All";
             var localVarPathParams = new Dictionary<String, String>();
             var localVarQueryParams = new List<KeyValuePair<String, String>>();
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
             // The chosen content type is passed to CallApi, not added to the header dictionary.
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

             var request = new GetTendersRequest(creditCardTenders, eskimoRangeTenders, activeTenders);
             localVarPostBody = EskimoConfiguration.EskimoApiClient.Serialize(request);

            // make the HTTP request
            var localVarResponse = (RestResponse) EskimoConfiguration.EskimoApiClient.CallApi(localVarPath,
                Method.Post, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpContentType, _accessToken);

            var localVarStatusCode = (int) localVarResponse.StatusCode;

             // The getter is read twice, so a multicast factory throws InvalidOperationException
             // here rather than being called.
             if (EskimoExceptionFactory != null)
             {
                 Exception exception = EskimoExceptionFactory(localVarPath, localVarResponse);
                 if (exception != null) throw exception;
             }

            // Status is the numeric HttpStatusCode; Data is whatever Deserialize returns, cast to
            // List<TenderTypes>.
            return new EskimoApiResponse<List<TenderTypes>>(localVarStatusCode,
                localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (List<TenderTypes>) EskimoConfiguration.EskimoApiClient.Deserialize(localVarResponse, typeof(List<TenderTypes>)));
        }
    }
}
