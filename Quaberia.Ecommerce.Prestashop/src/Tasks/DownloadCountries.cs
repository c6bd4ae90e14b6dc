/*
 * Exports every country with no filter, to an output file whose default name is built from the
 * Files.Types.Countries constant, using a country factory created for the connected site.
 */
using System;
using Quaberia.Core.Attributes;
using static Quaberia.Ecommerce.Prestashop.Consts;
using Quaberia.Ecommerce.Prestashop.PrestashopApi.Factories;
using Quaberia.Ecommerce.Prestashop.PrestashopApi.Objects;

namespace Quaberia.Ecommerce.Prestashop.Tasks
{
    [Serializable]
    [Task("Export Countries", "Workflow")]
    public class DownloadCountries : PrestashopBaseDownloadAll<Country>
    {
        public DownloadCountries() : base(Files.Types.Countries)
        {
            Name = "Export Countries";
        }

        protected override RestSharpFactory<Country> InitialiseFactory() => new CountryFactory(Site);
    }
}
