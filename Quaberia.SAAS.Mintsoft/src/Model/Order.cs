/*
 * Order used for imports, adding an external ID and an error list, both excluded from JSON;
 * ShouldSerializeErrors is true only for a non-null, non-empty list.
 */
using System.Collections.Generic;
using System.Linq;
using Quaberia.SAAS.Mintsoft.API.Model.Order;
using Newtonsoft.Json;
using Quaberia.SAAS.Mintsoft.API.Model;
using Quaberia.SAAS.Mintsoft.Interfaces;

namespace Quaberia.SAAS.Mintsoft.Model;

public class Order : Mintsoft.API.Model.Order.Order, IImportModel
{
    [JsonIgnore] public string ExternalID { get; set; }

    [JsonIgnore] public List<Error> Errors { get; set; } = [];

    public bool ShouldSerializeErrors()
    {
        return Errors is not null && Errors.Any();
    }
}
