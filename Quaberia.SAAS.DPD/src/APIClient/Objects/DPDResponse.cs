using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Quaberia.SAAS.DPD.APIClient.Objects
{
    /// <summary>
    /// Envelope for every response: the payload is under "data" and the errors are under "error".
    /// </summary>
    public class DPDResponse<T> where T : new()
    {
        [JsonIgnore]
        public List<Error> Errors
        {
            get
            {
                // Errors are returned whether "error" came as an array or as a single error object;
                // a null "error" gives an empty list.
                if (RawValue.IsArray || RawValue.Values?.FirstOrDefault() != null)
                {
                    return new List<Error>(RawValue.Values);
                }

                return new List<Error>();
            }
            set
            {
                // Setting Errors always marks the value as an array, so it is written back out as
                // an array.
                RawValue = new ArrayOrSingle<Error>();
                RawValue.IsArray = true;
                RawValue.Values = new List<Error>(value);
            }
        }

        [JsonProperty("data")]
        public T Result { get; set; } = new T();

        [JsonProperty("error")]
        [JsonConverter(typeof(ArrayOrSingleConverter<Error>))]
        [XmlIgnore]
        public ArrayOrSingle<Error> RawValue { get; set; } = new ArrayOrSingle<Error>() { IsArray = false };
    }
}
