/*
 * XmlSerializer needs the parameterless constructor. The two-argument constructor fills only
 * errorName and errorDescription, which leaves error_code and error_message null.
 */
using Quaberia.SAAS.MyMobileWorkers.ApiClient.Objects.ResponseObjects;

namespace Quaberia.SAAS.MyMobileWorkers.ApiClient.Objects
{
    public class Error
    {
        public Error() { }
        public Error(string name, string description)
        {
            errorName = name;
            errorDescription = description;
        }

        public string error_code { get; set; }
        public string error_message { get; set; }
        public string errorName { get; set; }
        public string errorDescription { get; set; }
    }
}
