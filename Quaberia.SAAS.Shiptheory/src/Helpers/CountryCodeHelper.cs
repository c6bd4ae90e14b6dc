using System.Globalization;
using System.Linq;

namespace Quaberia.SAAS.Shiptheory.Helpers
{
    /// <summary>
    /// Converts the three-letter ISO 3166 country codes the platform returns into the two-letter
    /// codes the connector works with, from the regions the framework knows.
    /// </summary>
    public static class CountryCodeHelper
    {
        /// <summary>
        /// A code that names no known region is returned as it was given.
        /// </summary>
        public static string Iso3toIso2(string iso3)
        {
            if (string.IsNullOrEmpty(iso3))
            {
                return iso3;
            }

            var region = CultureInfo.GetCultures(CultureTypes.SpecificCultures)
                .Select(culture => TryGetRegion(culture.Name))
                .FirstOrDefault(r => r != null && r.ThreeLetterISORegionName == iso3.Trim().ToUpperInvariant());

            return region?.TwoLetterISORegionName ?? iso3;
        }

        private static RegionInfo TryGetRegion(string cultureName)
        {
            try
            {
                return new RegionInfo(cultureName);
            }
            catch
            {
                return null;
            }
        }
    }
}
