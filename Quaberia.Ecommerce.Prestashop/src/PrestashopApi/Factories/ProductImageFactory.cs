/*
 * Uploads and deletes product images through PrestaShop's image endpoint without the shared REST
 * factory, and records each image's name against its store id for the current workflow. Add posts
 * the file and records the id read from the XML reply. Upload looks the name up first; when it is
 * found, the old image is deleted and the file is added again under a new id. Execute sends every
 * request with the site's API key as a query parameter and turns error status codes into
 * PrestashopException.
 */
using System;
using System.Xml;
using RestSharp;
using RestSharp.Serializers;
using static Quaberia.Core.RunTime;
using Quaberia.Core.Interfaces;
using Quaberia.Ecommerce.Prestashop.PrestashopApi.Helpers;
using Quaberia.Ecommerce.Prestashop.PrestashopApi.Objects;
using Quaberia.Core.Extensions;

namespace Quaberia.Ecommerce.Prestashop.PrestashopApi.Factories
{
    public class ProductImageFactory
    {
        private Site _site;
        /// <summary>
        /// The workflow id is read once, when the factory is built, so every record this instance
        /// writes uses that id even if the active workflow changes later.
        /// </summary>
        private string _workflow = ActiveWorkflow.Id;

        public ProductImageFactory(Site site)
        {
            _site = site;
        }
        /// <summary>
        /// An id of 0 or less throws, so any value returned is positive and has already been
        /// recorded under the given name.
        /// </summary>
        public long? Add(long? productId, string path, string name)
        {
            var request = RequestForAdd(productId, path);
            var response = Execute(request);
            var imageId = GetImageId(response);
            if (imageId > 0)
            {
                var image = new ProductImage();
                Truth.InsertRecord(image, name, imageId.ToString(), _workflow);
            }
            else {
                throw new Exception("Failed to uplaod image.");
            }
            return imageId;
        }
        /// <summary>
        /// A failed delete counts as done when a follow-up GET reports the image as not found; any
        /// other failure is rethrown and the name record stays. After a delete that succeeded or
        /// counted as done, the record is removed.
        /// </summary>
        private void Delete(long? productId, long? imageId)
        {
            var request = RequestForDelete(productId, imageId);
            try
            {
                Execute(request);
            }
            catch (PrestashopException)
            {
                if (!IsImageMissing(productId, imageId))
                    throw;
            }
            ((ITruthConnection)Truth).DeleteTruthRecord(null, null, imageId.ToString(), typeof(ProductImage).ToString(), null, null, _workflow);
        }
        /// <summary>
        /// Only a 404 counts as missing; any other status, including other errors, returns false.
        /// </summary>
        private bool IsImageMissing(long? productId, long? imageId)
        {
            var request = new RestRequest
            {
                Resource = "/images/products/" + productId + "/" + imageId,
                Method = Method.Get
            };
            var client = new RestClient(_site.Url);
            client.SetupRestClientFromQuaberiaSettings();
            request.AddParameter("ws_key", _site.ApiKey, ParameterType.QueryString, true);
            var response = client.ExecuteAsync(request).Result;
            return response.StatusCode == System.Net.HttpStatusCode.NotFound;
        }
        /// <summary>
        /// Status codes 500, 503, 400, 401, 405, 403, 404 and 0 raise a PrestashopException built
        /// from the response body, unless its message contains "module". In that case, and for
        /// every other status, the body is returned.
        /// </summary>
        private string Execute(RestRequest Request)
        {
            var Client = new RestClient(_site.Url);
            Client.UseSerializer(() => new PrestashopRestSerializer(Request.RootElement));
            Client.SetupRestClientFromQuaberiaSettings();
            Request.AddParameter("ws_key", _site.ApiKey, ParameterType.QueryString, true);
            var Response = Client.ExecuteAsync(Request).Result;
            if (Response.StatusCode == System.Net.HttpStatusCode.InternalServerError || Response.StatusCode == System.Net.HttpStatusCode.ServiceUnavailable || Response.StatusCode == System.Net.HttpStatusCode.BadRequest || Response.StatusCode == System.Net.HttpStatusCode.Unauthorized || Response.StatusCode == System.Net.HttpStatusCode.MethodNotAllowed || Response.StatusCode == System.Net.HttpStatusCode.Forbidden || Response.StatusCode == System.Net.HttpStatusCode.NotFound || (int)Response.StatusCode == 0)
            {
                var prestaEx = new PrestashopException(Response.Content);
                if (!prestaEx.Message.Contains("module"))
                    throw prestaEx;
            }
            return Response.Content;
        }
        /// <summary>
        /// Reads the id from prestashop/image/id; for example, a reply with &lt;id&gt;57&lt;/id&gt;
        /// under prestashop/image returns 57. A reply without that node gives 0, and a body that
        /// isn't XML makes LoadXml throw.
        /// </summary>
        private long GetImageId(string response)
        {
            var document = new XmlDocument();
            document.LoadXml(response);
            var idNode = document.SelectSingleNode("prestashop/image/id");
            if (idNode != null)
            {
                return Convert.ToInt64(idNode.InnerText);
            }
            return 0;
        }
        /// <summary>
        /// The file is sent as a form field named "image" to /images/products/{productId}.
        /// </summary>
        private RestRequest RequestForAdd(long? productId, string path)
        {
            var request = new RestRequest
            {
                Resource = "/images/products/" + productId,
                Method = Method.Post,
                RequestFormat = DataFormat.Xml,
            };
            request.AddFile("image", path);
            return request;
        }
        /// <summary>
        /// When imageId is null, the delete targets the product's whole image path,
        /// /images/products/{productId}.
        /// </summary>
        protected RestRequest RequestForDelete(long? productId, long? imageId)
        {
            if (!productId.HasValue)
                throw new ApplicationException("Id is required to delete something.");
            var request = new RestRequest
            {
                RootElement = "prestashop",
                Resource = "/images/products/" + productId
            };
            if (imageId.HasValue)
                request.Resource += "/" + imageId;
            request.Method = Method.Delete;
            request.RequestFormat = DataFormat.Xml;
            return request;
        }
        /// <summary>
        /// Deletion comes first, so the id returned is the one the store gives the new upload, not
        /// imageId.
        /// </summary>
        public long? Update(long? productId, long? imageId, string path, string name)
        {
            Delete(productId, imageId);
            return Add(productId, path, name);
        }
        /// <summary>
        /// The imageId argument is overwritten by the recorded id when the name is known and is
        /// otherwise unused. Without a record, the image is simply added.
        /// </summary>
        public long? Upload(long? productId, long? imageId, string path, string name)
        {
            var truthRecord = ((ITruthConnection)Truth).GetTruthRecord(null, name, null, typeof(ProductImage).ToString(), null, null, _workflow);
            if (truthRecord != null)
            {
                imageId = Convert.ToInt64(truthRecord.ExternalId);
                return Update(productId, imageId, path, name);
            }
            else
            {
                return Add(productId, path, name);
            }
        }
    }
}
