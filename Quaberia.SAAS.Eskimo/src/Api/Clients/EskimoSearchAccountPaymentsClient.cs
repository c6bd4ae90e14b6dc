/*
 * Retrieves customer account payments for an optional date range by posting a
 * GetCustomerAccountPaymentRequest to the SearchAccountPayments endpoint. GetAccountPayments
 * returns only the Data of GetAccountPaymentsWithHttpInfo. That method assembles headers and
 * content types through the instance's EskimoConfiguration and sends the serialized request with
 * the stored token. It then lets the exception factory reject the response before deserializing a
 * List<AccountPayments>.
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
    public class EskimoSearchAccountPaymentsClient : IEskimoSearchAccountPayments, IEskimoApiAccessor
    {
    /// <summary>
    /// Null when built with the parameterless constructor; CallApi receives it as is.
    /// </summary>
    private string _accessToken;
	/// <summary>
	/// Never returns an exception; replaced in both constructors.
	/// </summary>
	private EskimoExceptionFactory _eskimoExceptionFactory = (name, response) => null;

	public EskimoSearchAccountPaymentsClient() 
	{
		EskimoConfiguration = new EskimoConfiguration();
		EskimoExceptionFactory = Quaberia.SAAS.Eskimo.Api.EskimoConfiguration.DefaultExceptionFactory;
	}

	/// <summary>
	/// Unlike the parameterless constructor, this one forwards saveAPIDataToFile into the new
	/// configuration.
	/// </summary>
	public EskimoSearchAccountPaymentsClient(string accessToken, bool saveAPIDataToFile = false)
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
			// Rejects multicast delegates, since only the last handler's return value would be
			// seen.
			if (_eskimoExceptionFactory != null && _eskimoExceptionFactory.GetInvocationList().Length > 1)
			{
				throw new InvalidOperationException("Multicast delegate for EskimoExceptionFactory is unsupported.");
			}
			return _eskimoExceptionFactory;
		}
		set { _eskimoExceptionFactory = value; }
	}

	/// <summary>
	/// No defaults here, so the concrete type needs both dates; calling through
	/// IEskimoSearchAccountPayments allows omitting them or naming them DateFrom and DateTo.
	/// </summary>
	public List<AccountPayments> GetAccountPayments(DateTime? dateFrom, DateTime? dateTo)
	{
		EskimoApiResponse<List<AccountPayments>> localVarResponse = GetAccountPaymentsWithHttpInfo(dateFrom, dateTo);
		return localVarResponse.Data;
	}

	public EskimoApiResponse<List<AccountPayments>> GetAccountPaymentsWithHttpInfo(
		DateTime? dateFrom, 
		DateTime? dateTo)
	{
		var localVarPath = "api/Customers/SearchAccountPayments";
		var localVarPathParams = new Dictionary<String, String>();
		// Query, form, file and path collections stay empty; both dates go only into the POST
		// body.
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
		String localVarHttpContentType = this.EskimoConfiguration.EskimoApiClient.SelectHeaderContentType(localVarHttpContentTypes);

		// to determine the Accept header
		String[] localVarHttpHeaderAccepts = new String[] {
			"application/json",
			"text/json",
			"application/xml",
			"text/xml"
		};
		String localVarHttpHeaderAccept = this.EskimoConfiguration.EskimoApiClient.SelectHeaderAccept(localVarHttpHeaderAccepts);
		// Accept is added only when SelectHeaderAccept returns a value; with none, the request
		// carries whatever DefaultHeader holds.
		if (localVarHttpHeaderAccept != null)
			localVarHeaderParams.Add("Accept", localVarHttpHeaderAccept);

		var request = new GetCustomerAccountPaymentRequest(dateFrom, dateTo);
		localVarPostBody = EskimoConfiguration.EskimoApiClient.Serialize(request);

		// make the HTTP request
		var localVarResponse = (RestResponse) EskimoConfiguration.EskimoApiClient.CallApi(localVarPath,
			Method.Post, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
			localVarPathParams, localVarHttpContentType, _accessToken);

		var localVarStatusCode = (int) localVarResponse.StatusCode;

		// Runs before deserialization, so an exception from the factory means no list is built;
		// with no factory, error responses are still deserialized.
		if (EskimoExceptionFactory != null)
		{
			Exception exception = EskimoExceptionFactory(localVarPath, localVarResponse);
			if (exception != null) throw exception;
		}

		return new EskimoApiResponse<List<AccountPayments>>(localVarStatusCode,
			localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
			(List<AccountPayments>) EskimoConfiguration.EskimoApiClient.Deserialize(localVarResponse, typeof(List<AccountPayments>)));
	}
}

}
