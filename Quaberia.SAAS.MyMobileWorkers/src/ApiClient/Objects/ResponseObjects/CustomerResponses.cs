/*
 * Splits customer upload results into a failed list and a successful list, both created empty by
 * the constructor. Entries are written as lowercase fail and success elements, unlike the
 * capitalized names in the category, item and job result classes. ShouldSerializeFailed leaves
 * Failed out while it is empty.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Quaberia.SAAS.MyMobileWorkers.ApiClient.Interfaces;

namespace Quaberia.SAAS.MyMobileWorkers.ApiClient.Objects.ResponseObjects
{
    public class CustomerResponses : IResponseObject<CustomerResponse>
    {
        public CustomerResponses()
        {
            Failed = new List<CustomerResponse>();
            Successful = new List<CustomerResponse>();
        }
        [XmlArrayItem("fail")]
        public List<CustomerResponse> Failed { get; set; }
        [XmlArrayItem("success")]
        public List<CustomerResponse> Successful { get; set; }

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
