/*
 * Import ASN adding an external ID and an error list, both kept out of JSON; ShouldSerializeErrors
 * is true only for a non-null, non-empty list.
 */
using System.Collections.Generic;
using System.Linq;
using Quaberia.SAAS.Mintsoft.API.Model.ASN;
using Quaberia.SAAS.Mintsoft.Interfaces;
using Newtonsoft.Json;
using Quaberia.SAAS.Mintsoft.API.Model;

namespace Quaberia.SAAS.Mintsoft.Model;

public class ASN : API.Model.ASN.ASN, IImportModel
{
    [JsonIgnore]
    public string ExternalID { get; set; }
    [JsonIgnore]
    public List<Error> Errors { get; set; } = [];

    public bool ShouldSerializeErrors()
    {
        return Errors is not null && Errors.Any();
    }
}
