// Stands in for the Magento 1 shop's XML-RPC API (POST /api/xmlrpc/): login with the API user and
// key gives a session, refused (fault 2) for wrong ones; call(session, resource.method, args) runs
// the resource methods the connector calls against the records it keeps (orders, customers and
// their addresses, customer groups, stores, products with stock, tier/group prices and images,
// attributes and attribute sets, categories, invoices, credit memos, shipments), with the list
// filters ({field: {eq|neq|like|in|gt|lt|gteq|lteq|null: value}}), and faults for unknown records.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using ApiStandIn;

namespace MagentoApi
{
    public class MagentoStandIn : StandInServer
    {
        private readonly string _user, _key;
        private readonly HashSet<string> _sessions = new HashSet<string>();
        private readonly Dictionary<string, List<Dictionary<string, object>>> _tables = new Dictionary<string, List<Dictionary<string, object>>>();
        private long _nextId = 1;

        /// <summary>Each resource method called, in order.</summary>
        public List<string> Calls { get; } = new List<string>();

        /// <summary>The endpoint the connection's API URL names.</summary>
        public string ApiUrl => Url + "api/xmlrpc/";

        public MagentoStandIn(string user, string key)
        {
            _user = user;
            _key = key;
            Table("groups").AddRange(new[] { "NOT LOGGED IN", "General", "Wholesale", "Retailer" }.Select((code, i) =>
                new Dictionary<string, object> { { "customer_group_id", i.ToString() }, { "customer_group_code", code } }));
            Table("stores").Add(new Dictionary<string, object> { { "store_id", "1" }, { "code", "default" }, { "website_id", "1" }, { "group_id", "1" }, { "name", "Default Store View" }, { "sort_order", "0" }, { "is_active", "1" } });
            Table("sets").Add(new Dictionary<string, object> { { "set_id", "4" }, { "name", "Default" } });
            Table("categories").Add(new Dictionary<string, object> { { "category_id", "1" }, { "parent_id", "0" }, { "name", "Root Catalog" }, { "is_active", "1" }, { "level", "0" }, { "position", "0" } });
            Table("categories").Add(new Dictionary<string, object> { { "category_id", "2" }, { "parent_id", "1" }, { "name", "Default Category" }, { "is_active", "1" }, { "level", "1" }, { "position", "1" } });
            _nextId = 100;
            Route("POST", "/api/xmlrpc/", Handle);
            Start();
        }

        public List<Dictionary<string, object>> Table(string name)
        {
            lock (_tables)
            {
                if (!_tables.TryGetValue(name, out var list)) _tables[name] = list = new List<Dictionary<string, object>>();
                return list;
            }
        }

        private string NextId() => (_nextId++).ToString();

        private static string Now() => DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss");

        /// <summary>Keeps an order as the shop would hold it: lines (sku, qty, price) with their item ids.</summary>
        public Dictionary<string, object> SeedOrder(string incrementId, string status, string email, string updatedAt, params (string sku, int qty, double price)[] lines)
        {
            var order = new Dictionary<string, object>
            {
                { "order_id", NextId() }, { "increment_id", incrementId }, { "status", status }, { "state", status }, { "store_id", "1" },
                { "customer_email", email }, { "customer_is_guest", "1" }, { "created_at", updatedAt }, { "updated_at", updatedAt },
                { "grand_total", lines.Sum(l => l.qty * l.price).ToString(CultureInfo.InvariantCulture) },
                { "billing_address", new Dictionary<string, object> { { "address_type", "billing" }, { "firstname", "Ann" }, { "lastname", "Lee" }, { "city", "Leeds" }, { "postcode", "LS1 1AA" }, { "country_id", "GB" } } },
                { "items", lines.Select(l => (object)new Dictionary<string, object> { { "item_id", NextId() }, { "sku", l.sku }, { "name", l.sku }, { "qty_ordered", l.qty.ToString() }, { "qty_invoiced", "0" }, { "qty_shipped", "0" }, { "qty_refunded", "0" }, { "price", l.price.ToString(CultureInfo.InvariantCulture) } }).ToList() },
                { "status_history", new List<object>() }
            };
            Table("orders").Add(order);
            return order;
        }

