/*
 * Shapes an ASN record for JSON and XML exchange. Each linked record (product supplier, status,
 * client, warehouse) is held twice: as a numeric ID property and as an optional object. The paired
 * ShouldSerialize method writes the object only when it has a positive ID. Client, warehouse and
 * their match modes are kept out of JSON, so there only ClientId and WarehouseId identify them.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Quaberia.SAAS.Mintsoft.API.Enums;
using Quaberia.SAAS.Mintsoft.API.Interfaces;
using Quaberia.SAAS.Mintsoft.API.Model.Product;
using Quaberia.SAAS.Mintsoft.Enums;

namespace Quaberia.SAAS.Mintsoft.API.Model.ASN
{
    [XmlType("MintsoftASN")]
    public class ASN : BaseMintsoftObject, IModelWithClient, IModelWithWarehouse, IModelWithItems<ASNItem>
    {
        [JsonProperty("CLIENTSHORTNAME")]
        public string ClientShortName { get; set; }

        [JsonProperty("POReference")]
        public string PurchaseOrderReference { get; set; }

        public string Supplier { get; set; }

        /// <summary>
        /// Starts as a new instance, not null; ShouldSerializeProductSupplier leaves it out of
        /// output until its ID is above zero.
        /// </summary>
        public ProductSupplier ProductSupplier { get; set; } = new ProductSupplier();

        [JsonProperty("ProductSupplierId")]
        public long? ProductSupplierID { get; set; }

        public bool ShouldSerializeProductSupplier()
        {
            return ProductSupplier != null && ProductSupplier.ID > 0;
        }

        /// <summary>
        /// Left unset, this is ID, the first enum member.
        /// </summary>
        public MatchProductSupplierOn MatchProductSupplierOn { get; set; }

        public DateTime? EstimatedDelivery { get; set; }

        public DateTime? EstimatedTimeToDock { get; set; }

        public DateTime? WarehouseBookedDate { get; set; }

        public DateTime? BookedInDate { get; set; }

        public string Comments { get; set; }

        public string GoodsInType { get; set; }

        public int? Quantity { get; set; }

        public Status ASNStatus { get; set; } = new Status();

        [JsonProperty("ASNStatusId")]
        public long? ASNStatusID { get; set; }

        public bool ShouldSerializeASNStatus()
        {
            return ASNStatus != null && ASNStatus.ID > 0;
        }

        public bool? Shipped { get; set; }

        public double? HoursLogged { get; set; }

        /// <summary>
        /// Never written to JSON; the ShouldSerializeClient check below only governs XML output.
        /// </summary>
        [JsonIgnore]
        public Client Client { get; set; } = new Client();

        [JsonProperty("ClientId")]
        public long? ClientID { get; set; }

        public bool ShouldSerializeClient()
        {
            return Client != null && Client.ID > 0;
        }

        [JsonIgnore]
        public MatchClientOn MatchClientOn { get; set; }

        [JsonProperty("WarehouseId")]
        public long? WarehouseID { get; set; }

        /// <summary>
        /// Unlike Client, this starts null, so it is omitted until assigned.
        /// </summary>
        [JsonIgnore]
        public Warehouse Warehouse { get; set; }

        public bool ShouldSerializeWarehouse()
        {
            return Warehouse != null && Warehouse.ID > 0;
        }

        [JsonIgnore]
        public MatchWarehouseOn MatchWarehouseOn { get; set; }

        /// <summary>
        /// There is no ShouldSerializeItems here, unlike Order, so an empty list is still written.
        /// </summary>
        [JsonProperty("Items")]
        [XmlArrayItem("Item")]
        public List<ASNItem> Items { get; set; } = new List<ASNItem>();
    }
}
