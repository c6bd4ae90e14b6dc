using System;
using System.Net;
using System.Threading;
using RestSharp;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;

namespace Quaberia.SAAS.Mintsoft.API;

/// <summary>
/// REST client for the warehouse service that uses its own JSON serializer and retries throttled
/// calls.
/// </summary>
public class MintsoftClient : IQuaberiaRestClient
{
    private readonly MintsoftConnection _connection;
    private readonly RestClient _client;

    public bool SaveAPIDataToFile { get; set; }

    public MintsoftClient(MintsoftConnection connection)
    {
        _connection = connection;
        _client = new RestClient("https://api.mintsoft.co.uk")
        {
            Authenticator = new MintsoftAuthenticator(_connection)
        };
        _client.UseSerializer(() => new MintsoftJsonSerializer());
    }

    /// <summary>
    /// Goes through the non-generic Execute so that throttling and error statuses are handled
    /// before the body is read.
    /// </summary>
    public RestResponse<T> Execute<T>(RestRequest request)
    {
        var response = Execute(request);
        return _client.Deserialize<T>(response);
    }

    /// <summary>
    /// This function adds additional checking for a 429 response. It will sleep for
    /// 10 seconds and then retry the API call
    /// </summary>
    public RestResponse Execute(RestRequest request)
    {
        request.SaveToFile(this, "Mintsoft");
        // Blocks on the async call. Every attempt, including each retry, is saved to file.
        var response = _client.ExecuteAsync(request).Result;
        response.SaveToFile(this, "Mintsoft");

        // There is no retry cap: a service that keeps answering 429 keeps this thread waiting, 10
        // seconds per attempt.
        while (response.StatusCode == (HttpStatusCode)429)
        {
            if(Quaberia.Core.RunTime.CanLog)
                Core.RunTime.ActiveWorkflow.Log.Debug("A request to the Mintsoft API was throttled.");
            Thread.Sleep(10000);
            request.SaveToFile(this, "Mintsoft");
            response = _client.ExecuteAsync(request).Result;
            response.SaveToFile(this, "Mintsoft");
        }

        //throw an exception if the server returned an error status
        if ((int)response.StatusCode < 400 && response.StatusCode != 0) return response;
        // Statuses of 400 and above, or none, throw: the transport exception when there is no body,
        // otherwise the body text.
        if (string.IsNullOrEmpty(response.Content) && response.ErrorException != null)
            throw response.ErrorException;

        if (!string.IsNullOrEmpty(response.Content))
            throw new Exception(response.Content);

        throw new Exception("The response from the Mintsoft API was empty.");
    }
}
