/*
 * Pairs a field value with a name: in XML, Name is an attribute and Value the element text; JSON
 * goes through webCRMFieldConverter.
 */
using Newtonsoft.Json;
using RestSharp.Serializers;
using System.Xml.Serialization;

namespace Quaberia.CRM.webCRM.Model
{
    [JsonConverter(typeof(webCRMFieldConverter))]
    public class webCRMField
    {
        [JsonIgnore]
        [XmlAttribute]
        public string Name { get; set; }

        [XmlText]
        public string Value { get; set; }
    }
}
