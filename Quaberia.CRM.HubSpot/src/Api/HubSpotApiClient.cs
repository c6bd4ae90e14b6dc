using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using RestSharp;
using Quaberia.CRM.HubSpot.Objects;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.CRM.HubSpot.Api.Objects;
using JsonConvert = Newtonsoft.Json.JsonConvert;
using RestClient = RestSharp.RestClient;
using RestRequest = RestSharp.RestRequest;
using RestResponse = RestSharp.RestResponse;
using RestResponseBase = RestSharp.RestResponseBase;

namespace Quaberia.CRM.HubSpot.Api;

/// <summary>
/// REST client for the HubSpot API that wires authentication, the Newtonsoft serializer, throttling
/// and file capture into every call, and exposes each API area as a child object.
/// </summary>
public class HubSpotApiClient : RestClient, IQuaberiaRestClient
{
    private readonly HubSpotConnection	_connection;

    public	bool	SaveAPIDataToFile { get; set; }

    internal AssociationApi Associations { get; private set; }
    internal ObjectApi Objects { get; private set; }
    internal OwnerApi Owners { get; private set; }
    internal PropertyApi Properties { get; private set; }
    internal SchemaApi Schemas { get; private set; }

    public HubSpotApiClient(HubSpotConnection connection)
    : base("https://api.hubapi.com/")
    {
        _connection = connection;

        // Set before any API object is built, so every request carries a bearer token from the
        // connection.
        Authenticator = new HubSpotRequestAuthenticator(connection);

        this.SetupRestClientFromQuaberiaSettings();

        //Set the JSON serializer to our own implementation using Newtonsoft and converters
        UseSerializer(() => new NewtonsoftJsonSerializer());

        // The API objects are created last because each one keeps this client and sends its calls
        // through it.
        Associations	= new AssociationApi(this);
        Objects			= new ObjectApi(this);
        Owners			= new OwnerApi(this);
        Properties		= new PropertyApi(this);
        Schemas			= new SchemaApi(this);
    }

    /// <summary>
    /// Executes a REST query that returns a specific data type
    /// </summary>
    /// <typeparam name="T">The type of data that will be returned</typeparam>
    /// <param name="request">The request to execute</param>
    /// <returns></returns>
    public new RestSharp.RestResponse<T> Execute<T>(RestRequest request)
    => this.Deserialize<T>(Execute(request));

    /// <summary>
    /// Executes a generic REST query
    /// </summary>
    /// <param name="request">The request to execute</param>
    /// <returns></returns>
    public new RestResponse Execute(RestRequest request)
    {
        RestResponse		response;
        ThrottlingStatusEnum	throttlingStatus;

        //Save the request if appropriate
        request.SaveToFile(this, "HubSpot");

        //Pause if appropriate
        _connection.ThrottlingManager.WaitIfRequired(request);

        //Create a Task to make this run in the background, but then wait for it to complete
        response = ExecuteAsync(request).Result;
        // The throttling manager decides from the response whether this request must be sent
        // again.
        throttlingStatus = _connection.ThrottlingManager.ProcessResponse(response);

        //Save the response if appropriate
        response.SaveToFile(this, "HubSpot");

        // Repeats until the throttling manager stops returning Retry, with no cap on attempts, and
        // saves each attempt's request and response.
        while(throttlingStatus == ThrottlingStatusEnum.Retry)
        {
            //Save the request if appropriate
            request.SaveToFile(this, "HubSpot");

            //Pause if appropriate
            _connection.ThrottlingManager.WaitIfRequired(request);
            response = ExecuteAsync(request).Result;
            throttlingStatus = _connection.ThrottlingManager.ProcessResponse(response);

            //Save the response if appropriate
            response.SaveToFile(this, "HubSpot");
        }

        //Check if the HTTP Response is an error
        if((int)response.StatusCode >= 400 || response.StatusCode == 0)
        {
            //If there is no response body, use the exception that comes from the RestResponse
            if(string.IsNullOrEmpty(response.Content) && response.ErrorException != null)
                throw response.ErrorException;

            ErrorResponse error = null;

            // A body that is not valid JSON must not hide the HTTP error, so a parse failure here
            // is ignored and the plain message below is used instead.
            try
            {
                error = JsonConvert.DeserializeObject<ErrorResponse>(response.Content);
            }
            catch(Exception)
            {
            }

            string msg = error?.ToString();

            //If the error object can't be parsed into the right format, just use regular error message from before
            if(string.IsNullOrEmpty(msg))
                msg = $"The HubSpot API responded with status code {(int)response.StatusCode} ({response.StatusCode}): {response.Content}";

            //If the error is caused by an authorisation error, throw a special type of exception that implements IConnectionException
            if(response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
                if(_connection != null)
                    throw new ConnectionException(msg, _connection);

            throw new Exception(msg);
        }

        //No error, nothing special to handle
        return response;
    }

    /// <summary>
    /// Executes a REST query that returns a specific data type, and allows setting of additional parameters
    /// </summary>
    /// <typeparam name="T">The type of data that will be returned</typeparam>
    /// <param name="resource">The resource to request (excluding query params)</param>
    /// <param name="parameters">The additional parameters to send</param>
    /// <returns></returns>
    public T Get<T>(string resource, IEnumerable<Parameter> parameters = null) where T : new()
    {
        RestRequest	request;
        RestSharp.RestResponse<T> response;

        request = new RestRequest
        {
            Method = RestSharp.Method.Get,
            Resource = resource
        };

        // Parameters are only added when some exist; null and empty lists are treated the same.
        if(parameters != null && parameters.Count() > 0)
            request.Parameters.AddParameters(parameters);

        response = Execute<T>(request);
        return GetDataFromResponse(response);
    }

    public TResponse Post<TRequest, TResponse>(string resource, TRequest data)
    where TRequest : class, new()
    where TResponse : new()
    {
        RestRequest request;
        RestSharp.RestResponse<TResponse> response;

        request = new RestRequest
        {
            Method = RestSharp.Method.Post,
            Resource = resource
        };
        request.AddJsonBody(data);

        response = Execute<TResponse>(request);
        return GetDataFromResponse(response);
    }

    public TResponse Patch<TRequest, TResponse>(string resource, TRequest data, IEnumerable<Parameter> parameters = null)
    where TRequest : class, new()
    where TResponse : new()
    {
        RestRequest request;
        RestSharp.RestResponse<TResponse> response;

        request = new RestRequest
        {
            Method = RestSharp.Method.Patch,
            Resource = resource
        };
        request.AddJsonBody(data);
        
        if (parameters != null && parameters.Count() > 0)
             request.Parameters.AddParameters(parameters);

        response = Execute<TResponse>(request);
        return GetDataFromResponse(response);
    }

    /// <summary>
    /// Throws when the body deserialized to null, for example on an empty body, so callers never
    /// receive a null result.
    /// </summary>
    private T GetDataFromResponse<T>(RestSharp.RestResponse<T> response) where T : new()
    {
        if (response != null)
        {
            if (response.Data != null)
            {
                return response.Data;
            }
            else
            {
                throw new Exception($"Failed to parse the response from the HubSpot API. {response.ErrorMessage}");
            }
        }
        else
        {
            throw new Exception("Failed to parse the response from the HubSpot API.");
        }
    }
}
