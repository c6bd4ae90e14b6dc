/*
 * Searches invoice payments by customer, date range or invoice number, posting a
 * GetCustomerInvoicePaymentRequest to the SearchInvoicePayments endpoint. The token constructor
 * chains to the other one, so configuration and factory setup live in one place. The request flow
 * matches the other clients. It copies the default headers, negotiates content and Accept types,
 * serializes the filters as the POST body and calls CallApi with the token. The response then
 * passes through the exception factory before being deserialized into a List<InvoicePayment>.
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
    public class EskimoSearchInvoicePaymentsClient : IEskimoSearchInvoicePayments, IEskimoApiAccessor
    {
      private string _accessToken;
		private EskimoExceptionFactory _eskimoExceptionFactory = (name, response) => null;

		/// <summary>
		/// Takes saveAPIDataToFile too, so a tokenless client can still set it; the token stays
		/// null.
		/// </summary>
		public EskimoSearchInvoicePaymentsClient(bool saveAPIDataToFile = false) 
		{
			EskimoConfiguration = new EskimoConfiguration(saveAPIDataToFile);
			EskimoExceptionFactory = Quaberia.SAAS.Eskimo.Api.EskimoConfiguration.DefaultExceptionFactory;
		}

		/// <summary>
		/// Runs the other constructor first, then stores the token.
		/// </summary>
		public EskimoSearchInvoicePaymentsClient(string accessToken, bool saveAPIDataToFile = false) : this(saveAPIDataToFile)
		{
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
				// Only a single-target delegate is returned; a combined one throws
				// InvalidOperationException on every read.
				if (_eskimoExceptionFactory != null && _eskimoExceptionFactory.GetInvocationList().Length > 1)
				{
					throw new InvalidOperationException("Multicast delegate for EskimoExceptionFactory is unsupported.");
				}
				return _eskimoExceptionFactory;
			}
			set { _eskimoExceptionFactory = value; }
		}

		/// <summary>
		/// Every filter defaults to null, matching IEskimoSearchInvoicePayments, so this can be
		/// called with no arguments on either type; the result keeps only Data.
		/// </summary>
		public List<InvoicePayment> GetInvoicePayments(string customerID = default, DateTime? dateFrom = default, DateTime? dateTo = default, int? invoiceID = default)
		{
			EskimoApiResponse<List<InvoicePayment>> localVarResponse = GetInvoicePaymentsWithHttpInfo(customerID, dateFrom, dateTo, invoiceID);
			return localVarResponse.Data;
		}

		public EskimoApiResponse<List<InvoicePayment>> GetInvoicePaymentsWithHttpInfo(string customerID = default, DateTime? dateFrom = default, DateTime? dateTo = default, int? invoiceID = default)
		{
			var localVarPath = "api/Customers/SearchInvoicePayments";
			var localVarPathParams = new Dictionary<String, String>();
			var localVarQueryParams = new List<KeyValuePair<String, String>>();
			// A copy, so the Accept header added below never leaks into DefaultHeader.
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
			{
				localVarHeaderParams.Add("Accept", localVarHttpHeaderAccept);
			}

			var request = new GetCustomerInvoicePaymentRequest(customerID, dateFrom, dateTo, invoiceID);
			localVarPostBody = EskimoConfiguration.EskimoApiClient.Serialize(request);

			// make the HTTP request
			var localVarResponse = (RestResponse) EskimoConfiguration.EskimoApiClient.CallApi(localVarPath,
				Method.Post, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
				localVarPathParams, localVarHttpContentType, _accessToken);

			int localVarStatusCode = (int) localVarResponse.StatusCode;

			// A null factory skips the check entirely; a factory returning null accepts the
			// response whatever its status.
			if (EskimoExceptionFactory != null)
			{
				Exception exception = EskimoExceptionFactory(localVarPath, localVarResponse);
				if (exception != null) throw exception;
			}

			// Headers become a name-to-string map, which throws on duplicate names; Deserialize is
			// asked for List<InvoicePayment> and its result is cast to that type.
			return new EskimoApiResponse<List<InvoicePayment>>(localVarStatusCode,
				localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
				(List<InvoicePayment>) EskimoConfiguration.EskimoApiClient.Deserialize(localVarResponse, typeof(List<InvoicePayment>)));
		}
    }
}
