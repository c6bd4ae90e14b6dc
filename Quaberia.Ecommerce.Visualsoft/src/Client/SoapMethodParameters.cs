/*
 * Parameter bags for order, customer, product and stock calls, plus the Orders type that
 * GetOrdersParameters wraps. They only hold values. Ids and references sent as lists use
 * SoapArray, so they carry SOAP array typing. Limit and offset are nullable so paging can be left
 * unset.
 */
using System;
using System.Xml.Serialization;
using Quaberia.Ecommerce.Visualsoft.Objects;

namespace Quaberia.Ecommerce.Visualsoft.Client
{
    public class Orders
    {
        [XmlAttribute(Namespace = "http://www.w3.org/2001/XMLSchema-instance")]
        public string type
        {
            // Always reports ns1:ArrayOfOrders as the xsi:type. The empty setter keeps the
            // property read/write, which XmlSerializer needs in order to write it, and drops any
            // value read back.
            get => "ns1:ArrayOfOrders";
            set { }
        }

        public SoapArray<int> order_id { get; set; }

        public SoapArray<string> order_ref { get; set; }
    }

    public class GetNewOrdersParameters
    {
        public bool auto_update { get; set; }

        public string channel { get; set; }

        public int? limit { get; set; }

        public int? offset { get; set; }
    }

    public class GetOrdersByDateRangeParameters
    {
        /// <summary>
        /// Both dates are plain strings, so their format is entirely up to the caller, unlike the
        /// DateTime fields further down.
        /// </summary>
        public string from_date { get; set; }

        public string to_date { get; set; }

        /// <summary>
        /// Sent as VisualsoftBool, so it is written as TRUE, FALSE or empty text instead of
        /// XmlSerializer's lower-case true or false.
        /// </summary>
        public VisualsoftBool successful_only { get; set; }

        public int? limit { get; set; }

        public int? offset { get; set; }
    }

    public class GetUpdatedCustomersParameters
    {
        public int? interval { get; set; }

        public DateTime? timestamp { get; set; }

        public int? limit { get; set; }

        public int? offset { get; set; }
    }

    public class GetUpdatedOrdersParameters
    {
        public int mins_since { get; set; }

        public int? limit { get; set; }

        public int? offset { get; set; }
    }

    public class GetUpdatedProductsParameters
    {
        public DateTime date_time { get; set; }

        public string file_Type { get; set; }

        public int? limit { get; set; }

        public int? offset { get; set; }
    }

    public class MarkOrdersAsDownloadedParameters
    {
        public SoapArray<int> order_ids { get; set; }
    }

    public class SetStockParameters
    {
        public string product_reference { get; set; }

        public int stock_level { get; set; }
    }

    public class SubmitProductsParameters
    {
        public System.Collections.Generic.List<Objects.Product> PRODUCTS { get; set; }
    }
}
