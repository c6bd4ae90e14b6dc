using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using WeltaFen.SageOne.Api.Objects.Tax;

namespace WeltaFen.SageOne.Api.Lookup
{
    /// <summary>
    /// Represents the tax rate lookup utility class.
    /// </summary>
    public class TaxRateLookup : BaseLookup<TaxRate>
    {
        /// <summary>
        /// Represents the tax rates.
        /// </summary>
        private List<TaxRate> _cache;

        /// <summary>
        /// Initializes a new instance of the <see cref="TaxRateLookup" /> class.
        /// </summary>
        /// <param name="client">The client.</param>
        public TaxRateLookup(SageOneApiClient client) : base(client)
        {
            // Starts empty so that the first lookup triggers a download in BuildCache.
            _cache = new List<TaxRate>();
        }

        /// <summary>
        /// Gets the resource.
        /// </summary>
        /// <returns>
        /// The resource.
        /// </returns>
        protected override string GetResource()
        {
            // Lets the base lookup know which API collection holds the records that GetRecords
            // downloads.
            return Consts.Api.Resources.TaxRates;
        }

        /// <summary>
        /// Gets the tax rate identifier.
        /// </summary>
        /// <param name="taxRate">The tax rate.</param>
        /// <returns>
        /// The tax rate identifier.
        /// </returns>
        public string GetTaxRateId(TaxRate taxRate)
        {
            // A rate that already carries an identifier is returned as is, without touching the
            // cache or the API.
            if (!string.IsNullOrEmpty(taxRate.id))
            {
                return taxRate.id;
            }

            TaxRate rate = null;

            // The name is tried first against the name field, then against the displayed text, so
            // a caller may pass either form.
            if (!string.IsNullOrEmpty(taxRate.name))
            {
                rate = GetTaxRateByName(taxRate.name);
            }

            // This runs only when the name lookup found nothing, so a match on name always wins
            // over a match on displayed text.
            if (rate == null && !string.IsNullOrEmpty(taxRate.name))
            {
                rate = GetTaxRateByDisplayName(taxRate.name);
            }

            if (rate != null)
            {
                return rate.id;
            }

            // Returns an empty string, not null, when the rate has no identifier, no name, or no
            // match. Callers must test for empty.
            return string.Empty;
        }

        /// <summary>
        /// Gets the tax rate percentage.
        /// </summary>
        /// <param name="taxRateId">The tax rate identifier.</param>
        /// <returns>
        /// The tax rate percentage.
        /// </returns>
        public double? GetTaxRatePercentage(string taxRateId)
        {
            // Fills the cache on first use, so every lookup after that is served from memory.
            BuildCache();

            // Identifiers are compared with ordinal, case-sensitive equality. A null or unknown
            // identifier matches nothing and yields null.
            var taxRate = _cache.FirstOrDefault(t => t.id == taxRateId);

            if (taxRate != null)
            {
                return taxRate.percentage;
            }

            return null;
        }

        /// <summary>
        /// Gets the tax rate by name.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>
        /// The tax rate.
        /// </returns>
        public TaxRate GetTaxRateByName(string name)
        {
            BuildCache();

            // Returns the first match, so if several rates share a name, the earliest in the
            // downloaded order is used. Returns null when none match.
            return _cache.FirstOrDefault(t => t.name == name);
        }

        /// <summary>
        /// Gets the tax rate by display name.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>
        /// The tax rate.
        /// </returns>
        public TaxRate GetTaxRateByDisplayName(string name)
        {
            BuildCache();

            // The comparison is exact, with no trimming or case folding.
            return _cache.FirstOrDefault(t => t.displayed_as == name);
        }

        /// <summary>
        /// Builds the cache.
        /// </summary>
        private void BuildCache()
        {
            // An empty list means the cache has not been filled. If the API returns no rates, the
            // cache stays empty and every later call requests the list again.
            if (_cache.Count == 0)
            {
                NameValueCollection parameters = new NameValueCollection();
                // Limits the returned fields to those named in this comma-separated list, which
                // the lookups above then read.
                parameters.Add(Consts.Api.Parameters.Attributes, "id,name,percentage");

                _cache = GetRecords(parameters);
            }
        }
    }
}
