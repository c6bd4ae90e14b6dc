// The client's own purchasing model classes that the purchase order and product demand classes and the
// mapping helper name.
namespace DorteRen
{
    public class PurchasingCompanyAddress
    {
        public int Id { get; set; }

        public string ContactName { get; set; }

        public string POPhone { get; set; }

        public string PhoneExt { get; set; }

        public string SiteName { get; set; }

        public string StreetLine1 { get; set; }

        public string StreetLine2 { get; set; }

        public string City { get; set; }

        public string Country { get; set; }

        public string State { get; set; }

        public string Zip { get; set; }
    }

    public class DropShipAddress : PurchasingCompanyAddress
    {
    }

    public enum ItemClass
    {
        Agreement,
        Bundle,
        Inventory,
        NonInventory,
        Service,
    }
}
