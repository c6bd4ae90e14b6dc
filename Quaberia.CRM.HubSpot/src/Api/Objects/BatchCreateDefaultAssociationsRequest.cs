/*
 * Batches untyped from/to pairs in the input-list wrapper.
 */
using Newtonsoft.Json;

namespace Quaberia.CRM.HubSpot.Api.Objects;

public class BatchCreateDefaultAssociationsRequest : InputList<BatchCreateDefaultAssociationRequest>
{	
}
