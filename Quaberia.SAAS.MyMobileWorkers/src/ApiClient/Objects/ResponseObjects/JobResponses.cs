/*
 * Splits job upload results into a failed list and a successful list, both created empty by the
 * constructor. Entries are written as Fail and Success elements. ShouldSerializeFailed leaves
 * Failed out while it has no entries.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Quaberia.SAAS.MyMobileWorkers.ApiClient.Interfaces;

namespace Quaberia.SAAS.MyMobileWorkers.ApiClient.Objects.ResponseObjects
{
    public class JobResponses: IResponseObject<JobResponse>
    {
        public JobResponses()
        {
            Failed = new List<JobResponse>();
            Successful = new List<JobResponse>();
        }
        [XmlArrayItem("Fail")]
        public List<JobResponse> Failed { get; set; }
        [XmlArrayItem("Success")]
        public List<JobResponse> Successful { get; set; }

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
