/*
 * Pairs a product id with a warehouse bin id, nothing more.
 */
namespace DorteRen
{
    public class ProductQuantityOnHand
    {
        public int ProductId { get; set; }

        public int WarehouseBinId { get; set; }
    }
}
