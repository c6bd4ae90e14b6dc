/*
 * Batches single-object create requests in the input-list wrapper, adding no fields.
 */
using Newtonsoft.Json;
using Quaberia.CRM.HubSpot.Model;
using Quaberia.CRM.HubSpot.Model.JsonConverters;

namespace Quaberia.CRM.HubSpot.Api.Objects;

public class BatchCreateObjectsRequest : InputList<CreateObjectRequest>
{
}
