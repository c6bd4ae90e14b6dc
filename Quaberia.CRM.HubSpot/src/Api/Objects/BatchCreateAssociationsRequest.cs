/*
 * Batches typed association requests in the input-list wrapper, adding no fields.
 */
using Newtonsoft.Json;

namespace Quaberia.CRM.HubSpot.Api.Objects;

public class BatchCreateAssociationsRequest : InputList<BatchCreateAssociationRequest>
{
}