        /// <summary>Keeps a record in the table, with the id field given a new id unless set.</summary>
        public Dictionary<string, object> Seed(string table, string idField, Dictionary<string, object> record)
        {
            if (!record.ContainsKey(idField)) record[idField] = NextId();
            if (!record.ContainsKey("created_at")) record["created_at"] = Now();
            if (!record.ContainsKey("updated_at")) record["updated_at"] = record["created_at"];
            Table(table).Add(record);
            return record;
        }

        private StandInResponse Handle(StandInRequest request)
        {
            var call = XElement.Parse(request.Text);
            var method = call.Element("methodName").Value;
            var args = call.Element("params")?.Elements("param").Select(p => XmlRpcValues.Read(p.Element("value"))).ToList() ?? new List<object>();
            string body;
            try
            {
                lock (_tables) body = XmlRpcValues.Response(Dispatch(method, args));
            }
            catch (MagentoFault fault)
            {
                body = XmlRpcValues.Fault(fault.Code, fault.Message);
            }
            return new StandInResponse { Content = Encoding.UTF8.GetBytes(body), ContentType = "text/xml; charset=utf-8" };
        }

        private object Dispatch(string method, List<object> args)
        {
            switch (method)
            {
                case "login":
                    if (XmlRpcValues.Text(args[0]) != _user || XmlRpcValues.Text(args[1]) != _key)
                        throw new MagentoFault(2, "Access denied.");
                    var session = Guid.NewGuid().ToString("N");
                    _sessions.Add(session);
                    return session;
                case "endSession":
                    return _sessions.Remove(XmlRpcValues.Text(args[0]));
                case "call":
                    if (!_sessions.Contains(XmlRpcValues.Text(args[0])))
                        throw new MagentoFault(5, "Session expired. Try to relogin.");
                    var resource = XmlRpcValues.Text(args[1]);
                    Calls.Add(resource);
                    var values = args.Count > 2 && args[2] is List<object> ? (List<object>)args[2] : new List<object>();
                    return Resource(resource, values);
                default:
                    throw new MagentoFault(-32601, "Server error. Requested method " + method + " does not exist.");
            }
        }

        private static object Arg(List<object> args, int index) => index < args.Count ? args[index] : null;

        private static string TextArg(List<object> args, int index) => XmlRpcValues.Text(Arg(args, index));

        private static Dictionary<string, object> Data(List<object> args, int index) => Arg(args, index) as Dictionary<string, object> ?? new Dictionary<string, object>();

