/*
 * Batches per-object update inputs in the input-list wrapper.
 */
using Newtonsoft.Json;
using Quaberia.CRM.HubSpot.Model;
using Quaberia.CRM.HubSpot.Model.JsonConverters;

namespace Quaberia.CRM.HubSpot.Api.Objects;

public class BatchUpdateObjectsRequest : InputList<BatchUpdateObjectsInput>
{
}
