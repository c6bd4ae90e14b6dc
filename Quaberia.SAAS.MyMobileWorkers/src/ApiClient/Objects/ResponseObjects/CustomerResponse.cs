/*
 * Upload result for one customer, adding customer_name to the inherited error list.
 */
using Quaberia.SAAS.MyMobileWorkers.ApiClient.Interfaces;

namespace Quaberia.SAAS.MyMobileWorkers.ApiClient.Objects.ResponseObjects
{
    public class CustomerResponse : BaseMyMobileWorkersResponseObject
    {
        public string customer_name { get; set; }
    }
}
