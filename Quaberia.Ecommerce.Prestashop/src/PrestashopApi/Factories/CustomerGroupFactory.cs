/*
 * Maps customer groups to the "groups" resource with root element "group" and Name as reference.
 * Update writes the English name into the language list, merges name, reduction and show_prices
 * through UpdateField, stamps date_upd and sends the request.
 */
using System;
using System.Collections.Generic;
using Quaberia.Ecommerce.Prestashop.PrestashopApi.Objects;
using Quaberia.Ecommerce.Prestashop.PrestashopApi.Helpers;
using Quaberia.Ecommerce.Prestashop.PrestashopApi.Objects.Associations;

namespace Quaberia.Ecommerce.Prestashop.PrestashopApi.Factories
{
    public class CustomerGroupFactory: RestSharpFactory<CustomerGroup>
    {
        public CustomerGroupFactory(Site site): base(site)
        { }

        public override string Reference()
        {
            return "Name";
        }
        
        public override string Resource()
        {
            return "groups";
        }

        public override string RootElement()
        {
            return "group";
        }

        protected override CustomerGroup Update(CustomerGroup record, CustomerGroup presta)
        {
            // The English name is merged into the language list first, so the comparison below
            // sees the new value.
            record.name = PrestashopHelper.SetLanguageFromEnglishValue(record.english_name, record.name);
            presta.name = (List<Language>)PrestashopHelper.UpdateField(presta.name, record.name);
            presta.reduction = (string)PrestashopHelper.UpdateField(presta.reduction, record.reduction);
            presta.show_prices = (int)PrestashopHelper.UpdateField(presta.show_prices, record.show_prices);
            // date_upd is set to the local time as a culture-dependent string.
            presta.date_upd = DateTime.Now.ToString();
            return RequestUpdate(presta);
        }
    }
}
