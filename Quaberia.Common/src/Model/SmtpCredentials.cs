namespace Quaberia.Common.Model
{
    /// <summary>
    /// SMTP server details served by the API's SMTP configuration resource.
    /// </summary>
    public class SmtpCredentials
    {
        public string Host { get; set; }

        public int Port { get; set; }

        public string Username { get; set; }

        public string Password { get; set; }
    }
}
