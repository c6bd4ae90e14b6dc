using System;
using System.Collections.Generic;
using System.Linq;
using Quaberia.CRM.HubSpot.Api;
using Quaberia.CRM.HubSpot.Api.Objects;

namespace Quaberia.CRM.HubSpot.Helpers
{
    /// <summary>
    /// Allows the retrieval of an object's property definitions using the PropertyApi
    /// </summary>
    public class PropertyHelper
    {
        /// <summary>
        /// Both caches are keyed by resolved object type ID, so a name and its ID share one entry.
        /// </summary>
        private Dictionary<String, List<PropertyDefinition>> _propertyDefinitionCache;
        private Dictionary<String, List<PropertyGroup>> _propertyGroupCache;

        public PropertyHelper()
        {
            _propertyDefinitionCache = new Dictionary<string, List<PropertyDefinition>>();
            _propertyGroupCache = new Dictionary<string, List<PropertyGroup>>();
        }

        /// <summary>
        /// Gets all the property definitions for defined object
        /// </summary>
        /// <param name="objectType">The object (case insensitive) - ID or label name (plural or singular)</param>
        /// <returns>A list of property definitions</returns>
        public List<PropertyDefinition> GetProperties(String objectType, PropertyApi propertyApi, SchemaApi schemaApi, Boolean useCache = true)
        {
            var objectTypeId = ObjectTypeHelper.GetId(objectType, schemaApi);
            // Unresolved types fail here rather than sending an unknown ID to the property call.
            if (objectTypeId == null) throw new Exception($"The object '{objectType}' was not found on HubSpot");

            if (!useCache || !_propertyDefinitionCache.ContainsKey(objectTypeId))
            {
                // With useCache false the list is refetched and also replaces the cached entry for
                // later cached calls.
                _propertyDefinitionCache[objectTypeId] = propertyApi.ReadAllProperties(objectTypeId).Results;
            }

            return _propertyDefinitionCache[objectTypeId];
        }

        public PropertyDefinition GetProperty(String objectType, String propertyName, PropertyApi propertyApi, SchemaApi schemaApi, Boolean useCache = true)
        {
            // Property names are compared ordinally, unlike object types which are case
            // insensitive.
            return GetProperties(objectType, propertyApi, schemaApi, useCache).FirstOrDefault(p => p.Name == propertyName);
        }

        public Boolean PropertyExists(String objectType, String propertyName, PropertyApi propertyApi, SchemaApi schemaApi, Boolean useCache = true)
        {
            return GetProperty(objectType, propertyName, propertyApi, schemaApi, useCache) != null;
        }

        /// <summary>
        /// Gets all the property groups for defined object
        /// </summary>
        /// <param name="objectType">The object (case insensitive) - ID or label name (plural or singular)</param>
        /// <returns>A list of property groups</returns>
        public List<PropertyGroup> GetPropertyGroups(String objectType, PropertyApi propertyApi, SchemaApi schemaApi, Boolean useCache = true)
        {
            var objectTypeId = ObjectTypeHelper.GetId(objectType, schemaApi);
            if (objectTypeId == null) throw new Exception($"The object '{objectType}' was not found on HubSpot");

            if (!useCache || !_propertyGroupCache.ContainsKey(objectTypeId))
            {
                _propertyGroupCache[objectTypeId] = propertyApi.ReadAllPropertyGroups(objectTypeId).Results;
            }

            return _propertyGroupCache[objectTypeId];
        }
    }
}
