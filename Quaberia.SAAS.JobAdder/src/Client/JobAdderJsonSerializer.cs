using Newtonsoft.Json;

namespace Quaberia.SAAS.JobAdder.Client
{
    /// <summary>
    /// Reads the JSON answers of the Job Adder API; members that the answer lacks stay at their
    /// defaults and unknown ones are skipped.
    /// </summary>
    public class JobAdderJsonSerializer
    {
        private readonly JsonSerializerSettings _settings = new JsonSerializerSettings
        {
            NullValueHandling = NullValueHandling.Ignore,
            MissingMemberHandling = MissingMemberHandling.Ignore
        };

        public T Deserialize<T>(string content)
        {
            return JsonConvert.DeserializeObject<T>(content, _settings);
        }
    }
}
