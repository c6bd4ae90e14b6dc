/*
 * Models a contact type with its per-language names; each ContactTypeName points back to its type
 * through typeId.
 */
using System.Collections.Generic;

namespace Quaberia.Ecommerce.PlentyMarkets.Objects
{
    public class ContactType
    {
        public int? id { get; set; }
        public List<ContactTypeName> names { get; set; }
        public int? position { get; set; }
        public int? nonErasable { get; set; }
    }
    public class ContactTypeName
    {
        public int? id { get; set; }
        public string lang { get; set; }
        public string name { get; set; }
        public int? typeId { get; set; }
    }
}
