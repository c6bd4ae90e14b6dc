using System.Collections.Generic;
using System.Xml.Serialization;
using Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerService;
using Quaberia.Ecommerce.CloudCommercePro.Interfaces;


namespace Quaberia.Ecommerce.CloudCommercePro.Objects
{
    /// <summary>
    /// The list serialises under the element name CustomerUpdates.
    /// </summary>
    [XmlType("CustomerUpdates")]
    public class CustomerUpdateList : List<CustomerUpdate>
    {
    }

    /// <summary>
    /// Implements a custom API CustomerUpdate class.
    /// This allows better implicit construction to translate
    /// the various entities into something that the funnel can
    /// roll up into a request response.
    /// </summary>
    public class CustomerUpdate :
        IHasExternalId,
        IHasErrorCollection
    {
        public CustomerUpdate()
        {
            // Every reference member starts non-null, so callers can add faults or set an error
            // message without a null check.
            ApiFaults = new ApiFaultList();
            Error = new Error();
            Customer = new APICustomer();
        }

        public string ExternalId { get; set; }

        public ApiFaultList ApiFaults { get; set; }

        public Error Error { get; set; }

        public int CustomerID { get; set; }

        public string SageAccountID { get; set; }

        public APICustomer Customer { get; set; }

        /// <summary>
        /// The XmlSerializer ShouldSerialize pattern: an empty id, an empty fault list or an error
        /// with no message is left out of the XML rather than written as an empty element.
        /// </summary>
        public bool ShouldSerializeExternalId()
        {
            return !string.IsNullOrEmpty(ExternalId);
        }

        public bool ShouldSerializeApiFaults()
        {
            return (ApiFaults != null &&
                    ApiFaults.Count > 0);
        }

        public bool ShouldSerializeError()
        {
            return (Error != null &&
                    !string.IsNullOrEmpty(Error.Message));
        }

       
    }
}
