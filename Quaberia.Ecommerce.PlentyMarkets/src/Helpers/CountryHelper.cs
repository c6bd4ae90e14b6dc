/*
 * Looks up countries in a text resource holding one comma-separated line per country, split into
 * id, name and code. A lookup can match by id prefix, by code suffix or by name substring. It
 * returns the first matching line as a Country, or null.
 */
using System;
using System.Linq;
using Quaberia.Ecommerce.PlentyMarkets.Objects;
using Quaberia.Ecommerce.PlentyMarkets.Properties;

namespace Quaberia.Ecommerce.PlentyMarkets.Helpers
{
    public static class CountryHelper
    {
        public static Country GetCountryById(int countryId)
        {
            return SearchContries(l => l.StartsWith(countryId.ToString()));
        }
        public static Country GetCountryByCode(string code)
        {
            // The leading comma ties the match to the last field, so "de" becomes ",DE" and is
            // compared with the end of each line.
            code = $",{code.ToUpper()}";
            return SearchContries(l => l.EndsWith(code));
        }
        public static Country GetCountryByName(string name)
        {
            name = $",{name},";
            return SearchContries(l => l.IndexOf(name, StringComparison.OrdinalIgnoreCase) >= 0);
        }

        private static Country SearchContries(Func<string, bool> predicate)
        {
            var lines = Resources.CountryIds.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            var line = lines.FirstOrDefault(predicate);
            if (line != null)
            {
                var split = line.Split(',');
                var country = new Country
                {
                    id = int.Parse(split[0]),
                    name = split[1],
                    code = split[2]
                };
                return country;
            }
            return null;
        }
    }
}
