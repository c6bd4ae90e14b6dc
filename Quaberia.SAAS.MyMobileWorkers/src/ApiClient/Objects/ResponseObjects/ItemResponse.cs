/*
 * Upload result for one item, adding item_name to the inherited error list.
 */
using Quaberia.SAAS.MyMobileWorkers.ApiClient.Interfaces;

namespace Quaberia.SAAS.MyMobileWorkers.ApiClient.Objects.ResponseObjects
{
    public class ItemResponse : BaseMyMobileWorkersResponseObject
    {
        public string item_name { get; set; }
    }
}
