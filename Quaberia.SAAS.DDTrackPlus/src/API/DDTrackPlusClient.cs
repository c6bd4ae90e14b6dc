/*
 * Wraps a REST client for the remote order API. Requests are authenticated from the connection's
 * token, saved to file, sent synchronously, and turned into exceptions when the status is not one
 * of the accepted codes. The typed Execute runs the untyped one first, so both share the error
 * handling and file saving. It then deserializes with the custom serializer registered in the
 * constructor. Callers therefore get either a response or an exception, carrying the API's own
 * message where one can be found.
 */
using Newtonsoft.Json.Linq;
using RestSharp;
using System;
using System.Net;
using System.Threading;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.SAAS.DDTrackPlus.Model;

namespace Quaberia.SAAS.DDTrackPlus.API
{
    public class DDTrackPlusClient : IQuaberiaRestClient
    {
        #region Fields

        private const string CouldNotParseError = "The DD Track+ request was unsuccessful and the response could not be parsed.";

        private readonly RestClient _client;

        private readonly DDTrackPlusConnection _connection;

        #endregion Fields

        #region Properties

        public bool SaveAPIDataToFile { get; set; }

        #endregion Properties

        #region Constructors

        public DDTrackPlusClient(DDTrackPlusConnection connection)
        {
            _connection = connection;

            _client = new RestClient("https://ddtrackplus.co.uk/api/")
            {
                Authenticator = new DDTrackPlusAuthenticator(_connection)
            };

            _client.UseSerializer(() => new DDTrackPlusSerializer());

            _client.SetupRestClientFromQuaberiaSettings();
        }

        #endregion Constructors

        #region Methods

        public RestResponse<T> Execute<T>(RestRequest request)
        {
            // Deserialization happens only after the untyped Execute has returned, so any rejected
            // status throws before a T is built.
            return _client.Deserialize<T>(Execute(request));
        }

        public RestResponse Execute(RestRequest request)
        {
            request.SaveToFile(this, "DD Track+");

            // Blocks on the async call; the token passed here is never cancelled.
            var response = _client.ExecuteAsync(request, new CancellationToken()).Result;

            response.SaveToFile(this, "DD Track+");

            // Handle HTTP errors
            if (response.StatusCode != HttpStatusCode.OK && response.StatusCode != HttpStatusCode.Created && response.StatusCode != HttpStatusCode.NotFound && response.StatusCode != HttpStatusCode.Found)
            {
                // Statuses 200, 201, 302 and 404 pass through as ordinary responses for callers to
                // inspect. For any other code, a JSON body is searched for a message: first
                // data[0].message when data[0].success parses as false, then status.message. For
                // example, a body of {"data":[{"success":false,"message":"x"}]} throws "x". A body
                // that is not JSON makes JObject.Parse throw its own parse exception instead.
                if (!string.IsNullOrEmpty(response.Content))
                {
                    var json = JObject.Parse(response.Content);

                    if (json["data"] != null && json["data"] is JArray)
                    {
                        var dataObj = JObject.Parse((((JArray)json["data"])[0]).ToString());

                        if (dataObj["success"] != null && Boolean.TryParse(dataObj["success"].ToString(), out var value))
                        {
                            if (!value && dataObj["message"] != null)
                            {
                                throw new Exception((string) dataObj["message"]);
                            }
                            else
                            {
                                throw new Exception(CouldNotParseError);
                            }
                        }
                        else
                        {
                            throw new Exception(CouldNotParseError);
                        }
                    }
                    else if (json["status"] != null && json["status"] is JObject && json["status"]["message"] != null)
                    {
                        throw new Exception((string)json["status"]["message"]);
                    }
                    else
                    {
                        throw new Exception(CouldNotParseError);
                    }
                }
                else if (response.ErrorException != null)
                {
                    // With no body, the transport exception recorded by RestSharp, such as a
                    // network failure, is rethrown as it is.
                    throw response.ErrorException;
                }
                else
                {
                    throw new Exception(CouldNotParseError);
                }
            }

            return response;
        }

        #endregion Methods
    }
}
