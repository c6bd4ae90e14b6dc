// Stands in for the Vendor Central side of the Selling Partner API, for the calls the Vendor Central
// connector makes: retail procurement purchase orders (v1: listed by created or changed date, state
// and ordering vendor code, a page at a time, or read by number), acknowledgements, shipment
// confirmations and invoices, each taken as a transaction whose status is read later; and direct
// fulfilment (2021-12-28): purchase orders (a restricted resource), order acknowledgements, shipping
// label requests, shipment confirmations, shipping labels and packing slips. A submission is
// checked against the orders it keeps: one that names an unknown order, has no items or repeats an
// id becomes a failed transaction with its errors; a valid one changes the order's state.
using System;
using System.Collections.Generic;
using System.Linq;
using ApiStandIn;
using Newtonsoft.Json.Linq;

namespace AmazonSpApi
{
    public partial class AmazonSpApiStandIn
    {
        private static readonly string[] VendorRestrictedPaths =
        {
            "/vendor/directFulfillment/orders/2021-12-28/purchaseOrders", "/vendor/directFulfillment/orders/2021-12-28/purchaseOrders/{purchaseOrderNumber}",
            "/vendor/directFulfillment/shipping/2021-12-28/packingSlips", "/vendor/directFulfillment/shipping/2021-12-28/packingSlips/{purchaseOrderNumber}"
        };

        private const string DirectFulfillment = "/vendor/directFulfillment";

        private void AddVendorRoutes()
        {
            Route("GET", "/vendor/orders/v1/purchaseOrders/", VendorOrders);
            Route("GET", "/vendor/orders/v1/purchaseOrders/{id}", r => Payload(One("vendorOrders", "purchaseOrderNumber", r.Values["id"])));
            Route("POST", "/vendor/orders/v1/acknowledgements", r => Submit(r, "acknowledgements", true, Acknowledge));
            Route("POST", "/vendor/shipping/v1/shipmentConfirmations", r => Submit(r, "shipmentConfirmations", true, ConfirmShipment));
            Route("POST", "/vendor/payments/v1/invoices", r => Submit(r, "invoices", true, TakeInvoice));
            Route("GET", "/vendor/transactions/v1/transactions/{id}", r => Payload(TransactionStatus(r.Values["id"])));

            Route("GET", DirectFulfillment + "/orders/2021-12-28/purchaseOrders", r => DirectList(r, "dfOrders", "orders", o => (string)o["orderDetails"]?["orderDate"],
                o => (string)o["orderDetails"]?["shipFromParty"]?["partyId"], o => (string)o["orderDetails"]?["orderStatus"]));
            Route("GET", DirectFulfillment + "/orders/2021-12-28/purchaseOrders/{id}", r => One("dfOrders", "purchaseOrderNumber", r.Values["id"]));
            Route("POST", DirectFulfillment + "/orders/2021-12-28/acknowledgements", r => Submit(r, "orderAcknowledgements", false, AcknowledgeDirect));
            Route("POST", DirectFulfillment + "/shipping/2021-12-28/shippingLabels", r => Submit(r, "shippingLabelRequests", false, RequestLabel));
            Route("POST", DirectFulfillment + "/shipping/2021-12-28/shipmentConfirmations", r => Submit(r, "shipmentConfirmations", false, ConfirmDirectShipment));
            Route("GET", DirectFulfillment + "/shipping/2021-12-28/shippingLabels", r => DirectList(r, "shippingLabels", "shippingLabels", l => (string)l["createdTime"], l => (string)l["shipFromParty"]?["partyId"], null));
            Route("GET", DirectFulfillment + "/shipping/2021-12-28/shippingLabels/{id}", r => One("shippingLabels", "purchaseOrderNumber", r.Values["id"]));
            Route("GET", DirectFulfillment + "/shipping/2021-12-28/packingSlips", r => DirectList(r, "packingSlips", "packingSlips", s => (string)s["createdTime"], s => (string)s["shipFromPartyId"], null));
            Route("GET", DirectFulfillment + "/shipping/2021-12-28/packingSlips/{id}", r => One("packingSlips", "purchaseOrderNumber", r.Values["id"]));
            Route("GET", DirectFulfillment + "/transactions/2021-12-28/transactions/{id}", r => TransactionStatus(r.Values["id"]));
        }

        #region Seeding and reading