        private object Resource(string resource, List<object> args)
        {
            switch (resource)
            {
                case "sales_order.list":
                    return Filter("orders", Data(args, 0)).Select(o => Without(o, "items", "billing_address", "shipping_address", "payment", "status_history")).ToList();
                case "sales_order.info":
                    return Find("orders", "increment_id", TextArg(args, 0), 100, "Requested order not exists.");
                case "sales_order.addComment":
                {
                    var order = Find("orders", "increment_id", TextArg(args, 0), 100, "Requested order not exists.");
                    var status = TextArg(args, 1);
                    if (!string.IsNullOrEmpty(status)) order["status"] = status;
                    ((List<object>)order["status_history"]).Add(new Dictionary<string, object> { { "status", order["status"] }, { "comment", TextArg(args, 2) }, { "is_customer_notified", TextArg(args, 3) }, { "created_at", Now() } });
                    order["updated_at"] = Now();
                    return true;
                }
                case "customer.list":
                    return Filter("customers", Data(args, 0)).ToList();
                case "customer.info":
                    return Find("customers", "customer_id", TextArg(args, 0), 102, "Customer not exists.");
                case "customer.create":
                {
                    var data = Scalars(Data(args, 0));
                    foreach (var required in new[] { "email", "firstname", "lastname" })
                        if (!data.ContainsKey(required) || string.IsNullOrEmpty((string)data[required]))
                            throw new MagentoFault(100, "Invalid customer data. Details in error message. " + required + " is required");
                    if (Table("customers").Any(c => (string)c["email"] == (string)data["email"]))
                        throw new MagentoFault(100, "Invalid customer data. Details in error message. Customer email already exists");
                    data.Remove("customer_id");
                    return long.Parse((string)Seed("customers", "customer_id", data)["customer_id"]);
                }
                case "customer.update":
                    Change(Find("customers", "customer_id", TextArg(args, 0), 102, "Customer not exists."), Scalars(Data(args, 1)), "customer_id");
                    return true;
                case "customer_address.list":
                    return Table("addresses").Where(a => (string)a["customer_id"] == TextArg(args, 0)).ToList();
                case "customer_address.info":
                    return Find("addresses", "customer_address_id", TextArg(args, 0), 102, "Address not exists.");
                case "customer_address.create":
                {
                    var customer = Find("customers", "customer_id", TextArg(args, 0), 101, "Customer not exists.");
                    var data = Scalars(Data(args, 1));
                    data.Remove("customer_address_id");
                    data["customer_id"] = customer["customer_id"];
                    var address = Seed("addresses", "customer_address_id", data);
                    if ((string)data.GetValueOrNull("is_default_billing") == "1") customer["default_billing"] = address["customer_address_id"];
                    if ((string)data.GetValueOrNull("is_default_shipping") == "1") customer["default_shipping"] = address["customer_address_id"];
                    return long.Parse((string)address["customer_address_id"]);
                }
                case "customer_address.update":
                    Change(Find("addresses", "customer_address_id", TextArg(args, 0), 102, "Address not exists."), Scalars(Data(args, 1)), "customer_address_id", "customer_id");
                    return true;
                case "customer_group.list":
                    return Table("groups");
                case "store.list":
                    return Table("stores");
                case "catalog_product.list":
                    return Filter("products", Data(args, 0)).Select(p => Only(p, "product_id", "sku", "name", "set", "type", "category_ids", "website_ids")).ToList();
                case "catalog_product.info":
                {
                    var product = new Dictionary<string, object>(Product(Arg(args, 0)));
                    if (!product.ContainsKey("group_price")) product["group_price"] = new List<object>();
                    return product;
                }
                case "catalog_product.create":
                {
                    var type = TextArg(args, 0);
                    var set = TextArg(args, 1);
                    var sku = TextArg(args, 2);
                    if (string.IsNullOrEmpty(type) || string.IsNullOrEmpty(sku) || !Table("sets").Any(s => (string)s["set_id"] == set))
                        throw new MagentoFault(102, "Invalid data given. Details in error message.");
                    if (Table("products").Any(p => (string)p["sku"] == sku))
                        throw new MagentoFault(102, "Invalid data given. Details in error message. The value of attribute \"SKU\" must be unique");
                    var data = Kept(Data(args, 3));
                    data["type"] = type;
                    data["set"] = set;
                    data["sku"] = sku;
                    data.Remove("product_id");
                    return long.Parse((string)Seed("products", "product_id", data)["product_id"]);
                }
                case "catalog_product.update":
                    Change(Product(Arg(args, 0)), Kept(Data(args, 1)), "product_id");
                    return true;
                case "cataloginventory_stock_item.update":
                {
                    var product = Product(Arg(args, 0));
                    var data = Scalars(Data(args, 1));
                    foreach (var field in new[] { "qty", "is_in_stock" })
                        if (data.ContainsKey(field)) product[field] = data[field];
                    return 1L;
                }
                case "catalog_product_attribute_tier_price.update":
                    Product(Arg(args, 0))["tier_price"] = Kept(new Dictionary<string, object> { { "tier_price", Arg(args, 1) } })["tier_price"];
                    return true;
                case "catalog_product_attribute_media.list":
                    return Media(Product(Arg(args, 0)));
                case "catalog_product_attribute_media.create":
                {
                    var product = Product(Arg(args, 0));
                    var data = Data(args, 1);
                    var file = data.GetValueOrNull("file") as Dictionary<string, object> ?? new Dictionary<string, object>();
                    byte[] content;
                    try { content = Convert.FromBase64String(XmlRpcValues.Text(file.GetValueOrNull("content")) ?? ""); }
                    catch (FormatException) { throw new MagentoFault(102, "Image not exists."); }
                    if (content.Length == 0) throw new MagentoFault(102, "Image not exists.");
                    var name = XmlRpcValues.Text(file.GetValueOrNull("name")) ?? "image";
                    var path = "/" + name[0] + "/" + name[Math.Min(1, name.Length - 1)] + "/" + name + (XmlRpcValues.Text(file.GetValueOrNull("mime")) == "image/png" ? ".png" : ".jpg");
                    var image = Scalars(data);
                    image["file"] = path;
                    image["types"] = data.GetValueOrNull("types") ?? new List<object>();
                    image["size"] = content.Length.ToString();
                    Media(product).Add(image);
                    return path;
                }
                case "catalog_product_attribute_media.update":
                {
                    var image = Media(Product(Arg(args, 0))).OfType<Dictionary<string, object>>().FirstOrDefault(i => (string)i["file"] == TextArg(args, 1))
                        ?? throw new MagentoFault(103, "Requested image not exists in product images' gallery.");
                    var data = Data(args, 2);
                    foreach (var field in Scalars(data)) image[field.Key] = field.Value;
                    if (data.ContainsKey("types")) image["types"] = data["types"];
                    return true;
                }
                case "catalog_product_attribute_set.list":
                    return Table("sets");
                case "catalog_product_attribute.list":
                    if (!Table("sets").Any(s => (string)s["set_id"] == TextArg(args, 0)))
                        throw new MagentoFault(104, "Attribute set not exists.");
                    return Table("attributes").Select(a => new Dictionary<string, object> { { "attribute_id", a["attribute_id"] }, { "code", a["attribute_code"] }, { "type", a.GetValueOrNull("frontend_input") }, { "required", a.GetValueOrNull("is_required") ?? "0" }, { "scope", a.GetValueOrNull("scope") ?? "global" } }).ToList();
                case "catalog_product_attribute.info":
                    return Attribute(TextArg(args, 0));
                case "catalog_product_attribute.options":
                    return ((List<object>)Attribute(TextArg(args, 0))["options"]).ToList();
                case "catalog_product_attribute.create":
                {
                    var data = Kept(Data(args, 0));
                    var code = (string)data.GetValueOrNull("attribute_code");
                    if (string.IsNullOrEmpty(code) || Table("attributes").Any(a => (string)a["attribute_code"] == code))
                        throw new MagentoFault(103, "Attribute code is invalid or already exists.");
                    data.Remove("attribute_id");
                    data["options"] = new List<object>();
                    return long.Parse((string)Seed("attributes", "attribute_id", data)["attribute_id"]);
                }
                case "catalog_product_attribute.update":
                    Change(Attribute(TextArg(args, 0)), Kept(Data(args, 1)), "attribute_id", "attribute_code", "options");
                    return true;
                case "catalog_product_attribute.addOption":
                {
                    var attribute = Attribute(TextArg(args, 0));
                    var labels = Data(args, 1).GetValueOrNull("label") as List<object>;
                    var label = labels?.OfType<Dictionary<string, object>>().Select(l => XmlRpcValues.Text(l.GetValueOrNull("value"))).FirstOrDefault(v => !string.IsNullOrEmpty(v));
                    if (label == null) throw new MagentoFault(107, "Default option value is not defined.");
                    ((List<object>)attribute["options"]).Add(new Dictionary<string, object> { { "value", NextId() }, { "label", label } });
                    return true;
                }
                case "catalog_category.tree":
                    return Tree(Find("categories", "category_id", TextArg(args, 0) ?? "1", 102, "Category not exists."));
                case "catalog_category.info":
                    return Find("categories", "category_id", TextArg(args, 0), 102, "Category not exists.");
                case "catalog_category.create":
                {
                    var parent = Find("categories", "category_id", TextArg(args, 0), 102, "Category not exists.");
                    var data = Kept(Data(args, 1));
                    if (string.IsNullOrEmpty((string)data.GetValueOrNull("name")))
                        throw new MagentoFault(102, "Invalid data given. Details in error message. name is required");
                    data.Remove("category_id");
                    data["parent_id"] = parent["category_id"];
                    data["level"] = (int.Parse((string)parent["level"]) + 1).ToString();
                    return long.Parse((string)Seed("categories", "category_id", data)["category_id"]);
                }
                case "catalog_category.update":
                    Change(Find("categories", "category_id", TextArg(args, 0), 102, "Category not exists."), Kept(Data(args, 1)), "category_id", "parent_id", "level");
                    return true;
                case "catalog_category.move":
                {
                    var category = Find("categories", "category_id", TextArg(args, 0), 102, "Category not exists.");
                    var parent = Find("categories", "category_id", TextArg(args, 1), 102, "Category not exists.");
                    category["parent_id"] = parent["category_id"];
                    category["updated_at"] = Now();
                    return true;
                }
                case "sales_order_invoice.list":
                    return Filter("invoices", Data(args, 0)).Select(i => Without(i, "items")).ToList();
                case "sales_order_invoice.info":
                    return Find("invoices", "increment_id", TextArg(args, 0), 100, "Requested invoice not exists.");
                case "sales_order_invoice.create":
                    return Document("invoices", "qty_invoiced", "qty_ordered", Data(args, 1), Find("orders", "increment_id", TextArg(args, 0), 100, "Requested order not exists."), "Cannot do invoice for order.", "2");
                case "sales_order_creditmemo.list":
                    return Filter("creditmemos", Data(args, 0)).Select(c => Without(c, "items")).ToList();
                case "sales_order_creditmemo.info":
                    return Find("creditmemos", "increment_id", TextArg(args, 0), 100, "Requested credit memo not exists.");
                case "sales_order_creditmemo.create":
                {
                    var order = Find("orders", "increment_id", TextArg(args, 0), 100, "Requested order not exists.");
                    var qtys = new Dictionary<string, object>();
                    foreach (var qty in (Data(args, 1).GetValueOrNull("qtys") as List<object> ?? new List<object>()).OfType<Dictionary<string, object>>())
                        qtys[XmlRpcValues.Text(qty.GetValueOrNull("order_item_id"))] = qty.GetValueOrNull("qty");
                    var memo = Document("creditmemos", "qty_refunded", "qty_invoiced", qtys, order, "Cannot do credit memo for order.", "2");
                    var created = Find("creditmemos", "increment_id", memo, 100, "");
                    if (args.Count > 4 && Equals(Arg(args, 4), true)) created["comment"] = TextArg(args, 2);
                    return memo;
                }
                case "sales_order_shipment.create":
                    return Document("shipments", "qty_shipped", "qty_ordered", Data(args, 1), Find("orders", "increment_id", TextArg(args, 0), 100, "Requested order not exists."), "Cannot do shipment for order.", "1");
                case "sales_order_shipment.addTrack":
                {
                    var shipment = Find("shipments", "increment_id", TextArg(args, 0), 100, "Requested shipment not exists.");
                    var track = new Dictionary<string, object> { { "track_id", NextId() }, { "carrier_code", TextArg(args, 1) }, { "title", TextArg(args, 2) }, { "number", TextArg(args, 3) } };
                    if (!shipment.ContainsKey("tracks")) shipment["tracks"] = new List<object>();
                    ((List<object>)shipment["tracks"]).Add(track);
                    return long.Parse((string)track["track_id"]);
                }
                default:
                    throw new MagentoFault(3, "Invalid api path.");
            }
        }

