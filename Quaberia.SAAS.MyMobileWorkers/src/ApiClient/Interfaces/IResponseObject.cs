/*
 * Groups the records returned by a bulk API call into failed and successful lists of one
 * response-object type.
 */
using System.Collections.Generic;
using Quaberia.SAAS.MyMobileWorkers.ApiClient.Objects.ResponseObjects;

namespace Quaberia.SAAS.MyMobileWorkers.ApiClient.Interfaces
{
    public interface IResponseObject<T> where T : BaseMyMobileWorkersResponseObject, new()
    {
        List<T> Failed { get; set; }
        List<T> Successful { get; set; }
    }
}