        /// <summary>A retail procurement purchase order (Vendor Orders field names).</summary>
        public JObject AddVendorOrder(object order) => Added("vendorOrders", order);

        /// <summary>A direct fulfilment purchase order (orderDetails.orderDate is its creation time).</summary>
        public JObject AddDirectOrder(object order) => Added("dfOrders", order);

        /// <summary>A packing slip of a direct fulfilment order, made at createdTime.</summary>
        public JObject AddPackingSlip(object slip) => Added("packingSlips", slip);

        public JObject VendorOrder(string number) => Store["vendorOrders"].FirstOrDefault(o => (string)o["purchaseOrderNumber"] == number);

        public JObject DirectOrder(string number) => Store["dfOrders"].FirstOrDefault(o => (string)o["purchaseOrderNumber"] == number);

        private JObject Added(string list, object record)
        {
            var json = JObject.FromObject(record);
            Store[list].Add(json);
            return json;
        }

        #endregion

        #region Retail procurement

        private StandInResponse VendorOrders(StandInRequest request)
        {
            var q = request.Query;
            if (q["nextToken"] != null) return NextVendorPage(q["nextToken"]);
            if (!int.TryParse(q["limit"] ?? "100", out var limit) || limit < 1 || limit > 100) return Error(400, "InvalidInput", "limit must be between 1 and 100");
            DateTime? createdAfter = null, changedAfter = null;
            if (q["createdAfter"] != null && !TryDate(q["createdAfter"], out createdAfter)) return Error(400, "InvalidInput", "Invalid createdAfter");
            if (q["changedAfter"] != null && !TryDate(q["changedAfter"], out changedAfter)) return Error(400, "InvalidInput", "Invalid changedAfter");
            var state = q["purchaseOrderState"];
            if (state != null && !new[] { "New", "Acknowledged", "Closed" }.Contains(state)) return Error(400, "InvalidInput", $"Invalid purchaseOrderState '{state}'");

            var orders = Store["vendorOrders"].Where(o =>
                    (createdAfter == null || Date(o["orderDetails"]?["purchaseOrderDate"]) > createdAfter)
                    && (changedAfter == null || Date(o["orderDetails"]?["purchaseOrderChangedDate"] ?? o["orderDetails"]?["purchaseOrderDate"]) > changedAfter)
                    && (state == null || (string)o["purchaseOrderState"] == state)
                    && (q["orderingVendorCode"] == null || (string)o["orderDetails"]?["sellingParty"]?["partyId"] == q["orderingVendorCode"]))
                .OrderBy(o => Date(o["orderDetails"]?["purchaseOrderDate"]))
                .Select(o => q["includeDetails"] == "false" ? new JObject { ["purchaseOrderNumber"] = o["purchaseOrderNumber"], ["purchaseOrderState"] = o["purchaseOrderState"] } : o.DeepClone())
                .ToList();
            return Page(orders, limit, "orders", true);
        }

        private List<string> Acknowledge(JObject acknowledgement)
        {
            var order = VendorOrder((string)acknowledgement["purchaseOrderNumber"]);
            var errors = new List<string>();
            if (order == null) return Errors($"The purchase order '{acknowledgement["purchaseOrderNumber"]}' does not exist");
            if ((string)order["purchaseOrderState"] != "New") errors.Add($"The purchase order {order["purchaseOrderNumber"]} has already been acknowledged");
            var items = acknowledgement["items"] as JArray;
            if (items == null || items.Count == 0) errors.Add("The acknowledgement has no items");
            foreach (var item in items ?? new JArray())
            {
                var codes = (item["itemAcknowledgements"] as JArray)?.Select(a => (string)a["acknowledgementCode"]).ToList();
                if (codes == null || codes.Count == 0 || codes.Any(c => !new[] { "Accepted", "Backordered", "Rejected" }.Contains(c)))
                {
                    errors.Add($"Item {item["itemSequenceNumber"]} needs an acknowledgement code of Accepted, Backordered or Rejected");
                }
            }
            if (errors.Count == 0)
            {
                order["purchaseOrderState"] = "Acknowledged";
                order["orderDetails"]["purchaseOrderChangedDate"] = JsonStore.Now();
                Store["acknowledgements"].Add(acknowledgement);
            }
            return errors;
        }

