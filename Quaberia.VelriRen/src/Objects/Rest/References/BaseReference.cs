/*
 * Carries the id and name shared by every reference, plus optional metadata. ShouldSerialize_info
 * drops _info from output when it is null or has no date, user or data entries, so an empty
 * metadata block is never written.
 */
using System.Xml.Serialization;
using Quaberia.VelriRen.Objects.Rest.Attributes;

namespace Quaberia.VelriRen.Objects.Rest.References
{
    public class BaseReference
    {
        public int? id { get; set; }
        public string name { get; set; }

        [ReadOnly]
        public MetaData _info { get; set; }

        public bool ShouldSerialize_info()
        {
            return _info != null
                   && (_info.dateEntered.HasValue
                       || _info.lastUpdated.HasValue
                       || !string.IsNullOrEmpty(_info.enteredBy)
                       || !string.IsNullOrEmpty(_info.updatedBy)
                       || (_info.Data != null && _info.Data.Count > 0)
                   );
        }
    }
}
