using Quaberia.SAAS.Mintsoft.Enums;

namespace Quaberia.SAAS.Mintsoft.API.Interfaces
{
    /// <summary>
    /// Indicates an object like <see cref="Model.Order.Order"/> or <see cref="Model.Order.OrderItem"/> that keeps track of the Warehouse that a record
    /// belongs to.
    /// </summary>
    public interface IModelWithWarehouse
    {
        /// <summary>
        /// Used when MatchWarehouseOn is ID; with other modes the Warehouse object supplies the
        /// value to match.
        /// </summary>
        long? WarehouseID { get; set; }
        Model.Warehouse Warehouse { get; set; }
        MatchWarehouseOn MatchWarehouseOn { get; set; }
    }
}
