/*
 * RestRequest whose constructors all set the body format to JSON; the resource-only constructor
 * defaults the method to GET.
 */
using RestSharp;

namespace Quaberia.SAAS.Mintsoft.API;

public class MintsoftRestRequest : RestRequest
{
    public MintsoftRestRequest() : base()
    {
        RequestFormat = DataFormat.Json;
    }

    public MintsoftRestRequest(string resource) : base(resource, Method.Get)
    {
        RequestFormat = DataFormat.Json;
    }

    public MintsoftRestRequest(string resource, Method method) : base(resource, method)
    {
        RequestFormat = DataFormat.Json;
    }
}
