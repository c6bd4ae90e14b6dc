namespace Quaberia.SAAS.DDTrackPlus.API.Model.Logon
{
    /// <summary>
    /// The record a successful Logon answers with.
    /// </summary>
    public class Authorised
    {
        public string Token { get; set; }
    }
}