        /// <summary>
        /// Invoices, refunds or ships order lines: the quantities given per order item id, or all
        /// that is left (the limit field less the done field); nothing left is a fault.
        /// </summary>
        private string Document(string table, string doneField, string limitField, Dictionary<string, object> qtys, Dictionary<string, object> order, string refusal, string state)
        {
            var items = new List<object>();
            foreach (Dictionary<string, object> line in (List<object>)order["items"])
            {
                var left = double.Parse((string)line[limitField], CultureInfo.InvariantCulture) - double.Parse((string)line[doneField], CultureInfo.InvariantCulture);
                var qty = qtys.Count == 0 ? left : qtys.ContainsKey((string)line["item_id"]) ? double.Parse(XmlRpcValues.Text(qtys[(string)line["item_id"]]), CultureInfo.InvariantCulture) : 0;
                if (qty <= 0) continue;
                if (qty > left) throw new MagentoFault(102, "Invalid data given. Details in error message. " + refusal);
                line[doneField] = (double.Parse((string)line[doneField], CultureInfo.InvariantCulture) + qty).ToString(CultureInfo.InvariantCulture);
                items.Add(new Dictionary<string, object> { { "order_item_id", line["item_id"] }, { "sku", line["sku"] }, { "name", line["name"] }, { "qty", qty.ToString(CultureInfo.InvariantCulture) }, { "price", line["price"] } });
            }
            if (items.Count == 0) throw new MagentoFault(103, refusal);
            var incrementId = (Table(table).Count + 100000001).ToString();
            Seed(table, "entity_id", new Dictionary<string, object>
            {
                { "increment_id", incrementId }, { "order_id", order["order_id"] }, { "order_increment_id", order["increment_id"] }, { "state", state }, { "items", items }
            });
            order["updated_at"] = Now();
            return incrementId;
        }

