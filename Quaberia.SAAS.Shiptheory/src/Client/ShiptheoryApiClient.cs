using System;
using System.Net;
using Newtonsoft.Json;
using RestSharp;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.SAAS.Shiptheory.Model;
using Quaberia.SAAS.Shiptheory.Objects;

namespace Quaberia.SAAS.Shiptheory.Client
{
    /// <summary>
    /// Calls the Shiptheory API in JSON with the connection's token; a refused token is a
    /// connection failure, any other error answer an exception with the platform's message.
    /// </summary>
    public class ShiptheoryApiClient : IQuaberiaRestClient
    {
        internal const string BaseUrl = "https://api.shiptheory.com/v1/";

        private const string SystemName = "Shiptheory";

        private static readonly JsonSerializerSettings SerializerSettings = new JsonSerializerSettings() { NullValueHandling = NullValueHandling.Ignore };

        private readonly ShiptheoryConnection _connection;
        private readonly RestClient _restClient;

        public bool SaveAPIDataToFile { get; set; }

        public ShipmentsApi Shipments { get; }

        public PackagesApi Packages { get; }

        public DeliveryServicesApi DeliveryServices { get; }

        public ShiptheoryApiClient(ShiptheoryConnection connection)
        {
            _connection = connection;
            _restClient = new RestClient(BaseUrl);
            _restClient.SetupRestClientFromQuaberiaSettings();

            Shipments = new ShipmentsApi(this);
            Packages = new PackagesApi(this);
            DeliveryServices = new DeliveryServicesApi(this);
        }

        /// <summary>
        /// With errorInBody, an error answer is read as T too, for calls whose result carries the
        /// platform's message.
        /// </summary>
        internal T Execute<T>(RestRequest request, bool errorInBody = false)
        {
            request.AddHeader("Authorization", $"Bearer {_connection.GetAuthenticationToken()}");
            request.AddHeader("Accept", "application/json");
            request.SaveToFile(this, SystemName);

            var response = _restClient.ExecuteAsync(request).GetAwaiter().GetResult();
            response.SaveToFile(this, SystemName);

            if (response.StatusCode == HttpStatusCode.Unauthorized)
            {
                // The token is dropped so the next call signs in again.
                _connection.Close();
                throw new ConnectionException($"The Shiptheory API refused the authentication token: {response.Content}", _connection);
            }

            if (string.IsNullOrEmpty(response.Content) && response.ErrorException != null)
            {
                throw response.ErrorException;
            }

            if ((int)response.StatusCode >= 400 && !errorInBody)
            {
                throw new Exception($"The Shiptheory API responded with status code {(int)response.StatusCode} ({response.StatusCode}): {response.Content}");
            }

            return JsonConvert.DeserializeObject<T>(response.Content);
        }

        public class ShipmentsApi
        {
            private readonly ShiptheoryApiClient _client;

            internal ShipmentsApi(ShiptheoryApiClient client)
            {
                _client = client;
            }

            /// <summary>
            /// The date filters take whole days; the other filters are left out when not given.
            /// </summary>
            public ListShipmentsResponse ListShipments(int page, int limit, DateTime? created, DateTime? modified, ShipmentStatus? status, string channel, string carrier)
            {
                var request = new RestRequest("shipments/list", Method.Get);
                request.AddQueryParameter("page", page.ToString());
                request.AddQueryParameter("limit", limit.ToString());

                if (created.HasValue)
                {
                    request.AddQueryParameter("created", created.Value.ToString("yyyy-MM-dd"));
                }

                if (modified.HasValue)
                {
                    request.AddQueryParameter("modified", modified.Value.ToString("yyyy-MM-dd"));
                }

                if (status.HasValue)
                {
                    request.AddQueryParameter("status", status.Value.ToShiptheoryString());
                }

                if (!string.IsNullOrEmpty(channel))
                {
                    request.AddQueryParameter("channel_name", channel);
                }

                if (!string.IsNullOrEmpty(carrier))
                {
                    request.AddQueryParameter("courier", carrier);
                }

                return _client.Execute<ListShipmentsResponse>(request);
            }

            public BookShipmentResponse BookShipment(Shipment shipment)
            {
                var request = new RestRequest("shipments", Method.Post);
                request.AddStringBody(JsonConvert.SerializeObject(shipment, SerializerSettings), DataFormat.Json);

                return _client.Execute<BookShipmentResponse>(request, true);
            }
        }

        public class PackagesApi
        {
            private readonly ShiptheoryApiClient _client;

            internal PackagesApi(ShiptheoryApiClient client)
            {
                _client = client;
            }

            public PackageSizesResponse GetPackageSizes(int page, int limit)
            {
                var request = new RestRequest("packages/sizes", Method.Get);
                request.AddQueryParameter("page", page.ToString());
                request.AddQueryParameter("limit", limit.ToString());

                return _client.Execute<PackageSizesResponse>(request);
            }
        }

        public class DeliveryServicesApi
        {
            private readonly ShiptheoryApiClient _client;

            internal DeliveryServicesApi(ShiptheoryApiClient client)
            {
                _client = client;
            }

            public DeliveryServiceCollection GetOutgoingServices()
            {
                return _client.Execute<DeliveryServiceCollection>(new RestRequest("services", Method.Get));
            }
        }
    }
}
