/*
 * Carries the success message that an authentication call returns, as a single string.
 */
using System.Xml.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Quaberia.SAAS.MyMobileWorkers.ApiClient.Objects
{
    public class Authenticate
    {
        public string success_message { get; set; }
    }
}
