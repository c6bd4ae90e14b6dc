/*
 * A synchronous client for the VelriRen REST API built on RestSharp. The constructor fixes the
 * base URL, the Newtonsoft serializer, the authenticator, a versioned Accept header and an app-id
 * cookie. Every verb method builds a RestRequest and passes it through Execute, which blocks on
 * the async call and turns failures into exceptions. Resource paths come from each record type's
 * RestApiResourceAttribute. GET calls fetch all pages unless a page is given, then match list and
 * option custom field values against user-defined field definitions, which are loaded once and
 * cached.
 */
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using Quaberia.VelriRen.Objects.Rest;
using Quaberia.VelriRen.Objects.Rest.Interfaces;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace Quaberia.VelriRen.RestApiClient
{
	public class VelriRenRestClient : IQuaberiaRestClient
	{
		private readonly VelriRenRestConnection _connection;
		private readonly RestClient _client;
		/// <summary>
		/// This stays null until the first ProcessCustomFields call that sees custom fields. After
		/// that it is reused for the client's lifetime.
		/// </summary>
		private List<UserDefinedField> _userDefinedFields;

		public bool SaveAPIDataToFile { get; set; }

		public VelriRenRestClient(VelriRenRestConnection connection)
		{
			_connection = connection;

			RestClientOptions options = new RestClientOptions()
			{
				BaseUrl = new Uri("https://" + _connection.Site + "/v4_6_release/apis/3.0"),
				Timeout = connection.Timeout
			};

			_client = new RestClient(options);
			_client.UseSerializer(() => new NewtonsoftJsonSerializer());
			_client.Authenticator = new MemberApiKeyAuthenticator(_connection.Company, _connection.PublicKey, _connection.PrivateKey);
			// The requested API version goes in the Accept media type.
			_client.AddDefaultHeader("Accept", "application/vnd.velriren.com+json;version=" + connection.Version);
			_client.AddCookie("cw-app-id", "Quaberia", "/", options.BaseUrl.Host);
		}

		/// <summary>
		/// Checks run in order. A status other than 200, 201 or 204 throws first. Next, a transport
		/// or deserialization error throws. Finally, a null Data throws on any method except
		/// DELETE. Request and response are both passed to SaveToFile before any check.
		/// </summary>
		private RestResponse<T> Execute<T>(RestRequest request) where T : new()
		{
			request.SaveToFile(this, "VelriRen");
			var response = _client.ExecuteAsync<T>(request).Result;
			response.SaveToFile(this, "VelriRen");

			if (response.StatusCode != HttpStatusCode.OK && response.StatusCode != HttpStatusCode.Created && response.StatusCode != HttpStatusCode.NoContent)
			{
				string message = null;
				ErrorResponse error = null;

				// Body parsing is best effort. Empty or non-JSON content leaves error null, and
				// the code falls back to a timeout or status-code message.
				try
				{
					JsonSerializer serializer = new JsonSerializer();
					using (var reader = new StringReader(response.Content))
					{
						error = (ErrorResponse)serializer.Deserialize(reader, typeof(ErrorResponse));
					}
				}
				catch (Exception)
				{
				}

				if (error != null)
				{
					message = error.message;
				}
				else if (response.ResponseStatus == ResponseStatus.TimedOut)
				{
					message = Consts.TIMED_OUT;
				}
				else
				{
					message = string.Format("The VelriRen API returned the status code {0}: {1}.", (int)response.StatusCode, response.StatusDescription);
				}

				// A 401 takes precedence over a parsed body and raises ConnectionException
				// carrying the connection. Otherwise a parsed body gives VelriRenException, and
				// anything else gives QuaberiaException.
				if (response.StatusCode == HttpStatusCode.Unauthorized && _connection != null)
				{
					throw new ConnectionException(message, _connection);
				}
				else if (error != null)
				{
					throw new VelriRenException(error);
				}
				else
				{
					throw new Quaberia.Core.Exceptions.QuaberiaException(message);
				}
			}

			if (response.ErrorException != null)
			{
				// A body with no content type is raised as the message itself. Otherwise the
				// captured exception object is thrown.
				if (string.IsNullOrEmpty(response.ContentType) && !string.IsNullOrEmpty(response.Content))
				{
					throw new Quaberia.Core.Exceptions.QuaberiaException(response.Content);
				}

				throw response.ErrorException;
			}

			// DELETE is exempt because a 204 reply has no body to deserialize.
			if (request.Method != Method.Delete && response.Data == null)
			{
				throw new Quaberia.Core.Exceptions.QuaberiaException("Failed to parse the response from the VelriRen API: " + response.Content);
			}

			return response;
		}

		public GetResponse<List<T>> Get<T>(RequestParameters parameters = null) where T : new()
		{
			return this.Get<T>(this.GetResource(typeof(T)), parameters);
		}

		/// <summary>
		/// ResponseT is List&lt;T&gt; here, which enables page merging and per-item custom field
		/// handling in the generic Get.
		/// </summary>
		public GetResponse<List<T>> Get<T>(string resource, RequestParameters parameters = null) where T : new()
		{
			return this.Get<T, List<T>>(resource, parameters);
		}

		public GetResponse<T> GetSingle<T>(RequestParameters parameters = null) where T : new()
		{
			return this.GetSingle<T>(this.GetResource(typeof(T)), parameters);
		}

		/// <summary>
		/// ResponseT equals T here, so no paging loop runs and custom fields are processed on the
		/// single object.
		/// </summary>
		public GetResponse<T> GetSingle<T>(string resource, RequestParameters parameters = null) where T : new()
		{
			return this.Get<T, T>(resource, parameters);
		}

		protected GetResponse<ResponseT> Get<T, ResponseT>(RequestParameters parameters = null) where T : new() where ResponseT : new()
		{
			return this.Get<T, ResponseT>(this.GetResource(typeof(T)), parameters);
		}

		/// <summary>
		/// Only List and Option entry methods are checked, and only when the value is not null and
		/// a definition with the same id exists. Currency, Number and Percent values are matched by
		/// decimal value and rewritten to the option's own text. Other types need an exact string
		/// match. A value with no matching option is set to an empty string.
		/// </summary>
		private void ProcessCustomFields(IHasCustomFields hasCustomFields)
		{
			if (hasCustomFields != null && hasCustomFields.customFields != null) //custom fields
			{
				if (_userDefinedFields == null)
				{
					// A Get with no parameters fetches every page of definitions.
					_userDefinedFields = this.Get<UserDefinedField>().Data;
				}

				foreach (var customField in hasCustomFields.customFields)
				{
					var field = _userDefinedFields.FirstOrDefault(t => t.id == customField.id);

					if (customField.entryMethod == CustomFieldEntryMethodEnum.List || customField.entryMethod == CustomFieldEntryMethodEnum.Option)
					{
						if (customField.value != null && field != null)
						{
							bool validValue = false;

							switch (customField.type)
							{
								case CustomFieldTypeEnum.Currency:
								case CustomFieldTypeEnum.Number:
								case CustomFieldTypeEnum.Percent:
									{
										if (!decimal.TryParse(customField.value, out var fieldValue))
										{
											break;
										}

										// The comparison is numeric, so "5" matches an option
										// "5.00" and the value becomes "5.00". Option texts that
										// are not decimals are skipped.
										var option = field.options.FirstOrDefault(t => decimal.TryParse(t.optionValue, out var value) && value == fieldValue);

										if (option == null)
										{
											break;
										}

										customField.value = option.optionValue;
										validValue = true;
										break;
									}
								default:
									{
										validValue = field.options.Any(t => t.optionValue == customField.value);
										break;
									}
							}

							if (!validValue)
							{
								customField.value = string.Empty;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// With no Page given, the method requests page 1 at size 25 and then follows pages up to
		/// LastPage. In that case Page and PageSize are written into the caller's RequestParameters
		/// object.
		/// </summary>
		protected GetResponse<ResponseT> Get<T, ResponseT>(string resource, RequestParameters parameters = null) where T : new() where ResponseT : new()
		{
			RestRequest request = new RestRequest();
			request.Resource = resource;

			bool allPages = false;

			if (parameters == null || !parameters.Page.HasValue)
			{
				if (parameters == null)
				{
					parameters = new RequestParameters();
				}

				parameters.Page = 1;
				parameters.PageSize = 25;
				allPages = true;
			}

			this.AddParameters(request, parameters);

			var response = this.Execute<ResponseT>(request);
			GetResponse<ResponseT> getResponse = new GetResponse<ResponseT>();

			getResponse.Data = response.Data;

			var linkHeader = response.Headers.FirstOrDefault(h => h.Name == "Link");

			if (linkHeader != null)
			{
				// Each comma-separated entry is read as <url>; rel="...". Only entries that split
				// into exactly two segments are used.
				foreach (var link in linkHeader.Value.ToString().Split(','))
				{
					var segments = link.Split(';');

					if (segments.Length == 2)
					{
						string url = segments[0].Replace("<", "").Replace(">", "");

						if (segments[1].Contains("rel=\"next\""))
						{
							getResponse.NextPageLink = new Uri(url.Trim());
						}
						else if (segments[1].Contains("rel=\"last\""))
						{
							getResponse.LastPageLink = new Uri(url.Trim());
						}
					}
				}
			}

			if (allPages)
			{
				// Later pages go through Get<T> with Page set, so they never run this loop
				// themselves. For example, LastPage 4 fetches pages 2, 3 and 4 and appends each. A
				// null Data or a non-list ResponseT skips the loop.
				while (getResponse.Data is List<T> data && parameters.Page < getResponse.LastPage)
				{
					parameters.Page++;
					var result = this.Get<T>(resource, parameters);
					data.AddRange(result.Data);
				}
			}

			// This pass runs only when T implements IHasCustomFields.
			if (typeof(IHasCustomFields).IsAssignableFrom(typeof(T)) && getResponse.Data != null)
			{
				if (typeof(T) == typeof(ResponseT))
				{
					var hasCustomFields = getResponse.Data as IHasCustomFields;
					this.ProcessCustomFields(hasCustomFields);
				}
				else if (getResponse.Data is List<T> data)
				{
					foreach (var t in data)
					{
						var hasCustomFields = (IHasCustomFields)t;
						this.ProcessCustomFields(hasCustomFields);
					}
				}
			}

			return getResponse;
		}

		/// <summary>
		/// Calls {resource}/count with no filters. Types whose path needs a parent id throw in
		/// GetResource.
		/// </summary>
		public int Count<T>()
		{
			RestRequest request = new RestRequest();
			request.Resource = this.GetResource(typeof(T)) + "/count";

			var response = this.Execute<CountResponse>(request);

			return response.Data.count;
		}

		public T Post<T>(T data) where T : BaseVelriRenRestObject, new()
		{
			return this.Post<T>(this.GetResource(typeof(T)), data);
		}

		/// <summary>
		/// The input's externalId is set on the returned object, overriding whatever the response
		/// held.
		/// </summary>
		public T Post<T>(string resource, T data) where T : BaseVelriRenRestObject, new()
		{
			var externalId = data.externalId;
			RestRequest request = new RestRequest();
			request.Method = Method.Post;
			request.Resource = resource;
			request.AddJsonBody(data);

			var dataCreated = this.Execute<T>(request).Data;
			dataCreated.externalId = externalId;

			return dataCreated;
		}

		public TResponse PostSimple<TRequest, TResponse>(TRequest data) where TRequest : class where TResponse : new()
		{
			return this.PostSimple<TRequest, TResponse>(this.GetResource(typeof(TRequest)), data);
		}

		/// <summary>
		/// Unlike Post, the request and response types may differ and externalId is not carried
		/// over. The overload above takes the resource from TRequest's attribute.
		/// </summary>
		public TResponse PostSimple<TRequest, TResponse>(string resource, TRequest data) where TRequest : class where TResponse : new()
		{
			RestRequest request = new RestRequest();
			request.Method = Method.Post;
			request.Resource = resource;
			request.AddJsonBody(data);

			return this.Execute<TResponse>(request).Data;
		}

		/// <summary>
		/// Targets {resource}/{recordId}, with the operations list as the JSON body.
		/// </summary>
		public T Patch<T>(int recordId, List<PatchOperation> operations) where T : BaseVelriRenRestObject, new()
		{
			string resource = this.GetResource(typeof(T)) + "/" + recordId;

			return this.Patch<T>(resource, operations);
		}

		public T Patch<T>(string resource, List<PatchOperation> operations) where T : new()
		{
			RestRequest request = new RestRequest();
			request.Method = Method.Patch;
			request.Resource = resource;
			request.AddJsonBody(operations);

			return this.Execute<T>(request).Data;
		}

		/// <summary>
		/// Returns true only on 204. A 200 or 201 gives false, and any other status throws inside
		/// Execute.
		/// </summary>
		public bool Delete<T>(string resource) where T : BaseVelriRenRestObject, new()
		{
			RestRequest request = new RestRequest();
			request.Method = Method.Delete;
			request.Resource = resource;

			var response = this.Execute<T>(request);

			return response.StatusCode == HttpStatusCode.NoContent;
		}

		/// <summary>
		/// Reads the path from the first RestApiResourceAttribute declared on the type itself, not
		/// inherited; if none exists the path is empty. Every {id} is replaced with parentId, so
		/// "a/{id}/b" with 12 gives "a/12/b". Without parentId it throws. The typeless overloads
		/// pass no parentId, so such types need the resource-string overloads.
		/// </summary>
		public string GetResource(Type recordType, int? parentId = null)
		{
			string resource = string.Empty;
			object[] attributes = recordType.GetCustomAttributes(typeof(RestApiResourceAttribute), false);

			if (attributes != null && attributes.Length > 0)
			{
				resource = ((RestApiResourceAttribute)attributes[0]).Path;
			}

			if (resource.Contains("{id}"))
			{
				if (parentId.HasValue)
				{
					resource = resource.Replace("{id}", parentId.Value.ToString());
				}
				else
				{
					throw new Exception("The ID of the parent record is required when working with records of type " + recordType.Name);
				}
			}

			return resource;
		}

		/// <summary>
		/// Every value is added with encoding on, so spaces, quotes and operators are URL-encoded.
		/// More than one custom field condition throws before any request is sent. orderBy gets
		/// "asc" or "desc" appended, e.g. "name desc".
		/// </summary>
		private void AddParameters(RestRequest request, RequestParameters parameters)
		{
			if (parameters != null)
			{
				if (parameters.Conditions != null && parameters.Conditions.Count > 0)
				{
					request.AddQueryParameter("conditions", this.JoinConditions(parameters.Conditions, false), true);
				}

				if (parameters.ChildConditions != null && parameters.ChildConditions.Count > 0)
				{
					request.AddQueryParameter("childConditions", this.JoinConditions(parameters.ChildConditions, false), true);
				}

				if (parameters.CustomFieldConditions != null && parameters.CustomFieldConditions.Count > 0)
				{
					if (parameters.CustomFieldConditions.Count > 1)
					{
						throw new Exception("Only one custom field condition is supported");
					}

					request.AddQueryParameter("customFieldConditions", this.JoinConditions(parameters.CustomFieldConditions, true), true);
				}

				if (!string.IsNullOrEmpty(parameters.OrderBy))
				{
					request.AddQueryParameter("orderBy", parameters.OrderBy + ' ' + (parameters.OrderByDirection == OrderByDirectionEnum.Ascending ? "asc" : "desc"), true);
				}

				if (parameters.Fields != null && parameters.Fields.Count > 0)
				{
					request.AddQueryParameter("fields", string.Join(",", parameters.Fields), true);
				}

				if (parameters.Columns != null && parameters.Columns.Count > 0)
				{
					request.AddQueryParameter("columns", string.Join(",", parameters.Columns), true);
				}

				if (parameters.Page.HasValue)
				{
					request.AddQueryParameter("page", parameters.Page.Value.ToString(), true);
				}

				if (parameters.PageSize.HasValue)
				{
					request.AddQueryParameter("pageSize", parameters.PageSize.Value.ToString(), true);
				}
			}
		}

		/// <summary>
		/// Clauses are joined with a space and the lower-cased logic operator before each clause
		/// after the first, so the result starts with a space. For example, two clauses linked by
		/// And give " {first} and {second}".
		/// </summary>
		private string JoinConditions(List<Condition> conditions, bool customFields)
		{
			string result = string.Empty;

			for (int i = 0; i < conditions.Count; i++)
			{
				if (i != 0)
				{
					result += " " + conditions[i].LogicOperator.ToString().ToLower();
				}

				if (customFields)
				{
					result += " " + conditions[i].GetCustomFieldQueryStringParameter();
				}
				else
				{
					result += " " + conditions[i].GetQueryStringParameter();
				}
			}

			return result;
		}
	}
}
