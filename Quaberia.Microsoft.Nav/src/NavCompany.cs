using System;

namespace Quaberia.Microsoft.Nav
{
    /// <summary>
    /// The NAV company the tasks work in: the base URL of the server's web services (e.g.
    /// http://server:7047/DynamicsNAV/WS), the company name and the user that signs in.
    /// </summary>
    [Serializable]
    public class NavCompany
    {
        public string BaseUrl { get; set; }
        public string Name { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }

        public bool IsValid()
        {
            return !string.IsNullOrEmpty(BaseUrl) && !string.IsNullOrEmpty(Name) && !string.IsNullOrEmpty(Username) && !string.IsNullOrEmpty(Password);
        }

        /// <summary>
        /// The address of a page web service of the company, e.g. .../WS/CRONUS%20UK/Page/Customers.
        /// </summary>
        public string GetPageUrl(string page)
        {
            return $"{BaseUrl.TrimEnd('/')}/{Uri.EscapeDataString(Name)}/Page/{page}";
        }
    }
}
