using Xero.Api.Core.Model;

namespace Quaberia.SAAS.Xero.Interfaces
{
    /// <summary>
    /// A business document addressed to a Xero contact.
    /// </summary>
    public interface IHasContact
    {
        Contact Contact { get; set; }
    }
}
