// Stand-in for the profiles of PayPal's SOAP SDK: the API credentials (user name, password,
// signature), the environment ("live" or "sandbox") and how often a failed call is retried.
namespace com.paypal.sdk.profiles
{
    public interface IAPIProfile
    {
        string APIUsername { get; set; }
        string APIPassword { get; set; }
        string APISignature { get; set; }
        string Environment { get; set; }
        int MaximumRetries { get; set; }
    }

    public class SignatureAPIProfile : IAPIProfile
    {
        public string APIUsername { get; set; }
        public string APIPassword { get; set; }
        public string APISignature { get; set; }
        public string Environment { get; set; }
        public int MaximumRetries { get; set; }
    }

    public static class ProfileFactory
    {
        public static IAPIProfile createSignatureAPIProfile() => new SignatureAPIProfile();
    }
}
