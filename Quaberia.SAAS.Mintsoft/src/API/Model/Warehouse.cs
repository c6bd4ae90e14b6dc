/*
 * Warehouse record holding behaviour flags, an address, contact details and the IDs of its country
 * and client. A property without a JsonProperty attribute uses its C# name as the JSON key, so
 * renaming it changes what is sent and read.
 */
using Newtonsoft.Json;

namespace Quaberia.SAAS.Mintsoft.API.Model;

public class Warehouse : BaseMintsoftObject
{
    public string Name { get; set; }
    public string Code { get; set; }
    public string Details { get; set; }
    public bool? AllowTransfersIn { get; set; }
    public bool? AllowUnassignedLocations { get; set; }
    public bool? AllocateBasedOnLocationTypePriority { get; set; }
    /// <summary>
    /// The JSON key abbreviates Replen, while the C# name spells it out.
    /// </summary>
    [JsonProperty("IncludeAllocatedStockInReplenPoint")]
    public bool? IncludeAllocatedStockInReplenishmentPoint { get; set; }
    public bool? VerifyLocationsWhenPicking { get; set; }
    [JsonProperty("Active")]
    public bool? IsActive { get; set; }
    public string Type { get; set; }
    public bool? PrependWarehouseName { get; set; }
    public string AddressLine1 { get; set; }
    public string AddressLine2 { get; set; }
    public string City { get; set; }
    public string County { get; set; }
    [JsonProperty("PostCode")]
    public string Postcode { get; set; }
    public string CompanyName { get; set; }
    public string ContactName { get; set; }
    public string ContactNumber { get; set; }
    public string ContactEmail { get; set; }
    /// <summary>
    /// CountryId and ClientId in JSON become CountryID and ClientID here.
    /// </summary>
    [JsonProperty("CountryId")]
    public long? CountryID { get; set; }
    [JsonProperty("ClientId")]
    public long? ClientID { get; set; }
}