        private IEnumerable<Dictionary<string, object>> Filter(string table, Dictionary<string, object> filters)
        {
            return Table(table).Where(record => filters.All(filter => Matches(record.GetValueOrNull(filter.Key), filter.Value as Dictionary<string, object> ?? new Dictionary<string, object> { { "eq", filter.Value } })));
        }

        private static bool Matches(object value, Dictionary<string, object> conditions)
        {
            var text = XmlRpcValues.Text(value);
            foreach (var condition in conditions)
            {
                var wanted = XmlRpcValues.Text(condition.Value);
                bool ok;
                switch (condition.Key)
                {
                    case "eq": ok = text == wanted; break;
                    case "neq": ok = text != wanted; break;
                    case "like": ok = text != null && text.IndexOf(wanted.Trim('%'), StringComparison.OrdinalIgnoreCase) >= 0; break;
                    case "in": ok = ((List<object>)condition.Value).Select(XmlRpcValues.Text).Contains(text); break;
                    case "nin": ok = !((List<object>)condition.Value).Select(XmlRpcValues.Text).Contains(text); break;
                    case "null": ok = string.IsNullOrEmpty(text) == (wanted == "true" || wanted == "1"); break;
                    case "gt": ok = text != null && Compare(text, wanted) > 0; break;
                    case "lt": ok = text != null && Compare(text, wanted) < 0; break;
                    case "gteq": case "from": ok = text != null && Compare(text, wanted) >= 0; break;
                    case "lteq": case "to": ok = text != null && Compare(text, wanted) <= 0; break;
                    default: throw new MagentoFault(101, "Invalid filters given. Details in error message.");
                }
                if (!ok) return false;
            }
            return true;
        }

