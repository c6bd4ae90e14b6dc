/*
 * Carries a status change for one order, with an optional note. JSON writes the status id and the
 * note; XML writes the order and orderStatus objects instead.
 */
using Newtonsoft.Json;
using System.Xml.Serialization;
using Quaberia.SAAS.Brightpearl.Interfaces;

namespace Quaberia.SAAS.Brightpearl.Objects;

public class OrderStatusUpdate : BaseRecord, IHasId
{
    [JsonIgnore]
    public Order order { get; set; }
    [XmlIgnore]
    public int? orderStatusId
    {
        get
        {
            return orderStatus?.statusId;
        }
        set
        {
            orderStatus = new OrderStatus { statusId = value };
        }
    }

    [JsonIgnore]
    public OrderStatus orderStatus { get; set; }
    public OrderNote orderNote { get; set; }

    /// <summary>
    /// Interface alias of OrderId
    /// </summary>
    [JsonIgnore]
    [XmlIgnore]
    public int? id
    {
        // id maps to the order's id, or null without an order. Setting it keeps an existing order
        // and changes its id, or creates a stub Order when none is set. Other fields of a loaded
        // order survive, unlike the id setters elsewhere, which replace the object.
        get
        {
            return order?.id;
        }
        set
        {
            if(order != null)
            {
                order.id = value;
            }
            else
            {
                order = new Order { id = value };
            }
        }
    }
}
