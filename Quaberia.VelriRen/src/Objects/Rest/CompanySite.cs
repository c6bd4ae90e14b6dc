using Newtonsoft.Json;
using System;
using Quaberia.VelriRen.Objects.Rest.References;

namespace Quaberia.VelriRen.Objects.Rest;

/// <summary>
/// Maps to a nested company route. The {id} placeholder stands for the owning company and must be
/// filled in before use. The maximum lengths given are not enforced here, so a longer value reaches
/// the API unchanged and is accepted or rejected there. addressFormat is free text. It is expected
/// to hold one of the three listed option names.
/// </summary>
[RestApiResource("/company/companies/{id}/sites")]
public class CompanySite : BaseVelriRenRestObject
{
    /// <summary>
    /// [ optional, default: null ] Name of the office address.
    /// Maximum length: 200 characters.
    /// Data type: string.
    /// </summary>
    public string name { get; set; }

    /// <summary>
    /// [ optional, default: null ] Address line 1 of the office address.
    /// Maximum length: 50 characters.
    /// Data type: string.
    /// </summary>
    public string addressLine1 { get; set; }

    /// <summary>
    /// [ optional, default: null ] Address line 2 of the office address.
    /// Maximum length: 50 characters.
    /// Data type: string.
    /// </summary>
    public string addressLine2 { get; set; }

    /// <summary>
    /// [ optional, default: null ] City of the office address.
    /// Maximum length: 30 characters.
    /// Data type: string.
    /// </summary>
    public string city { get; set; }

    /// <summary>
    /// [ optional, default: null ] State of the office address.
    /// Maximum length: 30 characters.
    /// Data type: string.
    /// </summary>
    public string state { get; set; }

    /// <summary>
    /// [ optional, default: null ] Zip code of the office address.
    /// Maximum length: 12 characters.
    /// Data type: string.
    /// </summary>
    public string zip { get; set; }

    /// <summary>
    /// [ optional, default: null ] Country of the office address.
    /// Data type: CountryReference.
    /// </summary>
    public CountryReference country { get; set; }

    /// <summary>
    /// [ optional, default: Street Sort ] How the city and state are to be broken down when formatting a company's address.
    /// Options: Street Sort, Sort City State, Sort State City.
    /// </summary>
    public string addressFormat { get; set; }

    /// <summary>
    /// [ optional, default: null ] Telephone number of the office.
    /// Maximum length: 20 characters.
    /// Data type: string.
    /// </summary>
    public string phoneNumber { get; set; }

    /// <summary>
    /// [ optional, default: null ] Fax number of the office.
    /// Maximum length: 20 characters.
    /// Data type: string.
    /// </summary>
    public string faxNumber { get; set; }

    /// <summary>
    /// [ optional, default: 0 ] This field overrides the default tax code of the company.
    /// Data type: int.
    /// </summary>
    public int? taxCodeId { get; set; }

    /// <summary>
    /// [ optional, default: 0 ] The percentage paid to the technician for expenses.
    /// Data type: decimal.
    /// </summary>
    public decimal? expenseReimbursement { get; set; }

    /// <summary>
    /// [ default: false ] This flag identifies the location as the primary address.
    /// Data type: bool.
    /// </summary>
    public bool? primaryAddressFlag { get; set; }

    /// <summary>
    /// [ default: false ] This flag identifies the address as the shipping location.
    /// Data type: bool.
    /// </summary>
    public bool? defaultShippingFlag { get; set; }

    /// <summary>
    /// [ default: false ] This flag identifies the address as the billing address.
    /// Data type: bool.
    /// </summary>
    public bool? defaultBillingFlag { get; set; }

    /// <summary>
    /// [ default: true ] Identifies if the site is to be used for sending mail to.
    /// Data type: bool.
    /// </summary>
    public bool? defaultMailingFlag { get; set; }

    /// <summary>
    /// [ default: false ] Identifies if the location is inactive.
    /// Data type: bool.
    /// </summary>
    public bool? inactiveFlag { get; set; }

    /// <summary>
    /// [ readonly ] Used for mobile tracking.
    /// Data type: string.
    /// </summary>
    public string mobileGuid { get; set; }

    /// <summary>
    /// [ optional, default: null ] Reference Object to identify the company's calendar and preferences and options that apply to this location.
    /// Data type: BaseReference.
    /// </summary>
    public BaseReference calendar { get; set; }

    /// <summary>
    /// [ optional, default: null ] Reference Object used to identify the company's default time zone.
    /// Data type: BaseReference.
    /// </summary>
    public BaseReference timeZone { get; set; }

    /// <summary>
    /// [ readonly ] Reference company object.
    /// Data type: CompanyReference.
    /// </summary>
    public CompanyReference company { get; set; }

}
