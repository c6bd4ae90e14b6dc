/*
 * Generic envelope for an API list reply: the page of records in Data and the server-reported
 * TotalCount.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Quaberia.SAAS.Quikflw.Objects
{
    public class ApiResponse<T>
    {
        [JsonProperty("data")]
        public List<T> Data { get; set; }

        [JsonProperty("total_count")]
        public Int32 TotalCount { get; set; }
    }
}
