namespace Quaberia.SAAS.DDTrackPlus.API.Model.Orders
{
    /// <summary>
    /// A record of the answer to a status update.
    /// </summary>
    public class OrderStatusesUpdated
    {
    }
}
