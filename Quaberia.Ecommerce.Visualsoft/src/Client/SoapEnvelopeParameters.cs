/*
 * Plain property bags for customer, order and product lookups, with no logic of their own.
 * GetOrdersParameters wraps the Orders type, product references go out as a SoapArray of strings,
 * and limit and offset are nullable so paging can stay unset.
 */
using System.Xml.Serialization;
using Quaberia.Ecommerce.Visualsoft.Objects;

namespace Quaberia.Ecommerce.Visualsoft.Client
{
    public class GetCustomerParameters
    {
        public int customer_id { get; set; }
    }

    public class GetCustomersParameters
    {
        public string match_mode { get; set; }

        public string lookup { get; set; }
    }

    public class GetOrdersParameters
    {
        public Orders orders { get; set; }
    }

    public class GetProductsParameters
    {
        public SoapArray<string> product_references { get; set; }

        public string file_Type { get; set; }

        public int? limit { get; set; }

        public int? offset { get; set; }
    }
}