        private List<string> ConfirmShipment(JObject confirmation)
        {
            var errors = new List<string>();
            var id = (string)confirmation["shipmentIdentifier"];
            if (string.IsNullOrEmpty(id)) errors.Add("shipmentIdentifier is required");
            else if (Store["shipmentConfirmations"].Any(s => (string)s["shipmentIdentifier"] == id) && (string)confirmation["shipmentConfirmationType"] != "Replace") errors.Add($"The shipment {id} has already been confirmed");
            var items = confirmation["shippedItems"] as JArray;
            if (items == null || items.Count == 0) errors.Add("The shipment confirmation has no shipped items");
            errors.AddRange(UnknownOrders(items, i => (string)i["itemDetails"]?["purchaseOrderNumber"]));
            if (errors.Count == 0) Store["shipmentConfirmations"].Add(confirmation);
            return errors;
        }

        private List<string> TakeInvoice(JObject invoice)
        {
            var errors = new List<string>();
            var id = (string)invoice["id"];
            if (string.IsNullOrEmpty(id)) errors.Add("The invoice id is required");
            else if (Store["invoices"].Any(i => (string)i["id"] == id)) errors.Add($"The invoice {id} has already been submitted");
            if (invoice["invoiceTotal"]?["amount"] == null) errors.Add("invoiceTotal is required");
            errors.AddRange(UnknownOrders(invoice["items"] as JArray, i => (string)i["purchaseOrderNumber"]));
            if (errors.Count == 0) Store["invoices"].Add(invoice);
            return errors;
        }

        private IEnumerable<string> UnknownOrders(JArray items, Func<JToken, string> orderNumber)
        {
            return (items ?? new JArray()).Select(orderNumber).Where(n => n != null && VendorOrder(n) == null).Distinct()
                .Select(n => $"The purchase order '{n}' does not exist");
        }

        #endregion

        #region Direct fulfilment

        private List<string> AcknowledgeDirect(JObject acknowledgement)
        {
            var order = DirectOrder((string)acknowledgement["purchaseOrderNumber"]);
            if (order == null) return Errors($"The purchase order '{acknowledgement["purchaseOrderNumber"]}' does not exist");
            if ((string)order["orderDetails"]["orderStatus"] != "NEW") return Errors($"The purchase order {order["purchaseOrderNumber"]} is not new");
            var code = (string)acknowledgement["acknowledgementStatus"]?["code"];
            if (code != "00" && code != "01") return Errors("acknowledgementStatus.code must be 00 (accepted) or 01 (rejected)");
            order["orderDetails"]["orderStatus"] = code == "00" ? "ACCEPTED" : "CANCELLED";
            Store["orderAcknowledgements"].Add(acknowledgement);
            return new List<string>();
        }

        /// <summary>A label request of an accepted order makes its shipping label (a ZPL text, base64).</summary>
        private List<string> RequestLabel(JObject labelRequest)
        {
            var number = (string)labelRequest["purchaseOrderNumber"];
            var order = DirectOrder(number);
            if (order == null) return Errors($"The purchase order '{number}' does not exist");
            if ((string)order["orderDetails"]["orderStatus"] != "ACCEPTED") return Errors($"The purchase order {number} has not been accepted");
            var label = $"^XA^FO50,50^FD{number}^FS^FO50,100^FD{order["orderDetails"]?["shipToParty"]?["name"]}^FS^XZ";
            Store["shippingLabels"].Add(new JObject
            {
                ["purchaseOrderNumber"] = number, ["sellingParty"] = labelRequest["sellingParty"], ["shipFromParty"] = labelRequest["shipFromParty"],
                ["labelFormat"] = "ZPL", ["createdTime"] = JsonStore.Now(),
                ["labelData"] = new JArray(new JObject { ["packageIdentifier"] = "1", ["trackingNumber"] = "TRK" + Store.NextId(), ["content"] = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(label)) })
            });
            return new List<string>();
        }

        private List<string> ConfirmDirectShipment(JObject confirmation)
        {
            var number = (string)confirmation["purchaseOrderNumber"];
            var order = DirectOrder(number);
            if (order == null) return Errors($"The purchase order '{number}' does not exist");
            if ((string)order["orderDetails"]["orderStatus"] != "ACCEPTED") return Errors($"The purchase order {number} has not been accepted");
            if (!(confirmation["items"] is JArray items) || items.Count == 0) return Errors("The shipment confirmation has no items");
            order["orderDetails"]["orderStatus"] = "SHIPPED";
            Store["dfShipmentConfirmations"].Add(confirmation);
            return new List<string>();
        }

