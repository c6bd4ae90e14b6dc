/*
 * Reads the JSON associations object, whose property names are object types, into a list of
 * Association entries; writing is refused.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Reflection;

namespace Quaberia.CRM.HubSpot.Model.JsonConverters
{
    public class AssociationListConverter : JsonConverter
    {
	    /// <summary>
	    /// With CanWrite false, Json.NET writes the list by its default rules and never calls
	    /// WriteJson.
	    /// </summary>
	    public override Boolean CanWrite => false;

	    public override void WriteJson(JsonWriter writer, Object value, JsonSerializer serializer)
        {
            throw new NotSupportedException("Writing associations is not supported.");
        }

        public override Object ReadJson(JsonReader reader, Type type, Object existingValue, JsonSerializer serializer)
        {
	        var associations = new List<Association>();
	        var jsonObject = JObject.Load(reader);
	        var properties = jsonObject.Properties();
	        foreach (var property in properties)
	        {
		        var association = new Association
		        {
			        ObjectType = property.Name, AssociatedObjects = new List<AssociatedObject>()
		        };

                // A type whose value is not an object with a results array still yields an
                // Association with an empty list; for example, {"deals":{}} gives ObjectType deals
                // and no items.
                if (property.Value is JObject propertyValue && propertyValue["results"] is JArray results)
		        {
			        foreach (var result in results)
			        {
				        // Each result is round-tripped through a string using the default
				        // JsonConvert settings rather than the passed serializer, so only Id and
				        // Type get filled.
				        association.AssociatedObjects.Add(JsonConvert.DeserializeObject<AssociatedObject>(result.ToString()));
			        }
		        }

		        associations.Add(association);
	        }

	        return associations;
        }

	    public override Boolean CanConvert(Type objectType)
	    {
		    return typeof(List<Association>).GetTypeInfo().IsAssignableFrom(objectType);
	    }
    }
}
