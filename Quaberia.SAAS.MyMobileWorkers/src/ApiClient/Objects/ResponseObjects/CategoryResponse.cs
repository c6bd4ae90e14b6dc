/*
 * Upload result for one category, adding its name to the inherited error list.
 */
using Quaberia.SAAS.MyMobileWorkers.ApiClient.Interfaces;

namespace Quaberia.SAAS.MyMobileWorkers.ApiClient.Objects.ResponseObjects
{
    public class CategoryResponse : BaseMyMobileWorkersResponseObject
    {
        public string name { get; set; }
    }
}
