namespace Quaberia.SAAS.DDTrackPlus.API.Model.Logon
{
    /// <summary>
    /// The body of a Logon request.
    /// </summary>
    public class Authorise
    {
        public string Username { get; set; }

        public string Password { get; set; }

        public string SupplierCode { get; set; }
    }
}
