/*
 * Holds the configuration key names for the NAV connection settings and the message logged when
 * connecting fails.
 */
namespace Quaberia.Microsoft.Nav
{
    public class Consts
    {
        public const string BASE_URL = "NAV.BASE_URL";
        public const string NAME = "NAV.NAME";
        public const string USERNAME = "NAV.USERNAME";
        public const string PASSWORD = "NAV.PASSWORD";

        public const string NO_CONNECTION = "Unable to connect to Microsoft NAV";
    }
}
