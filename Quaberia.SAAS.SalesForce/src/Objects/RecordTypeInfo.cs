/*
 * Holds one record type's name and ID, whether it is available and whether it is the default
 * mapping.
 */
using Quaberia.Core.Interfaces;

namespace Quaberia.SAAS.SalesForce.Objects
{
    public class RecordTypeInfo
    {
        public bool available { get; set; }

        public bool defaultRecordTypeMapping { get; set; }

        public string name { get; set; }

        public string recordTypeId { get; set; }
    }
}
