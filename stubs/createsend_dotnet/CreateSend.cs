// Stands in for the Campaign Monitor API client library (createsend_dotnet): the API-key sign-in,
// the client, list and subscriber calls the connector makes, sent as JSON over https to the API
// (https://api.createsend.com/api/v3.3/) with the key as the Basic user name, and the exception
// that carries the API's error answer (its code, message and any result data).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using Newtonsoft.Json;

namespace createsend_dotnet
{
    public abstract class AuthenticationDetails
    {
    }

    public class ApiKeyAuthenticationDetails : AuthenticationDetails
    {
        public ApiKeyAuthenticationDetails(string apiKey)
        {
            ApiKey = apiKey;
        }

        public string ApiKey { get; set; }
    }

    /// <summary>An error answer of the API; Data["ErrorResult"] holds it as an ErrorResult of the call's result type.</summary>
    public class CreatesendException : Exception
    {
        public CreatesendException(string message) : base(message)
        {
        }
    }

    public class ErrorResult
    {
        public int Code { get; set; }
        public string Message { get; set; }
    }

    public class ErrorResult<T> : ErrorResult
    {
        public T ResultData { get; set; }
    }

    public abstract class CreateSendBase
    {
        private const string BaseUri = "https://api.createsend.com/api/v3.3/";

        protected CreateSendBase(AuthenticationDetails auth)
        {
            Authentication = auth;
        }

        public AuthenticationDetails Authentication { get; set; }

