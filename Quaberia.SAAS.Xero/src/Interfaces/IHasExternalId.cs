namespace Quaberia.SAAS.Xero.Interfaces
{
    /// <summary>
    /// A record that carries the id it has in the other system, which the truth store pairs with
    /// its Xero id.
    /// </summary>
    public interface IHasExternalId
    {
        string ExternalId { get; set; }
    }
}
