/*
 * Converts per-bay stock counts for a product in both directions between the service
 * ItemBayStockLevel type and the local BayStockLevel class. Two implicit operators each build a
 * new object and copy all eleven properties one to one, with no calculation, enum mapping or
 * validation.
 */
using System.Xml.Serialization;

namespace Quaberia.Ecommerce.CloudCommercePro.Objects.Products
{
    /// <summary>
    /// Serialized under the XML type name ItemBayStockLevel, which matches the service type.
    /// </summary>
    [XmlType("ItemBayStockLevel")]
    public class BayStockLevel
    {
        public int WarehouseBayId { get; set; }

        public string WarehouseBayName { get; set; }

        public int ProductId { get; set; }

        public string ProductName { get; set; }

        /// <summary>
        /// The lower-case name matches the service member it is copied from and to, so renaming it
        /// also means changing both operators.
        /// </summary>
        public int positionOnRoute { get; set; }

        public int Quantity { get; set; }

        /// <summary>
        /// OldAmount and Quantity are carried as given. No difference or total is worked out from
        /// them here.
        /// </summary>
        public int OldAmount { get; set; }

        public int WarehouseBayStockMovementId { get; set; }

        /// <summary>
        /// Available, Allocated and Picked are copied independently. Nothing recomputes one from
        /// the others or checks that they add up.
        /// </summary>
        public int Available { get; set; }

        public int Allocated { get; set; }

        public int Picked { get; set; }

        /// <summary>
        /// Used implicitly, including by BayStockLevelList for each array element. A null argument
        /// throws NullReferenceException on the first property read.
        /// </summary>
        public static implicit operator Quaberia.Ecommerce.CloudCommercePro.Objects.Products.BayStockLevel(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ItemBayStockLevel itemBay)
        {
            Quaberia.Ecommerce.CloudCommercePro.Objects.Products.BayStockLevel bay = new Quaberia.Ecommerce.CloudCommercePro.Objects.Products.BayStockLevel();

            bay.WarehouseBayId = itemBay.WarehouseBayId;
            bay.WarehouseBayName = itemBay.WarehouseBayName;
            bay.ProductId = itemBay.ProductId;
            bay.ProductName = itemBay.ProductName;
            bay.positionOnRoute = itemBay.positionOnRoute;
            bay.Quantity = itemBay.Quantity;
            bay.OldAmount = itemBay.OldAmount;
            bay.WarehouseBayStockMovementId = itemBay.WarehouseBayStockMovementId;
            bay.Available = itemBay.Available;
            bay.Allocated = itemBay.Allocated;
            bay.Picked = itemBay.Picked;

            return bay;
        }

        /// <summary>
        /// Mirror of the inbound operator, producing a new service object from the same eleven
        /// fields. A null argument throws.
        /// </summary>
        public static implicit operator Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ItemBayStockLevel(Quaberia.Ecommerce.CloudCommercePro.Objects.Products.BayStockLevel bay)
        {
            Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ItemBayStockLevel itemBay = new Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ItemBayStockLevel();

            itemBay.WarehouseBayId = bay.WarehouseBayId;
            itemBay.WarehouseBayName = bay.WarehouseBayName;
            itemBay.ProductId = bay.ProductId;
            itemBay.ProductName = bay.ProductName;
            itemBay.positionOnRoute = bay.positionOnRoute;
            itemBay.Quantity = bay.Quantity;
            itemBay.OldAmount = bay.OldAmount;
            itemBay.WarehouseBayStockMovementId = bay.WarehouseBayStockMovementId;
            itemBay.Available = bay.Available;
            itemBay.Allocated = bay.Allocated;
            itemBay.Picked = bay.Picked;
            
            return itemBay;
        }
    }
}
