/*
 * Describes a country by id, abbreviations and names, along with the regions it offers. Both
 * classes expose unique_id; for a country it is the string id itself, and for a region it is the
 * integer id converted to and from a string.
 */
using Quaberia.Ecommerce.MagentoV2.Extensions;
using Quaberia.Ecommerce.MagentoV2.Interfaces;

namespace Quaberia.Ecommerce.MagentoV2.Objects
{
    public class CountryRegion : CustomObject, IUniqueIdObject
    {
        public string id { get; set; }

        public string two_letter_abbreviation { get; set; }

        public string three_letter_abbreviation { get; set; }

        public string full_name_locale { get; set; }

        public string full_name_english { get; set; }

        public AvailableRegion[] available_regions { get; set; }

        public string unique_id
        {
            // No conversion: the string id is used as is.
            get { return id; }
            set { id = value; }
        }
    }

    public class AvailableRegion : CustomObject, IUniqueIdObject
    {
        public int? id { get; set; }

        public string code { get; set; }

        public string name { get; set; }

        public string unique_id
        {
            get { return id.GetNullableIntAsString(); }
            set { id = value.GetStringAsNullableInt(); }
        }
    }
}
