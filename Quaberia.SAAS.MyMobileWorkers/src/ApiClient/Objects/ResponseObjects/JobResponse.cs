/*
 * Upload result for one job, adding job_number to the inherited error list.
 */
using Quaberia.SAAS.MyMobileWorkers.ApiClient.Interfaces;

namespace Quaberia.SAAS.MyMobileWorkers.ApiClient.Objects.ResponseObjects
{
    public class JobResponse: BaseMyMobileWorkersResponseObject
    {
        public string job_number { get; set; }
    }
}
