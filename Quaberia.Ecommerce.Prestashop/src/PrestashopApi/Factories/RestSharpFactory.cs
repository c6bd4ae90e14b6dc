using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using RestSharp;
using Quaberia.Core.Extensions;
using Quaberia.Ecommerce.Prestashop.PrestashopApi.Objects;

namespace Quaberia.Ecommerce.Prestashop.PrestashopApi.Factories
{
    /// <summary>
    /// Reads and writes one web service resource as XML (prestashop root element, key sent as
    /// ws_key). Upload finds the shop's record by id, then quaberia_id on the match field, then
    /// the reference field, and updates it or adds a new one.
    /// </summary>
    public abstract class RestSharpFactory<T> where T : BaseObject, new()
    {
        protected Site Site;

        public bool SaveAPIDataToFile { get; set; }

        protected RestSharpFactory(Site site)
        {
            this.Site = site;
        }

        public abstract string Resource();

        public virtual string Reference()
        {
            return "reference";
        }

        public virtual string RootElement()
        {
            var type = typeof(T).GetCustomAttributes(typeof(XmlTypeAttribute), false).OfType<XmlTypeAttribute>().FirstOrDefault();
            if (!string.IsNullOrEmpty(type?.TypeName))
                return type.TypeName;
            // The shop names a record after its resource in the singular: categories holds category.
            var resource = Resource();
            return resource.EndsWith("ies") ? resource.Substring(0, resource.Length - 3) + "y" : resource.TrimEnd('s');
        }

        protected abstract T Update(T record, T presta);

        public virtual T Get(long? id)
        {
            if (!id.HasValue)
                return null;
            var request = new RestRequest(Resource() + "/" + id.Value, Method.Get);
            var document = XDocument.Parse(Execute(request));
            var element = document.Root?.Element(RootElement());
            return element == null ? null : Deserialize(element);
        }

        public virtual List<T> GetAll()
        {
            return GetByFilter(null, false);
        }

        public virtual List<T> GetByFilter(Dictionary<string, string> filter, bool date, bool detailed = false, Quaberia.Core.Interfaces.IProgress progress = null)
        {
            var request = new RestRequest(Resource(), Method.Get);
            request.AddQueryParameter("display", "full");
            if (date)
                request.AddQueryParameter("date", "1");
            if (filter != null)
            {
                foreach (var pair in filter)
                    request.AddQueryParameter("filter[" + pair.Key + "]", "[" + pair.Value + "]");
            }
            var document = XDocument.Parse(Execute(request));
            var list = document.Root?.Elements().FirstOrDefault();
            return list == null ? new List<T>() : list.Elements(RootElement()).Select(Deserialize).ToList();
        }

        public virtual T GetByReference(string reference)
        {
            return GetByField(Reference(), reference);
        }

        protected T GetByField(string field, string value)
        {
            return GetByFilter(new Dictionary<string, string> { { field, value } }, false).FirstOrDefault();
        }

        public virtual bool Exists(T record, string quaberiaIdField, string reference, out T presta)
        {
            presta = null;
            if ((record.id ?? 0) > 0)
                presta = Get(record.id);
            if (presta == null && !string.IsNullOrEmpty(record.quaberia_id) && !string.IsNullOrEmpty(quaberiaIdField))
                presta = GetByField(quaberiaIdField, record.quaberia_id);
            if (presta == null && !string.IsNullOrEmpty(reference))
                presta = GetByReference(reference);
            return presta != null;
        }

        public T Upload(T record, string matchField, string reference)
        {
            if (Exists(record, matchField, reference, out T presta))
            {
                if (!record.should_update)
                    return presta;
                record.id = presta.id;
                return Update(record, presta);
            }
            if (!record.should_create)
                throw new Exception($"No matching record was found for '{reference}' and creating is not allowed.");
            return Add(record);
        }

        protected virtual T Add(T record)
        {
            record.id = null;
            var request = new RestRequest(Resource(), Method.Post);
            request.AddStringBody(Serialize(record), DataFormat.Xml);
            return ReadOne(Execute(request)) ?? record;
        }

        protected T RequestUpdate(T record)
        {
            var request = new RestRequest(Resource() + "/" + record.id, Method.Put);
            request.AddStringBody(Serialize(record), DataFormat.Xml);
            return ReadOne(Execute(request)) ?? record;
        }

        private T ReadOne(string content)
        {
            if (string.IsNullOrEmpty(content))
                return null;
            var element = XDocument.Parse(content).Root?.Element(RootElement());
            return element == null ? null : Deserialize(element);
        }

        protected string Execute(RestRequest request)
        {
            var client = new RestClient(Site.ApiUrl);
            client.SetupRestClientFromQuaberiaSettings();
            request.AddQueryParameter("ws_key", Site.ApiKey);
            var response = client.ExecuteAsync(request).Result;
            if (SaveAPIDataToFile)
                SaveToFile(request, response.Content);
            if ((int)response.StatusCode == 0 || (int)response.StatusCode >= 400)
            {
                if (string.IsNullOrEmpty(response.Content) || !response.Content.TrimStart().StartsWith("<"))
                    throw new PrestashopException($"<prestashop><errors><error><message><![CDATA[{(int)response.StatusCode} {response.ErrorMessage ?? response.StatusDescription}]]></message></error></errors></prestashop>");
                throw new PrestashopException(response.Content);
            }
            return response.Content;
        }

        private void SaveToFile(RestRequest request, string content)
        {
            var folder = Path.Combine(Path.GetTempPath(), "Prestashop");
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, $"{Resource()}_{request.Method}_{DateTime.Now:yyyyMMddHHmmssfff}.xml"), content ?? string.Empty);
        }

        // A serializer made with a root attribute is a new assembly that is never unloaded, so each is made once.
        private static readonly System.Collections.Concurrent.ConcurrentDictionary<string, XmlSerializer> Serializers = new System.Collections.Concurrent.ConcurrentDictionary<string, XmlSerializer>();

        private XmlSerializer Serializer()
        {
            return Serializers.GetOrAdd(RootElement(), root => new XmlSerializer(typeof(T), new XmlRootAttribute(root)));
        }

        protected T Deserialize(XElement element)
        {
            using (var reader = element.CreateReader())
                return (T)Serializer().Deserialize(reader);
        }

        protected string Serialize(T record)
        {
            var builder = new StringBuilder();
            using (var writer = XmlWriter.Create(builder, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                var names = new XmlSerializerNamespaces();
                names.Add(string.Empty, string.Empty);
                Serializer().Serialize(writer, record, names);
            }
            return "<prestashop>" + builder + "</prestashop>";
        }
    }
}
