namespace Quaberia.SAAS.DDTrackPlus.Enums
{
    /// <summary>
    /// The status of an order line in DD Track+.
    /// </summary>
    public enum OrderStatus
    {
        All,
        Pending,
        Processing,
        Despatched
    }
}
