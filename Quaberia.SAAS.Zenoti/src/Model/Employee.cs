/*
 * Holds an employee's name, code and job code, each bound by Json.NET from the snake_case key
 * named in its JsonProperty attribute.
 */
using System;
using Newtonsoft.Json;

namespace Quaberia.SAAS.Zenoti.Model
{
    /// <summary>
    /// Object model for Employee
    /// </summary>
    public class Employee
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("code")]
        public string Code { get; set; }

        [JsonProperty("job_code")]
        public string JobCode { get; set; }
    }
}
