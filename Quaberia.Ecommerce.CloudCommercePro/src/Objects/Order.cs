using System.Collections.Generic;
using System.Xml.Serialization;
using Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiOrderService;
using Quaberia.Ecommerce.CloudCommercePro.Helpers;
using Quaberia.Ecommerce.CloudCommercePro.Interfaces;

namespace Quaberia.Ecommerce.CloudCommercePro.Objects
{
    /// <summary>
    /// The list serialises under the element name APIOrders.
    /// </summary>
    [XmlType("APIOrders")]
    public class OrderList : List<Order>
    {
        /// <summary>
        /// Each element goes through the implicit APIOrder to Order conversion. This hides
        /// List.AddRange rather than overriding it, and a null sequence throws.
        /// </summary>
        public void AddRange(IEnumerable<APIOrder> apiOrders)
        {
            foreach (var apiOrder in apiOrders)
            {
                Add(apiOrder);
            }
        }
    }

    /// <summary>
    /// Implements the custom API Order class.
    /// This allows our special order class to be implicitly 
    /// constructed from the APIOrder entity, which gives us 
    /// the ability to append some new data to the underlying
    /// ccp saved order XML, which is an issue since the CCP 
    /// API doesn't publish these altered entities.
    /// </summary>
    [XmlType("APIOrder")]
    public class Order :
        IHasExternalId,
        IHasCustomFieldCollection,
        IHasErrorCollection,
        IHasApiFaultCollection

    {
        /// <summary>
        /// ApiFaults is not set here, unlike CustomerUpdate and Product, so it stays null until
        /// assigned; ShouldSerializeApiFaults allows for that.
        /// </summary>
        public Order()
        {
            CustomFields = new List<CustomField>();
            Error = new Error();
            OrderDetail = new OrderDetail();
        }

        public string ExternalId { get; set; }
        
        public ApiFaultList ApiFaults { get; set; }
        
        public Error Error { get; set; }

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }

        public bool isPickListPrinted { get; set; }

        public int PickStatus { get; set; }

        public int ID { get; set; }

        public string OrderReceivedDate { get; set; }

        public string OrderDispatchedDate { get; set; }

        public string Customer { get; set; }

        public int CustomerID { get; set; }

        public APISalesChannel SalesChannel { get; set; }

        public string Status { get; set; }

        public bool DropshipDetected { get; set; }

        public DropShipSupplier[] DropshipSuppliers { get; set; }

        public OrderPickStatus OrderPickStatus { get; set; }

        /// <summary>
        /// The order items that are present on the order.
        /// </summary>
        public APIOrderItem[] items { get; set; }

        /// <summary>
        /// Custom fields are now populated from the order and order details
        /// CustomFields arrays for the specified order.
        /// </summary>
        public List<CustomField> CustomFields { get; set; }

        /// <summary>
        /// Order detail is included on the base order entity,
        /// but needs paging special in the funnel, and wasn't 
        /// present on the output XML when CustomFields were populated.
        /// </summary>
        public OrderDetail OrderDetail { get; set; }

        public bool ShouldSerializeExternalId()
        {
            return !string.IsNullOrEmpty(ExternalId);
        }

        public bool ShouldSerializeApiFaults()
        {
            return (ApiFaults != null &&
                    ApiFaults.Count > 0);
        }

        public bool ShouldSerializeError()
        {
            return (Error != null && 
                    !string.IsNullOrEmpty(Error.Message));
        }

        public bool ShouldSerializeCustomFields()
        {
            return (CustomFields != null &&
                    CustomFields.Count > 0);
        }

        /// <summary>
        /// Unlike the other checks, an empty OrderDetail is still written; only null suppresses it.
        /// </summary>
        public bool ShouldSerializeOrderDetail()
        {
            return OrderDetail != null;
        }

        /// <summary>
        /// OrderDetail is not copied, so it keeps the empty instance from the constructor.
        /// Arrays and objects are shared by reference with the source.
        /// </summary>
        public static implicit operator
            Order(APIOrder apiOrder)
        {
            Order newOrder = new Order();

            newOrder.ExtensionData = apiOrder.ExtensionData;
            newOrder.isPickListPrinted = apiOrder.isPickListPrinted;
            newOrder.PickStatus = apiOrder.PickStatus;
            newOrder.ID = apiOrder.ID;
            newOrder.OrderReceivedDate = apiOrder.OrderReceivedDate;
            newOrder.OrderDispatchedDate = apiOrder.OrderDispatchedDate;
            newOrder.Customer = apiOrder.Customer;
            newOrder.CustomerID = apiOrder.CustomerID;
            newOrder.SalesChannel = apiOrder.SalesChannel;
            newOrder.Status = apiOrder.Status;
            newOrder.DropshipDetected = apiOrder.DropshipDetected;
            newOrder.DropshipSuppliers = apiOrder.DropshipSuppliers;
            newOrder.OrderPickStatus = apiOrder.OrderPickStatus;
            // The items array is the same instance as on the APIOrder, so changes show up on both.
            newOrder.items = apiOrder.items;

            // map the custom fields present on the original order
            SerializeHelper<Order>.MapCustomFieldsFromCloudCommercePro(apiOrder, newOrder);

            return newOrder;
        }


    }
}
