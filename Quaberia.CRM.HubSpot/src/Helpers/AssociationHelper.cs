/*
 * Caches the association definitions between two object types for the life of the process, keyed
 * on their resolved type ids, so the definitions endpoint is read once per pair of types.
 */
using System;
using System.Collections.Generic;
using Quaberia.CRM.HubSpot.Api;
using Quaberia.CRM.HubSpot.Api.Objects;

namespace Quaberia.CRM.HubSpot.Helpers
{
    public static class AssociationHelper
    {
        private static Dictionary<(String, String), List<AssociationDefinition>> _assocationCache;

        public static List<AssociationDefinition> GetAssociations(String fromObjectType, String toObjectType, AssociationApi associationsApi, SchemaApi schemaApi)
        {
            _assocationCache ??= new Dictionary<(string, string), List<AssociationDefinition>>();

	        var fromObjectTypeId = ObjectTypeHelper.GetId(fromObjectType, schemaApi);
	        var toObjectTypeId = ObjectTypeHelper.GetId(toObjectType, schemaApi);
			// The key is ordered, so (A, B) and (B, A) are cached separately and each pair reads
			// its own definitions.
			var key = (fromObjectTypeId, toObjectTypeId);
            if (!_assocationCache.ContainsKey(key))
            {
                var associationDefinitions = associationsApi.ReadDefinitions(fromObjectTypeId, toObjectTypeId);
                // Only the Results list is stored, and every later caller for this pair gets that
                // same list instance.
                _assocationCache[key] = associationDefinitions.Results;
            }
            return _assocationCache[key];
        }
    }
}