        /// <summary>Sends one call; the answer is read as T, an error answer thrown as a CreatesendException.</summary>
        internal T Send<T>(string method, string path, object body = null, params string[] query)
        {
            var url = BaseUri + path;
            for (var i = 0; i < query.Length; i += 2)
            {
                url += (i == 0 ? "?" : "&") + query[i] + "=" + Uri.EscapeDataString(query[i + 1] ?? "");
            }
            var request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = method;
            request.Accept = "application/json";
            var apiKey = (Authentication as ApiKeyAuthenticationDetails)?.ApiKey;
            request.Headers[HttpRequestHeader.Authorization] = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(apiKey + ":x"));
            if (body != null)
            {
                var bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(body));
                request.ContentType = "application/json; charset=utf-8";
                using (var stream = request.GetRequestStream())
                {
                    stream.Write(bytes, 0, bytes.Length);
                }
            }
            try
            {
                using (var response = (HttpWebResponse)request.GetResponse())
                {
                    return JsonConvert.DeserializeObject<T>(Read(response));
                }
            }
            catch (WebException ex) when (ex.Response is HttpWebResponse response)
            {
                ErrorResult<T> error = null;
                try
                {
                    error = JsonConvert.DeserializeObject<ErrorResult<T>>(Read(response));
                }
                catch (JsonException)
                {
                }
                error = error ?? new ErrorResult<T> { Code = (int)response.StatusCode, Message = response.StatusDescription };
                var exception = new CreatesendException(error.Message);
                exception.Data["ErrorResult"] = error;
                throw exception;
            }
        }

        private static string Read(WebResponse response)
        {
            using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }
    }

    /// <summary>Calls that belong to no client or list.</summary>
    public class General : CreateSendBase
    {
        public General(AuthenticationDetails auth) : base(auth)
        {
        }
    }

    public class Client : CreateSendBase
    {
        public Client(AuthenticationDetails auth, string clientID) : base(auth)
        {
            ClientID = clientID;
        }

        public string ClientID { get; set; }

        public BasicList[] Lists()
        {
            return Send<BasicList[]>("GET", $"clients/{ClientID}/lists.json");
        }
    }

    public class List : CreateSendBase
    {
        public List(AuthenticationDetails auth, string listID) : base(auth)
        {
            ListID = listID;
        }

        public string ListID { get; set; }

        public List<ListCustomField> CustomFields()
        {
            return Send<List<ListCustomField>>("GET", $"lists/{ListID}/customfields.json");
        }

        public PagedCollection<SubscriberDetail> Active(DateTime fromDate, int page, int pageSize, string orderField, string orderDirection)
        {
            return Subscribers("active", fromDate, page, pageSize, orderField, orderDirection);
        }

        public PagedCollection<SubscriberDetail> Bounced(DateTime fromDate, int page, int pageSize, string orderField, string orderDirection)
        {
            return Subscribers("bounced", fromDate, page, pageSize, orderField, orderDirection);
        }

        public PagedCollection<SubscriberDetail> Deleted(DateTime fromDate, int page, int pageSize, string orderField, string orderDirection)
        {
            return Subscribers("deleted", fromDate, page, pageSize, orderField, orderDirection);
        }

        public PagedCollection<SubscriberDetail> Unconfirmed(DateTime fromDate, int page, int pageSize, string orderField, string orderDirection)
        {
            return Subscribers("unconfirmed", fromDate, page, pageSize, orderField, orderDirection);
        }

        public PagedCollection<SubscriberDetail> Unsubscribed(DateTime fromDate, int page, int pageSize, string orderField, string orderDirection)
        {
            return Subscribers("unsubscribed", fromDate, page, pageSize, orderField, orderDirection);
        }

        private PagedCollection<SubscriberDetail> Subscribers(string state, DateTime fromDate, int page, int pageSize, string orderField, string orderDirection)
        {
            return Send<PagedCollection<SubscriberDetail>>("GET", $"lists/{ListID}/{state}.json", null,
                "date", fromDate.ToString("yyyy-MM-dd HH:mm:ss"), "page", page.ToString(), "pagesize", pageSize.ToString(),
                "orderfield", orderField.ToLowerInvariant(), "orderdirection", orderDirection.ToLowerInvariant());
        }
    }

    public class Subscriber : CreateSendBase
    {
        public Subscriber(AuthenticationDetails auth, string listID) : base(auth)
        {
            ListID = listID;
        }

        public string ListID { get; set; }

        public SubscriberDetail Get(string emailAddress)
        {
            return Send<SubscriberDetail>("GET", $"subscribers/{ListID}.json", null, "email", emailAddress);
        }

        public string Add(string emailAddress, string name, List<SubscriberCustomField> customFields, bool resubscribe, bool restartSubscriptionBasedAutoresponders)
        {
            return Send<string>("POST", $"subscribers/{ListID}.json", new
            {
                EmailAddress = emailAddress,
                Name = name,
                CustomFields = customFields,
                Resubscribe = resubscribe,
                RestartSubscriptionBasedAutoresponders = restartSubscriptionBasedAutoresponders
            });
        }

        public void Update(string emailAddress, string newEmailAddress, string name, List<SubscriberCustomField> customFields, bool resubscribe, bool restartSubscriptionBasedAutoresponders)
        {
            Send<object>("PUT", $"subscribers/{ListID}.json", new
            {
                EmailAddress = newEmailAddress,
                Name = name,
                CustomFields = customFields,
                Resubscribe = resubscribe,
                RestartSubscriptionBasedAutoresponders = restartSubscriptionBasedAutoresponders
            }, "email", emailAddress);
        }

        public BulkImportResults Import(List<SubscriberDetail> subscribers, bool resubscribe)
        {
            return Send<BulkImportResults>("POST", $"subscribers/{ListID}/import.json", new { Subscribers = subscribers, Resubscribe = resubscribe });
        }

        public void Unsubscribe(string emailAddress)
        {
            Send<object>("POST", $"subscribers/{ListID}/unsubscribe.json", new { EmailAddress = emailAddress });
        }

        public void Delete(string emailAddress)
        {
            Send<object>("DELETE", $"subscribers/{ListID}.json", null, "email", emailAddress);
        }

        public IEnumerable<HistoryItem> GetHistory(string emailAddress)
        {
            return Send<List<HistoryItem>>("GET", $"subscribers/{ListID}/history.json", null, "email", emailAddress);
        }
    }
}
