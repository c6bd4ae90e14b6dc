/*
 * Holds a username and password pair as plain settable strings.
 */
namespace Quaberia.SAAS.Workbook.Objects
{
    public class APIUser
    {
        public string Username { get; set; }
        public string Password { get; set; }
    }
}
