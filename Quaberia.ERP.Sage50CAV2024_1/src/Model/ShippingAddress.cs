/*
 * DocumentAddress plus the Address6 and AddressName fields.
 */
namespace Quaberia.ERP.Sage50CAV2024_1.Model
{
    public class ShippingAddress : DocumentAddress
    {
        public string Address6 { get; set; }

        public string AddressName { get; set; }
    }
}