        /// <summary>Dates (2024-01-31 09:00:00 or 2024-01-31T09:00:00) and numbers by value, else text.</summary>
        private static int Compare(string a, string b)
        {
            if (DateTime.TryParse(a, CultureInfo.InvariantCulture, DateTimeStyles.None, out var da) && DateTime.TryParse(b, CultureInfo.InvariantCulture, DateTimeStyles.None, out var db))
                return da.CompareTo(db);
            if (double.TryParse(a, NumberStyles.Float, CultureInfo.InvariantCulture, out var na) && double.TryParse(b, NumberStyles.Float, CultureInfo.InvariantCulture, out var nb))
                return na.CompareTo(nb);
            return string.CompareOrdinal(a, b);
        }

        private Dictionary<string, object> Find(string table, string field, string value, int code, string message)
        {
            return Table(table).FirstOrDefault(r => XmlRpcValues.Text(r.GetValueOrNull(field)) == value) ?? throw new MagentoFault(code, message);
        }

        /// <summary>A product by id, or by SKU where no id matches.</summary>
        private Dictionary<string, object> Product(object idOrSku)
        {
            var key = XmlRpcValues.Text(idOrSku);
            return Table("products").FirstOrDefault(p => (string)p["product_id"] == key) ?? Table("products").FirstOrDefault(p => (string)p["sku"] == key)
                ?? throw new MagentoFault(101, "Product not exists.");
        }

