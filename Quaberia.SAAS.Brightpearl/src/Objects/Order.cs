/*
 * Models a Brightpearl order with its status, delivery, invoices, currency, totals, parties and
 * integer-keyed rows. Linked price lists and the warehouse are held as objects. Matching id
 * properties read the object's id or replace it with a stub holding only that id. JSON writes the
 * id properties and XML writes the objects. Custom fields and payments are left out of JSON and
 * listed in XML as customField and payment elements.
 */
using System;
using System.Collections.Generic;
using Quaberia.SAAS.Brightpearl.Client;
using Quaberia.SAAS.Brightpearl.Interfaces;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Quaberia.Core.Objects;

namespace Quaberia.SAAS.Brightpearl.Objects;

public class Order : BaseRecord, IHasId, IHasCustomFields
{
    public int? id { get; set; }
    /// <summary>
    /// parentOrderId is not nullable, so an unset value is written as 0.
    /// </summary>
    public int parentOrderId { get; set; }
    public OrderTypeEnum? orderTypeCode { get; set; }
    public string reference { get; set; }
    public int? acknowledged { get; set; }
    public OrderStatusInfo orderStatus { get; set; }
    public string orderPaymentStatus { get; set; }
    public OrderStockStatusEnum? stockStatusCode { get; set; }
    public StockAllocationEnum? allocationStatusCode { get; set; }
    public ShippingStatusEnum? shippingStatusCode { get; set; }
    public DateTime? placedOn { get; set; }
    public int? createdById { get; set; }
    
    /// <summary>
    /// Setting priceListId discards any loaded price list details. Example: setting 7 leaves
    /// priceList with id 7 and a null name.
    /// </summary>
    [XmlIgnore]
    public int? priceListId
    {
        get
        {
            return priceList?.id;
        }
        set
        {
            priceList = new PriceList { id = value };
        }
    }

    [JsonIgnore]
    public PriceList priceList { get; set; }
    public PriceModeEnum? priceModeCode { get; set; }
    public Delivery delivery { get; set; }

    /// <summary>
    /// Each invoice appears in XML as an invoice element.
    /// </summary>
    [XmlArrayItem("invoice")]
    public List<Invoice> invoices { get; set; }
    public OrderCurrency currency { get; set; }
    public TotalValue totalValue { get; set; }
    public Assignment assignment { get; set; }
    public Parties parties { get; set; }
    public SerializableDictionary<int, orderRow> orderRows { get; set; }
    
    [XmlIgnore]
    public int? warehouseId
    {
        get
        {
            return this.warehouse?.id;
        }
        set
        {
            this.warehouse = new Warehouse { id = value };
        }
    }

    [JsonIgnore]
    public Warehouse warehouse { get; set; }
    
    /// <summary>
    /// costPriceListId has its own PriceList object, separate from priceList, so setting one never
    /// changes the other.
    /// </summary>
    [XmlIgnore]
    public int? costPriceListId
    {
        get
        {
            return costPriceList?.id;
        }
        set
        {
            costPriceList = new PriceList { id = value };
        }
    }

    [JsonIgnore]
    public PriceList costPriceList { get; set; }

    [JsonIgnore]
    [XmlArrayItem("customField")]
    public List<PatchOperation> customFields { get; set; }

    [JsonIgnore]
    [XmlArrayItem("payment")]
    public List<Payment> payments { get; set; }
}

public class OrderStatusInfo
{
    public int? orderStatusId { get; set; }
    public string name { get; set; }
}

/// <summary>
/// shippingMethodId works over shippingMethod the same way the order's id properties do.
/// </summary>
public class Delivery
{
    public DateTime? deliveryDate { get; set; }
    
    [XmlIgnore]
    public int? shippingMethodId
    {
        get
        {
            return shippingMethod?.id;
        }
        set
        {
            shippingMethod = new ShippingMethod { id = value };
        }
    }

    [JsonIgnore]
    public ShippingMethod shippingMethod { get; set; }
}
