/*
 * Connects PrestaShop addresses to the RestSharpFactory base by supplying "addresses" as the
 * resource, "address" as the element name and "postcode" as the reference field. Update merges an
 * incoming Address into the fetched copy field by field, then passes it to RequestUpdate.
 */
using Quaberia.Ecommerce.Prestashop.PrestashopApi.Helpers;
using Quaberia.Ecommerce.Prestashop.PrestashopApi.Objects;
using RestSharp;

namespace Quaberia.Ecommerce.Prestashop.PrestashopApi.Factories
{
    public class AddressFactory : RestSharpFactory<Address>
    {
        public AddressFactory(Site site)
            : base(site)
        {
        }

        public override string Reference()
        {
            return "postcode";
        }

        public override string Resource()
        {
            return "addresses";
        }

        public override string RootElement()
        {
            return "address";
        }

        /// <summary>
        /// Changes are written into presta, not record. Each of the ten fields passes presta's
        /// current value first and the incoming value second to PrestashopHelper.UpdateField, and
        /// the object it returns is cast back to string. Fields not listed keep presta's values.
        /// </summary>
        protected override Address Update(Address record, Address presta)
        {
            presta.address1 = (string) PrestashopHelper.UpdateField(presta.address1, record.address1);
            presta.address2 = (string) PrestashopHelper.UpdateField(presta.address2, record.address2);
            presta.alias = (string) PrestashopHelper.UpdateField(presta.alias, record.alias);
            presta.city = (string) PrestashopHelper.UpdateField(presta.city, record.city);
            presta.company = (string) PrestashopHelper.UpdateField(presta.company, record.company);
            presta.country = (string) PrestashopHelper.UpdateField(presta.country, record.country);
            presta.firstname = (string) PrestashopHelper.UpdateField(presta.firstname, record.firstname);
            presta.lastname = (string) PrestashopHelper.UpdateField(presta.lastname, record.lastname);
            presta.phone = (string) PrestashopHelper.UpdateField(presta.phone, record.phone);
            presta.postcode = (string) PrestashopHelper.UpdateField(presta.postcode, record.postcode);

            // The merged presta object is what gets sent, and its result is returned as is.
            return RequestUpdate(presta);
        }
    }
}
