/*
 * Splits category upload results into a failed list and a successful list, both created empty by
 * the constructor. In XML the entries are written as Fail and Success elements. The customer
 * results use lowercase fail and success, and because XML names are case-sensitive, the two shapes
 * differ.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Quaberia.SAAS.MyMobileWorkers.ApiClient.Interfaces;

namespace Quaberia.SAAS.MyMobileWorkers.ApiClient.Objects.ResponseObjects
{
    public class CategoryResponses : IResponseObject<CategoryResponse>
    {
        public CategoryResponses()
        {
            Failed = new List<CategoryResponse>();
            Successful = new List<CategoryResponse>();
        }
        [XmlArrayItem("Fail")]
        public List<CategoryResponse> Failed { get; set; }
        [XmlArrayItem("Success")]
        public List<CategoryResponse> Successful { get; set; }

        public bool ShouldSerializeFailed()
        {
            return Failed != null && Failed.Count > 0;
        }

        public bool ShouldSerializedSuccess()
        {
            return Successful != null && Successful.Count > 0;
        }
    }
}
