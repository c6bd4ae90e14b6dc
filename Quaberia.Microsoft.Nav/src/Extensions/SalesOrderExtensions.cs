using Quaberia.Microsoft.Nav.ServiceReferenceRef;

namespace Quaberia.Microsoft.Nav.Extensions
{
    public static class SalesOrderExtensions
    {
        /// <summary>
        /// True when the order carries a bill-to customer number or name.
        /// </summary>
        public static bool ContainsBillToCustomer(this SalesOrders salesOrder)
        {
            return !string.IsNullOrEmpty(salesOrder.Bill_to_Customer_No) || !string.IsNullOrEmpty(salesOrder.Bill_to_Name);
        }

        /// <summary>
        /// The customer the order bills, made from its bill-to details when it carries them, else
        /// from its sell-to details.
        /// </summary>
        public static Customers GenerateCustomer(this SalesOrders salesOrder)
        {
            if (salesOrder.ContainsBillToCustomer())
            {
                return new Customers
                {
                    No = salesOrder.Bill_to_Customer_No,
                    Name = salesOrder.Bill_to_Name,
                    Address = salesOrder.Bill_to_Address,
                    Address_2 = salesOrder.Bill_to_Address_2,
                    City = salesOrder.Bill_to_City,
                    County = salesOrder.Bill_to_County,
                    Post_Code = salesOrder.Bill_to_Post_Code,
                    Contact = salesOrder.Bill_to_Contact,
                    Primary_Contact_No = salesOrder.Bill_to_Contact_No
                };
            }

            return new Customers
            {
                No = salesOrder.Sell_to_Customer_No,
                Name = salesOrder.Sell_to_Customer_Name,
                Address = salesOrder.Sell_to_Address,
                Address_2 = salesOrder.Sell_to_Address_2,
                City = salesOrder.Sell_to_City,
                County = salesOrder.Sell_to_County,
                Post_Code = salesOrder.Sell_to_Post_Code,
                Contact = salesOrder.Sell_to_Contact,
                Primary_Contact_No = salesOrder.Sell_to_Contact_No
            };
        }
    }
}
