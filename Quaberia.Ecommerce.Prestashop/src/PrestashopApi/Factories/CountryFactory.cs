/*
 * Supplies the base factory with "countries", "country" and "Name" as the resource, element and
 * reference names; its Update override rejects every call.
 */
using System;
using Quaberia.Ecommerce.Prestashop.PrestashopApi.Objects;
using RestSharp;

namespace Quaberia.Ecommerce.Prestashop.PrestashopApi.Factories
{
    public class CountryFactory : RestSharpFactory<Country>
    {
        public CountryFactory(Site site)
            : base(site)
        {
        }

        public override string Reference()
        {
            return "Name";
        }

        public override string Resource()
        {
            return "countries";
        }

        public override string RootElement()
        {
            return "country";
        }

        protected override Country Update(Country record, Country presta)
        {
            // Throws before either argument is used, so no country update request is made.
            throw new NotSupportedException();
        }
    }
}
