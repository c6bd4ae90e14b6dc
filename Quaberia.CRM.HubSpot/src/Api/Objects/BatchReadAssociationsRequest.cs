/*
 * Batches per-object association read inputs in the input-list wrapper.
 */
using Newtonsoft.Json;

namespace Quaberia.CRM.HubSpot.Api.Objects;

public class BatchReadAssociationsRequest : InputList<BatchReadAssociationsRequestInput>
{
}