        /// <summary>A list between createdAfter and createdBefore (both required), by ship-from party and status, a page at a time.</summary>
        private StandInResponse DirectList(StandInRequest request, string list, string name, Func<JObject, string> created, Func<JObject, string> shipFrom, Func<JObject, string> status)
        {
            var q = request.Query;
            if (q["nextToken"] != null) return NextVendorPage(q["nextToken"]);
            if (!TryDate(q["createdAfter"], out var after) || !TryDate(q["createdBefore"], out var before)) return Error(400, "InvalidInput", "createdAfter and createdBefore are required dates");
            if (before < after) return Error(400, "InvalidInput", "createdBefore must be later than createdAfter");
            if (!int.TryParse(q["limit"] ?? "100", out var limit) || limit < 1 || limit > 100) return Error(400, "InvalidInput", "limit must be between 1 and 100");
            var records = Store[list].Where(r => Date(created(r)) >= after && Date(created(r)) < before
                    && (q["shipFromPartyId"] == null || shipFrom(r) == q["shipFromPartyId"])
                    && (q["status"] == null || status?.Invoke(r) == q["status"]))
                .OrderBy(r => Date(created(r))).Select(r => r.DeepClone()).ToList();
            if (q["sortOrder"] == "DESC") records.Reverse();
            return Page(records, limit, name, false);
        }

        #endregion

        #region Transactions

        /// <summary>Takes the records of the request's list, each checked at once; the transaction's status says how that went.</summary>
        private StandInResponse Submit(StandInRequest request, string name, bool wrapped, Func<JObject, List<string>> apply)
        {
            var records = request.Json()?[name] as JArray;
            if (records == null || records.Count == 0) return Error(400, "InvalidInput", $"{name} is required");
            var errors = records.OfType<JObject>().SelectMany(apply).ToList();
            var id = Guid.NewGuid().ToString();
            Store["transactions"].Add(new JObject
            {
                ["transactionId"] = id, ["status"] = errors.Count == 0 ? "Success" : "Failure",
                ["errors"] = new JArray(errors.Select(e => new JObject { ["code"] = "InvalidInput", ["message"] = e }))
            });
            var payload = new JObject { ["transactionId"] = id };
            return StandInResponse.Json(wrapped ? new JObject { ["payload"] = payload } : payload, 202);
        }

        private StandInResponse TransactionStatus(string id)
        {
            var transaction = Store["transactions"].FirstOrDefault(t => (string)t["transactionId"] == id);
            return transaction == null ? Error(404, "ResourceNotFound", $"No transaction with the id {id}") : StandInResponse.Json(new JObject { ["transactionStatus"] = transaction.DeepClone() });
        }

        #endregion

        #region Helpers

        private static List<string> Errors(string message) => new List<string> { message };

        /// <summary>A record answer wrapped as the v1 vendor APIs do: {"payload": …}; errors pass as they are.</summary>
        private static StandInResponse Payload(StandInResponse response)
        {
            return response.Status == 200 ? StandInResponse.Json(new JObject { ["payload"] = response.Body }) : response;
        }

        /// <summary>The first limit records under the name with pagination.nextToken for the rest, wrapped in a payload for the v1 APIs.</summary>
        private StandInResponse Page(List<JToken> records, int limit, string name, bool wrapped)
        {
            string next = null;
            if (records.Count > limit)
            {
                next = Guid.NewGuid().ToString("N");
                lock (_pages) _pages[next] = new List<JToken> { limit, name, wrapped }.Concat(records.Skip(limit)).ToList();
            }
            var page = new JObject { ["pagination"] = new JObject { ["nextToken"] = next }, [name] = new JArray(records.Take(limit)) };
            return StandInResponse.Json(wrapped ? new JObject { ["payload"] = page } : page);
        }

        private StandInResponse NextVendorPage(string token)
        {
            List<JToken> rest;
            lock (_pages)
            {
                if (!_pages.TryGetValue(token, out rest)) return Error(400, "InvalidInput", "Invalid nextToken");
                _pages.Remove(token);
            }
            return Page(rest.Skip(3).ToList(), (int)rest[0], (string)rest[1], (bool)rest[2]);
        }

        #endregion
    }
}
