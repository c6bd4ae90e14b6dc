/*
 * Describes one EKM SOAP call and renders it as a SOAP 1.2 envelope string for
 * EkmBase.SendSoapRequest. The operation element is named by joining Type and Entity, so Get plus
 * Orders gives GetOrders wrapping GetOrdersRequest. The Entity then decides which key and value
 * elements follow the APIKey, which is always present. Callers set the properties and then call
 * BuildRequestXml once the request is complete.
 */
using Quaberia.Core.Connections;
using System;
using System.Text;
using System.Security;

namespace Quaberia.Ecommerce.EkmPowershop
{
    [Serializable]
    public class SoapRequestBuilder
    {
        public EkmConnection Login { get; set; }

        /// <summary>
        /// DateTime.MinValue means no start date, and BuildRequestXml leaves out the FromDate
        /// element for that value.
        /// </summary>
        public DateTime FromDate { get; set; }
        //It can be workflow input or an xpathresult
        public string Id { get; set; }
        //For ProductStock Only
        public int Stock { get; set; }
        public string OrderStatus { get; set; }

        public RequestType Type { get; set; }

        public EntityType Entity { get; set; }

        public SoapRequestBuilder()
        {   
            // A fresh connection is created so that callers such as GetDetails can assign
            // Login.ApiKey and Login.Endpoint directly without a null check.
            Login = new EkmConnection();
            FromDate = DateTime.MinValue;
            Id = "";
        }

        /// <summary>
        /// Use a series of switch cases to determine which xml tags need to be added to the output.
        /// </summary>
        /// <returns>For Example: "<soap12:Envelope xmlns:xsi="http://www.w3.org/2001/XMLSchema-instance" xmlns:xsd="http://www.w3.org/2001/XMLSchema" xmlns:soap12="http://www.w3.org/2003/05/soap-envelope">
        /// <soap12:Body>
        /// <GetOrder xmlns="http://publicapi.ekmpowershop.com/">
        /// <GetOrderRequest>
        /// <APIKey>YOUR_API_KEY</APIKey>
        /// <FromDate>1899-12-31T00:00:00</FromDate>
        /// <OrderNumber>123</OrderNumber>
        /// </GetOrderRequest>
        /// </GetOrder>
        /// </soap12:Body>
        /// </soap12:Envelope>"</returns>
        public string BuildRequestXml()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
            sb.AppendLine("<soap12:Envelope xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns:soap12=\"http://www.w3.org/2003/05/soap-envelope\">");
            sb.AppendLine("<soap12:Body>");
            sb.AppendLine("<" + Type.ToString() + Entity.ToString() + " xmlns=\"http://publicapi.ekmpowershop.com/\">");
            sb.AppendLine("<" + Type.ToString() + Entity.ToString() + "Request>");
            //This is always required.
            sb.AppendLine("<APIKey>" + SecurityElement.Escape(Login.ApiKey) + "</APIKey>");
            
            // Order and OrderStatus send Id as OrderNumber, ProductStock sends it as ProductCode
            // and Customer sends it as CustomerID; any other entity, such as Orders or Customers,
            // sends no key element.
            switch (Entity)
            {
                case EntityType.Order:
                case EntityType.OrderStatus:
                    sb.AppendLine("<OrderNumber>" + SecurityElement.Escape(Id) + "</OrderNumber>");
                    break;
                case EntityType.ProductStock:
                    sb.AppendLine("<ProductCode>" + SecurityElement.Escape(Id) + "</ProductCode>");
                    break;
                case EntityType.Customer:
                    sb.AppendLine("<"+ Entity.ToString()+ "ID>" + SecurityElement.Escape(Id) + "</" + Entity.ToString()+ "ID>");
                    break;
            }

            if (Entity.Equals(EntityType.OrderStatus))
            {
                if ((Type.Equals(RequestType.Set)))
                {
                    // Only a Set on OrderStatus carries the new status, written as an OrderStatus
                    // element.
                    sb.AppendLine("<" + Entity.ToString() + ">" + SecurityElement.Escape(OrderStatus)  + "</" + Entity.ToString() + ">");
                }
            }
            else if (Entity.Equals(EntityType.Orders))
            {
                if (Type.Equals(RequestType.Get) && !String.IsNullOrEmpty(OrderStatus))
                {
                    // For a Get on the Orders list the status acts as a filter and goes in a
                    // Status element; an empty string sends no filter.
                    sb.AppendLine("<" + "Status" + ">" + SecurityElement.Escape(OrderStatus) + "</" + "Status" + ">");
                }

            }
            else if (Entity.Equals(EntityType.ProductStock))
            {
                if ((Type.Equals(RequestType.Set)))
                {
                    // Stock is an int, so it needs no escaping before it is inserted.
                    sb.AppendLine("<" + Entity.ToString() + ">" + Stock + "</" + Entity.ToString() + ">");
                }
            }

            if (!FromDate.Equals(DateTime.MinValue))
            {
                // The round-trip format yields yyyy-MM-ddTHH:mm:ss followed by fractional seconds
                // and any zone suffix; the 19 characters kept (10 for the date, 1 for T, 8 for the
                // time) leave only the date and the whole-second time.
                sb.AppendLine("<FromDate>" + FromDate.ToString("o").Substring(0,19) + "</FromDate>");
            }
            sb.AppendLine("</" + Type.ToString() + Entity.ToString() + "Request>");
            sb.AppendLine("</" + Type.ToString() + Entity.ToString() + ">");
            sb.AppendLine("</soap12:Body>");
            sb.AppendLine("</soap12:Envelope>");
            return sb.ToString();
        }
    }
}
