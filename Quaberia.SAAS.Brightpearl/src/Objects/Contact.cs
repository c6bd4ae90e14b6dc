/*
 * Models a Brightpearl contact and its nested blocks for JSON and XML serialization. Linked
 * records such as addresses, price list, tax code and currency are held as objects. Paired id
 * properties read that object's id, or replace the object with a stub holding only the id.
 * Attributes split the formats: JSON carries the id properties and XML carries the objects.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Quaberia.SAAS.Brightpearl.Client;
using Quaberia.SAAS.Brightpearl.Interfaces;
using Newtonsoft.Json;
using Quaberia.Core.Objects;

namespace Quaberia.SAAS.Brightpearl.Objects;

public class Contact : BaseRecord, IHasId, IHasCustomFields
{
    public int? contactId { get; set; }
    public bool? isPrimaryContact { get; set; }
    public string salutation { get; set; }
    public string firstName { get; set; }
    public string lastName { get; set; }

    /// <summary>
    /// In XML this takes the element name postalAddresses, and the dictionary of that name is
    /// skipped. The XML postalAddresses element therefore holds the role-keyed address objects
    /// rather than the dictionary.
    /// </summary>
    [XmlElement("postalAddresses")]
    public PostAddressIds postAddressIds { get; set; }

    [XmlIgnore]
    public SerializableDictionary<string, Address> postalAddresses { get; set; }
    public Communication communication { get; set; }
    public ContactStatuses contactStatus { get; set; }
    public RelationshipToAccount relationshipToAccount { get; set; }
    public MarketingDetails marketingDetails { get; set; }
    public FinancialDetails financialDetails { get; set; }
    public Assignment assignment { get; set; }
    public Organisation organisation { get; set; }
    public int? createdByid { get; set; }
    public string contactTags { get; set; }

    /// <summary>
    /// id aliases contactId for IHasId and is kept out of both formats, so the value is written
    /// once.
    /// </summary>
    [XmlIgnore]
    [JsonIgnore]
    public int? id
    {
        get
        {
            return contactId;
        }
        set
        {
            contactId = value;
        }
    }

    /// <summary>
    /// Custom fields travel as patch operations. JSON omits them, and XML lists each one as a
    /// customField element.
    /// </summary>
    [JsonIgnore]
    [XmlArrayItem("customField")]
    public List<PatchOperation> customFields { get; set; }
}

/// <summary>
/// DEF, BIL and DEL map to the default, billing and delivery address objects. Each code property
/// reads that address's id, or null when none is set. Setting one replaces the whole address with a
/// new Address holding only addressId.
/// </summary>
public class PostAddressIds
{
    [XmlIgnore]
    public int? DEF
    {
        get
        {
            return defaultAddress?.addressId;
        }
        set
        {
            defaultAddress = new Address { addressId = value };
        }
    }

    [JsonIgnore]
    public Address defaultAddress { get; set; }

    [XmlIgnore]
    public int? BIL
    {
        get
        {
            return billingAddress?.addressId;
        }
        set
        {
            billingAddress = new Address { addressId = value };
        }
    }

    [JsonIgnore]
    public Address billingAddress { get; set; }

    [XmlIgnore]
    public int? DEL
    {
        get
        {
            return deliveryAddress?.addressId;
        }
        set
        {
            deliveryAddress = new Address { addressId = value };
        }
    }

    [JsonIgnore]
    public Address deliveryAddress { get; set; }
}

public class Communication
{
    public Emails emails { get; set; }
    public Telephones telephones { get; set; }
    public MessagingVoips messagingVoips { get; set; }
    public Websites websites { get; set; }
}

/// <summary>
/// Each of the three email slots wraps its address in an Email object, whereas Telephones holds
/// plain strings.
/// </summary>
public class Emails
{
    public Email PRI { get; set; }
    public Email SEC { get; set; }
    public Email TER { get; set; }
}

public class Email
{
    public string email { get; set; }
}

public class Telephones
{
    public string PRI { get; set; }
    public string SEC { get; set; }
    public string MOB { get; set; }
}

public class MessagingVoips
{
    public string SKP { get; set; }
}

public class Websites
{
    public string PRI { get; set; }
}

/// <summary>
/// current is the present status; each history entry adds when it occurred and a staff contact id.
/// </summary>
public class ContactStatuses
{
    public ContactStatus current { get; set; }
    public List<ContactStatusHistory> history { get; set; }
}

public class ContactStatus
{
    public string contactStatusName { get; set; }
    public int? contactStatusId { get; set; }
}

public class ContactStatusHistory : ContactStatus
{
    public DateTime? occuredOn { get; set; }
    public int? staffContactId { get; set; }
}

public class RelationshipToAccount
{
    public bool? isSupplier { get; set; }
    public bool? isStaff { get; set; }
}

public class MarketingDetails
{
    public bool? isReceiveEmailNewsletterStaff { get; set; }
}

/// <summary>
/// priceListId, taxCodeId and currencyId follow the same pattern: each reads the linked object's
/// id, or null if unset, and setting one replaces the object with a stub. Example: setting
/// currencyId to 3 leaves currency as a Currency with id 3 and every other field null.
/// </summary>
public class FinancialDetails
{
    [XmlIgnore]
    public int? priceListId
    {
        get
        {
            return priceList?.id;
        }
        set
        {
            priceList = new PriceList { id = value };
        }
    }
    
    [JsonIgnore]
    public PriceList priceList { get; set; }
    public int? nominalCode { get; set; }
    [XmlIgnore]
    public int? taxCodeId
    {
        get
        {
            return taxCode?.id;
        }
        set
        {
            taxCode = new TaxCode { id = value };
        }
    }

    [JsonIgnore]
    public TaxCode taxCode { get; set; }
    public double? creditLimit { get; set; }
    public int? creditTermDays { get; set; }
    [XmlIgnore]
    public int? currencyId
    {
        get
        {
            return currency?.id;
        }
        set
        {
            currency = new Currency { id = value };
        }
    }

    [JsonIgnore]
    public Currency currency { get; set; }
    public double? discountPercentage { get; set; }
    public string taxNumber { get; set; }
}

public class Organisation
{
    public int? organisationId { get; set; }
    public string name { get; set; }
}
