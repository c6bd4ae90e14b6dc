using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using RestSharp;
using RestSharp.Serializers;

namespace Quaberia.Ecommerce.Prestashop.PrestashopApi.Helpers
{
    /// <summary>
    /// XML for the shop's web service: bodies are wrapped in a prestashop element and replies are
    /// read from the given root element inside it.
    /// </summary>
    public class PrestashopRestSerializer : IRestSerializer, ISerializer, IDeserializer
    {
        private readonly string _rootElement;

        public PrestashopRestSerializer(string rootElement)
        {
            _rootElement = rootElement;
        }

        public ISerializer Serializer => this;
        public IDeserializer Deserializer => this;
        public string[] AcceptedContentTypes => RestSharp.Serializers.ContentType.XmlAccept;
        public SupportsContentType SupportsContentType => contentType => contentType.Contains("xml");
        public DataFormat DataFormat => DataFormat.Xml;
        public string ContentType { get; set; } = RestSharp.Serializers.ContentType.Xml;

        public string Serialize(Parameter parameter) => Serialize(parameter.Value);

        public string Serialize(object obj)
        {
            if (obj == null)
                return null;
            var builder = new StringBuilder();
            using (var writer = XmlWriter.Create(builder, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                var names = new XmlSerializerNamespaces();
                names.Add(string.Empty, string.Empty);
                new XmlSerializer(obj.GetType()).Serialize(writer, obj, names);
            }
            return "<prestashop>" + builder + "</prestashop>";
        }

        public T Deserialize<T>(RestResponse response)
        {
            if (string.IsNullOrEmpty(response.Content))
                return default(T);
            var root = XDocument.Parse(response.Content).Root;
            var element = string.IsNullOrEmpty(_rootElement) ? root : root?.Element(_rootElement);
            if (element == null)
                return default(T);
            using (var reader = element.CreateReader())
                return (T)new XmlSerializer(typeof(T), new XmlRootAttribute(element.Name.LocalName)).Deserialize(reader);
        }
    }
}
