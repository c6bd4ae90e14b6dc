/*
 * Plain settable holder for the site, company, integrator login name and password, cookie and
 * client ID.
 */
namespace DorteRen
{
    public class Credentials
    {
        public string Site { get; set; }
        public string Company { get; set; }
        public string IntegratorLoginUsername { get; set; }
        public string IntegratorLoginPassword { get; set; }
        public string Cookie { get; set; }
        public string ClientID { get; set; }
    }
}
