/*
 * Downloads a ConfigurationModel as JSON from a resource path relative to a fixed base address,
 * with a serial-number header set once in the constructor. The two-argument Get hands back the
 * model it was given while its expiry is still in the future; otherwise it falls through to the
 * download path. Download and parse failures come back as a tuple with a message and the exception
 * instead of being thrown.
 */
using Newtonsoft.Json;
using System;
using System.Net;
using Quaberia.Common.Model;

namespace Quaberia.Api.Client
{
    public class QuaberiaApiClient
    {
        private readonly WebClient _client;
        public QuaberiaApiClient(string serialNumber)
        {
            _client = new WebClient { BaseAddress = Consts.BaseURL };
            _client.Headers.Add(Consts.Headers.SerialNumber, serialNumber);
        }

        public (bool success, ConfigurationModel configurationModel, string message, Exception exception) Get(
            string resource,
            ConfigurationModel configurationModel)
        {
            // A null model or null expiry counts as stale, and so does an expiry exactly equal to
            // now, so each of these triggers a fresh download.
            return configurationModel == null || configurationModel.ExpiryDate == null || configurationModel.ExpiryDate <= DateTime.Now
                ? Get(resource)
                : (true, configurationModel, null, null);
        }

        public (bool success, ConfigurationModel configurationModel, string message, Exception exception) Get(string resource)
        {
            string data;

            try
            {
                data = _client.DownloadString(resource);
            }
            catch (ArgumentNullException e)
            {
                return (false, null, "The resource was not provided.", e);
            }
            catch (WebException e)
            {
                return (false, null, $"There was a problem retrieving data from the resource, '{resource}'.", e);
            }

            try
            {
                var models = JsonConvert.DeserializeObject<ConfigurationModel>(data);
                return (true, models, null, null);
            }
            catch (JsonException e)
            {
                return (false, null, $"There was a problem deserializing the data from the resource, '{resource}'.", e);
            }
        }
    }
}
