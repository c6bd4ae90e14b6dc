/*
 * Maps between the JSON properties object and a list of name-value Property items, and every value
 * is flattened to a string on the way in.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Reflection;

namespace Quaberia.CRM.HubSpot.Model.JsonConverters
{
    public class PropertyListConverter : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, Object value, JsonSerializer serializer)
        {
            var propertiesList = (List<Property>)value;
            var jObject = new JObject();

			foreach (var property in propertiesList)
			{
				// JObject.Add throws on a duplicate name, so the list must not repeat a property;
				// LookupProperties are not written out.
				jObject.Add(property.Name, property.Value);
			}

            jObject.WriteTo(writer);
        }

        public override Object ReadJson(JsonReader reader, Type type, Object existingValue, JsonSerializer serializer)
        {
	        var propertyList = new List<Property>();
	        var jsonObject = JObject.Load(reader);
	        var properties = jsonObject.Properties();
	        foreach (var property in properties)
	        {
		        var newProperty = new Property
		        {
			        Name = property.Name, Value = property.Value.Type == JTokenType.Date ? ((DateTime) property.Value).ToString("yyyy-MM-ddTHH:mm:ss.fffZ") : ((string) property.Value)
		        };
		        propertyList.Add(newProperty);
	        }

	        return propertyList;
        }

        public override Boolean CanConvert(Type objectType)
        {
	        return typeof(List<Property>).GetTypeInfo().IsAssignableFrom(objectType);
        }
    }
}
