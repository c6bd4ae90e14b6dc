/*
 * Supplies the base factory with "currencies", "currency" and "Name" as the resource, element and
 * reference names, while its Update override rejects every call.
 */
using System;
using Quaberia.Ecommerce.Prestashop.PrestashopApi.Objects;
using RestSharp;

namespace Quaberia.Ecommerce.Prestashop.PrestashopApi.Factories
{
    public class CurrencyFactory : RestSharpFactory<Currency>
    {
        public CurrencyFactory(Site site)
            : base(site)
        {
        }

        public override string Reference()
        {
            return "Name";
        }

        public override string Resource()
        {
            return "currencies";
        }

        public override string RootElement()
        {
            return "currency";
        }

        protected override Currency Update(Currency record, Currency presta)
        {
            // Throws before either argument is used, so no currency update request is made.
            throw new NotSupportedException();
        }
    }
}
