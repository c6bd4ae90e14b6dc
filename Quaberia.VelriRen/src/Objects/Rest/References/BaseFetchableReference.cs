/*
 * Extends BaseReference with a record property of type TRecord, which JSON serialization skips.
 */
using Newtonsoft.Json;

namespace Quaberia.VelriRen.Objects.Rest.References
{
    public class BaseFetchableReference<TRecord> : BaseReference where TRecord : BaseVelriRenRestObject
    {
        [JsonIgnore]
        public TRecord record { get; set; }
    }
}
