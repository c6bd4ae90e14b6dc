/*
 * Holds the base address and serial-number header name that the API client sends with requests.
 */
namespace Quaberia.Api.Client
{
    internal static class Consts
    {
        internal const string BaseURL = "https://api.vendor.example/";
        internal static class Headers
        {
            internal const string SerialNumber = "X-Serial-Number";
        }
    }
}
