using Quaberia.SAAS.Mintsoft.Enums;

namespace Quaberia.SAAS.Mintsoft.API.Interfaces
{
    /// <summary>
    /// Represents objects like <see cref="Model.Order.Order"/> and <see cref="Model.ASN.ASN"/> that have Client information
    /// </summary>
    public interface IModelWithClient
    {
        /// <summary>
        /// Filled in when matching on ID; for other match modes Client carries the code or name to
        /// look up.
        /// </summary>
        long? ClientID { get; set; }
        Model.Client Client { get; set; }
        MatchClientOn MatchClientOn { get; set; }
    }
}
