/*
 * Maps webCRMField to and from a bare JSON value instead of an object. Writing emits only Value,
 * and reading wraps any token's value as a string, so the number 42 becomes Value "42". A JSON
 * null yields a webCRMField whose Value is left unset, not a null field.
 */
using System;
using Newtonsoft.Json;
using Quaberia.CRM.webCRM.Model;

namespace Quaberia.CRM.webCRM
{
    internal class webCRMFieldConverter : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var ws = (webCRMField)value;
            writer.WriteValue(ws.Value);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var ws = new webCRMField();
            if (reader.Value != null)
            {
                ws.Value = reader.Value.ToString();
            }
            return ws;
        }

        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(webCRMField);
        }
    }
}
