/*
 * Holds country records with a code, a name and a nullable EU-membership flag that stays null
 * until set; CountryCollection lists them.
 */
using System;


namespace WeltaFen.Objects
{
    [Serializable]
    public class CountryCollection : BaseCollection<Country>
    {
        public CountryCollection() : base()
        {
        }
    }

    [Serializable]
    public class Country : BaseObject
    {
        public string Code { get; set; }
        public string Name { get; set; }
        public bool? IsEuMember { get; set; }

        public Country() : base()
        {
        }
    }
}
