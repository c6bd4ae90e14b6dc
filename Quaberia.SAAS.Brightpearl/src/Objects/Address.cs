/*
 * Holds one postal address for JSON and XML serialization. The owning contact and the IHasId id
 * are both reached through wrapper properties over stored fields.
 */
using Newtonsoft.Json;
using System.Xml.Serialization;
using Quaberia.SAAS.Brightpearl.Interfaces;

namespace Quaberia.SAAS.Brightpearl.Objects;

public class Address : IHasId
{
    public int? addressId { get; set; }
    /// <summary>
    /// contactId is a view of contact. Reading gives null when contact is null. Setting replaces
    /// contact with a new Contact that holds only that id, so any other contact data is dropped.
    /// </summary>
    [XmlIgnore]
    public int? contactId
    {
        get
        {
            return contact?.contactId;
        }
        set
        {
            contact = new Contact { contactId = value };
        }
    }

    /// <summary>
    /// The contact object is left out of JSON, so JSON carries only contactId, while XML carries
    /// the object instead.
    /// </summary>
    [JsonIgnore]
    public Contact contact { get; set; }
    public string addressLine1 { get; set; }
    public string addressLine2 { get; set; }
    public string addressLine3 { get; set; }
    public string addressLine4 { get; set; }
    public string postalCode { get; set; }
    public string countryIsoCode { get; set; }
    public int? countryId { get; set; }
    /// <summary>
    /// id aliases addressId for IHasId and is kept out of both formats, so the value is not written
    /// twice.
    /// </summary>
    [XmlIgnore]
    [JsonIgnore]
    public int? id
    {
        get
        {
            return addressId;
        }
        set
        {
            addressId = value;
        }
    }
}
