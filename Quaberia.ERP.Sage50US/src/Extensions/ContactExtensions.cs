using Quaberia.ERP.Sage50US.Objects;

namespace Quaberia.ERP.Sage50US.Extensions
{
    internal static class ContactExtensions
    {
        /// <summary>
        /// Copies the contact's name and address fields into a new NameAndAddress. contact.Address
        /// must not be null.
        /// </summary>
        internal static NameAndAddress GetNameAndAddress(this Sage.Peachtree.API.Contact contact)
        {
            
            return new NameAndAddress()
            {
                Name = contact.Name,
                Address = new Objects.Address()
                {
                    Address1 = contact.Address.Address1,
                    Address2 = contact.Address.Address2,
                    City = contact.Address.City,
                    State = contact.Address.State,
                    Zip = contact.Address.Zip,
                    Country = contact.Address.Country,
                    SalesTaxCode = contact.Address.SalesTaxCode
                } 
            };
        }
    }

}
