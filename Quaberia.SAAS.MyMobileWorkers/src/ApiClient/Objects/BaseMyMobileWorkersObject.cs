/*
 * Base type that supplies the external_id field to the uploadable records that derive from it.
 */
using Quaberia.SAAS.MyMobileWorkers.ApiClient.Objects.ResponseObjects;

namespace Quaberia.SAAS.MyMobileWorkers.ApiClient.Objects
{
    public class BaseMyMobileWorkersObject
    {
        public string external_id { get; set; }
    }
}