        private Dictionary<string, object> Attribute(string idOrCode)
        {
            return Table("attributes").FirstOrDefault(a => (string)a["attribute_id"] == idOrCode || (string)a["attribute_code"] == idOrCode)
                ?? throw new MagentoFault(101, "Requested attribute not found.");
        }

        private static List<object> Media(Dictionary<string, object> product)
        {
            if (!product.ContainsKey("media")) product["media"] = new List<object>();
            return (List<object>)product["media"];
        }

        private Dictionary<string, object> Tree(Dictionary<string, object> category)
        {
            var node = Only(category, "category_id", "parent_id", "name", "is_active", "position", "level");
            node["children"] = Table("categories").Where(c => (string)c["parent_id"] == (string)category["category_id"]).Select(c => (object)Tree(c)).ToList();
            return node;
        }

        private static void Change(Dictionary<string, object> record, Dictionary<string, object> changes, params string[] kept)
        {
            foreach (var change in changes.Where(c => !kept.Contains(c.Key))) record[change.Key] = change.Value;
            record["updated_at"] = Now();
        }

        /// <summary>The times the shop keeps itself, whatever a client sends.</summary>
        private static readonly string[] ServerFields = { "created_at", "updated_at" };

        /// <summary>The scalar fields of a record sent, as text (nested data is not an attribute of the entity).</summary>
        private static Dictionary<string, object> Scalars(Dictionary<string, object> data)
        {
            return data.Where(f => !(f.Value is Dictionary<string, object>) && !(f.Value is List<object>) && f.Value != null && !ServerFields.Contains(f.Key))
                .ToDictionary(f => f.Key, f => (object)XmlRpcValues.Text(f.Value));
        }

        /// <summary>The fields of a record sent, scalars as text and nested data as sent.</summary>
        private static Dictionary<string, object> Kept(Dictionary<string, object> data)
        {
            return data.Where(f => f.Value != null && !ServerFields.Contains(f.Key)).ToDictionary(f => f.Key, f => f.Value is Dictionary<string, object> || f.Value is List<object> ? Texts(f.Value) : XmlRpcValues.Text(f.Value));
        }

        private static object Texts(object value)
        {
            if (value is Dictionary<string, object> fields) return fields.ToDictionary(f => f.Key, f => Texts(f.Value));
            if (value is List<object> items) return items.Select(Texts).ToList();
            return XmlRpcValues.Text(value);
        }

        private static Dictionary<string, object> Without(Dictionary<string, object> record, params string[] fields) => record.Where(f => !fields.Contains(f.Key)).ToDictionary(f => f.Key, f => f.Value);

        private static Dictionary<string, object> Only(Dictionary<string, object> record, params string[] fields) => record.Where(f => fields.Contains(f.Key)).ToDictionary(f => f.Key, f => f.Value);
    }

    internal static class DictionaryExtensions
    {
        public static object GetValueOrNull(this Dictionary<string, object> record, string key) => record.TryGetValue(key, out var value) ? value : null;
    }
}
