// Stands in for the Cloud Commerce Pro SOAP services of one brand, served as
// https://api.ccp.quaberia.test/<service>.svc (SOAP 1.1), for the operations the Cloud Commerce Pro
// connector calls: the order service (TestCredentials, Search, getOrderById, getOrderDetailsById),
// the customer service (SetSageAccountID), the order returns service (GetReturns), the transaction
// service (SearchTransactions, LogTransactions), the product service (getProducts, getProductByID,
// getProductByManufacturerSKU, getProductByBarcode, getProductByExternalProductId,
// GetStockLevelsBySKUList, AddProduct, BatchStockUpdates) and the product range service
// (getProductRangeById, addProductRange). Every request carries the brand ID and security hash:
// others are refused (TestCredentials answers false, the other operations an error and an
// authentication fault). The records are kept as the service's XML (a data contract's members, in
// the order the contract writes them): seeded by the test or sent by the connector, and answered
// from there; reads filter them, writes add or change them and give new records their ids.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using ApiStandIn;

namespace CloudCommerceProApi
{
    public class CloudCommerceProStandIn : StandInServer
    {
        public const string Host = "api.ccp.quaberia.test";

        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace Tempuri = "http://tempuri.org/";
        private static readonly XNamespace Ranges = "wcfproductranges.cloudcommercepro.com";

        private readonly Dictionary<string, List<XElement>> _records = new Dictionary<string, List<XElement>>();
        private int _lastId = 5000;

        public int BrandId { get; }
        public string SecurityHash { get; }

        public CloudCommerceProStandIn(int brandId, string securityHash)
        {
            BrandId = brandId;
            SecurityHash = securityHash;
            Route("POST", "/{service}.svc", Operation);
            Start(Host);
        }

        /// <summary>The records of a kind (orders, products, ranges, customers, transactions, returns, stock updates).</summary>
        public List<XElement> this[string kind]
        {
            get
            {
                lock (_records)
                {
                    if (!_records.TryGetValue(kind, out var list)) _records[kind] = list = new List<XElement>();
                    return list;
                }
            }
        }

        /// <summary>Empties every kind of record and forgets the requests.</summary>
        public void Reset()
        {
            lock (_records) _records.Clear();
            lock (Requests) Requests.Clear();
        }

        /// <summary>The operations received, by name, in order.</summary>
        public List<string> Operations
        {
            get
            {
                lock (Requests) return Requests.Select(r => XDocument.Parse(r.Text).Root.Element(Soap + "Body").Elements().First().Name.LocalName).ToList();
            }
        }

        /// <summary>A member's value (the first element of that local name), or null.</summary>
        public static string Value(XElement record, string name) => record?.Elements().FirstOrDefault(e => e.Name.LocalName == name)?.Value;

        private StandInResponse Operation(StandInRequest request)
        {
            var body = XDocument.Parse(request.Text).Root.Element(Soap + "Body").Elements().First();
            var name = body.Name.LocalName;
            var ns = body.Name.Namespace;
            var service = request.Values["service"];
            var action = (request.Headers["SOAPAction"] ?? "").Trim('"');
            if (!action.EndsWith("/" + name))
            {
                return Fault($"The action '{action}' does not name the operation '{name}'.");
            }
            var parameter = body.Elements().FirstOrDefault(e => e.Name.LocalName == "request");
            var content = parameter?.Elements().FirstOrDefault(e => e.Name.LocalName == "Content");
            var signedIn = Value(parameter, "BrandID") == BrandId.ToString(CultureInfo.InvariantCulture) && Value(parameter, "SecurityHash") == SecurityHash;
            Result result;
            if (name == "TestCredentials")
            {
                result = signedIn ? Result.Of(new XText("true")) : new Result { Content = new object[] { new XText("false") }, ErrorLevel = 1, ErrorMessage = "Authentication failed: invalid Brand ID or Security Hash." };
            }
            else if (!signedIn)
            {
                result = Result.Error("Authentication failed: invalid Brand ID or Security Hash.", "InvalidBrandID", "AuthenticationFault");
            }
            else
            {
                switch (service + "/" + name)
                {
                    case "CCPApiOrderService/Search": result = SearchOrders(content); break;
                    case "CCPApiOrderService/getOrderById": result = Find("orders", "ID", content.Value, "order"); break;
                    case "CCPApiOrderService/getOrderDetailsById": result = OrderDetail(content.Value); break;
                    case "CCPApiCustomerService/SetSageAccountID": result = SetSageAccountId(content); break;
                    case "CcpApiOrderReturnsService/GetReturns": result = Result.Of(Between("returns", "ReturnDate", content).Select(r => Copy("OrderReturn", r)).ToArray()); break;
                    case "CcpApiTransactionService/SearchTransactions": result = SearchTransactions(content); break;
                    case "CcpApiTransactionService/LogTransactions": result = LogTransactions(content); break;
                    case "CCPAPIProductsService/getProducts": result = Products(content); break;
                    case "CCPAPIProductsService/getProductByID": result = Find("products", "ID", content.Value, "product"); break;
                    case "CCPAPIProductsService/getProductByManufacturerSKU": result = Match("products", "ManufacturerSKU", content.Value, "product"); break;
                    case "CCPAPIProductsService/getProductByBarcode": result = Match("products", "BarCodeNumber", content.Value, "product"); break;
                    case "CCPAPIProductsService/getProductByExternalProductId": result = Match("products", "ExternalProductId", content.Value, "product"); break;
                    case "CCPAPIProductsService/GetStockLevelsBySKUList": result = StockLevels(content); break;
                    case "CCPAPIProductsService/AddProduct": result = AddProduct(content); break;
                    case "CCPAPIProductsService/BatchStockUpdates": result = BatchStockUpdates(content); break;
                    case "CCPProductRanges/getProductRangeById": result = Find("ranges", "ID", content.Value, "product range"); break;
                    case "CCPProductRanges/addProductRange": result = AddProductRange(content); break;
                    default: return Fault($"The operation '{service}/{name}' is not served.");
                }
            }
            return Envelope(new XElement(ns + (name + "Response"), result.Write(ns + (name + "Result"), ns)));
        }

        #region Orders and customers

        private Result SearchOrders(XElement query)
        {
            var statuses = query.Elements().FirstOrDefault(e => e.Name.LocalName == "CustomerOrderStatusTypes")?.Elements().Select(e => e.Value).ToList() ?? new List<string>();
            var take = int.TryParse(Value(query, "Take"), out var t) && t > 0 ? t : int.MaxValue;
            var orders = Between("orders", "OrderReceivedDate", query)
                .Where(o => statuses.Count == 0 || statuses.Contains(Value(o, "Status"), StringComparer.OrdinalIgnoreCase))
                .Take(take)
                .Select(o => Copy("APIOrder", o));
            return Result.Of(new XElement(Tempuri + "orders", orders));
        }

        /// <summary>The detail of a known order (the service's OrderDetail, none of whose members the connector reads).</summary>
        private Result OrderDetail(string orderId)
        {
            return this["orders"].Any(o => Value(o, "ID") == orderId) ? Result.Of() : Result.Error($"The order {orderId} was not found.", "ObjectNotFound", "ValidationFault");
        }

        private Result SetSageAccountId(XElement content)
        {
            var customer = this["customers"].FirstOrDefault(c => Value(c, "ID") == Value(content, "CustomerID"));
            if (customer == null)
            {
                return Result.Error($"The customer {Value(content, "CustomerID")} was not found.", "ObjectNotFound", "ValidationFault");
            }
            Set(customer, "SageAccountID", Value(content, "SageAccountID"));
            return Result.Of(Copy("Content", customer).Elements().ToArray());
        }

        #endregion

        #region Transactions

        private Result SearchTransactions(XElement query)
        {
            var types = query.Elements().FirstOrDefault(e => e.Name.LocalName == "transactionTypes")?.Elements().Select(e => e.Value).ToList() ?? new List<string>();
            var found = Between("transactions", "Date", query).Where(w => types.Contains(Value(w, "transactionType")));
            return Result.Of(new XElement(Tempuri + "transactions", found.Select(w => Copy("TransactionWrapper", w))));
        }

        /// <summary>
        /// Sets the accounting references of each financial sent (by its ID) on the transaction that
        /// holds it, and answers the transactions as they now are.
        /// </summary>
        private Result LogTransactions(XElement content)
        {
            var logged = new List<XElement>();
            foreach (var wrapper in content.Elements())
            {
                foreach (var financial in wrapper.Elements().Where(e => e.HasElements && (Value(e, "ID") ?? "0") != "0"))
                {
                    var kept = this["transactions"].Select(w => w.Elements().FirstOrDefault(e => e.Name.LocalName == financial.Name.LocalName))
                        .FirstOrDefault(f => f != null && Value(f, "ID") == Value(financial, "ID"));
                    if (kept == null)
                    {
                        return Result.Error($"The {financial.Name.LocalName} {Value(financial, "ID")} was not found.", "ObjectNotFound", "ValidationFault");
                    }
                    foreach (var reference in new[] { "AccountingPrimaryReference", "AccountingSecondaryReference" })
                    {
                        if (!string.IsNullOrEmpty(Value(financial, reference))) Set(kept, reference, Value(financial, reference));
                    }
                    logged.Add(kept.Parent);
                }
            }
            return Result.Of(logged.Distinct().Select(w => Copy("TransactionWrapper", w)).ToArray());
        }

        #endregion

        #region Products and ranges

        private Result Products(XElement content)
        {
            var start = int.TryParse(Value(content, "Start"), out var s) ? s : 0;
            var end = int.TryParse(Value(content, "End"), out var e) && e > 0 ? e : int.MaxValue;
            var products = this["products"];
            return Result.Of(
                new XElement(Tempuri + "TotalCount", products.Count),
                new XElement(Tempuri + "products", products.Skip(start).Take(end - start).Select(p => Copy("APIProduct", p))));
        }

        private Result StockLevels(XElement skus)
        {
            var levels = skus.Elements().Select(sku => this["products"].FirstOrDefault(p => Value(p, "ManufacturerSKU") == sku.Value)).Where(p => p != null)
                .Select(p => new XElement(Tempuri + "APIProductStockLevel",
                    new XElement(Tempuri + "ProductID", Value(p, "ID")),
                    new XElement(Tempuri + "ProductName", Value(p, "Name")),
                    new XElement(Tempuri + "SKU", Value(p, "ManufacturerSKU")),
                    new XElement(Tempuri + "StockLevel", Value(p, "StockLevel") ?? "0")));
            return Result.Of(levels.ToArray());
        }

        /// <summary>
        /// Adds a product with a new ID, or changes the product of the ID it carries; a product needs a
        /// name, and a new one an SKU no other product has; a change sets each member sent.
        /// </summary>
        private Result AddProduct(XElement product)
        {
            var sku = Value(product, "ManufacturerSKU");
            if (string.IsNullOrEmpty(Value(product, "Name")) || string.IsNullOrEmpty(sku))
            {
                return Result.Error("A product needs a Name and a ManufacturerSKU.", "MissingRequiredData", "ValidationFault");
            }
            var existing = this["products"].FindIndex(p => Value(p, "ID") == (Value(product, "ID") ?? "0"));
            if (existing >= 0)
            {
                foreach (var member in product.Elements())
                {
                    Set(this["products"][existing], member.Name.LocalName, member.Value);
                }
                return Result.Of(new XText(Value(product, "ID")));
            }
            if (this["products"].Any(p => Value(p, "ManufacturerSKU") == sku))
            {
                return Result.Error($"A product with the SKU {sku} already exists.", "RecordAlreadyExists", "ValidationFault");
            }
            var id = NextId();
            var kept = Copy("APIProduct", product);
            Set(kept, "ID", id.ToString(CultureInfo.InvariantCulture));
            this["products"].Add(kept);
            return Result.Of(new XText(id.ToString(CultureInfo.InvariantCulture)));
        }

        /// <summary>Applies each stock update to the product of its ID (or SKU, or barcode) and keeps the update.</summary>
        private Result BatchStockUpdates(XElement content)
        {
            var updates = content.Elements().FirstOrDefault(e => e.Name.LocalName == "StockUpdates")?.Elements().ToList() ?? new List<XElement>();
            foreach (var update in updates)
            {
                var product = this["products"].FirstOrDefault(p => Value(p, "ID") == Value(update, "ProductID"))
                    ?? this["products"].FirstOrDefault(p => !string.IsNullOrEmpty(Value(update, "SKU")) && Value(p, "ManufacturerSKU") == Value(update, "SKU"))
                    ?? this["products"].FirstOrDefault(p => !string.IsNullOrEmpty(Value(update, "Barcode")) && Value(p, "BarCodeNumber") == Value(update, "Barcode"));
                if (product == null)
                {
                    return Result.Error($"The product {Value(update, "ProductID") ?? Value(update, "SKU")} was not found.", "ObjectNotFound", "ValidationFault");
                }
                if (Value(update, "UpdateRealStock") == "true") Set(product, "StockLevel", Value(update, "StockQuantity") ?? "0");
                if (Value(update, "UpdatePseudoStock") == "true") Set(product, "ChannelPseudoStockLevel", Value(update, "PseudoStockLevel") ?? "0");
                this["stock updates"].Add(new XElement(update));
            }
            return Result.Of(new XText("true"));
        }

        /// <summary>Adds a product range (sent in the range service's XML) with a new ID.</summary>
        private Result AddProductRange(XElement range)
        {
            if (string.IsNullOrEmpty(Value(range, "Name")))
            {
                return Result.Error("A product range needs a Name.", "MissingRequiredData", "ValidationFault");
            }
            var kept = new XElement(Ranges + "APIProductRange", range.Elements());
            Set(kept, "ID", NextId().ToString(CultureInfo.InvariantCulture));
            this["ranges"].Add(kept);
            return Result.Of(kept.Elements().ToArray());
        }

        #endregion

        #region Helpers

        private int NextId() => System.Threading.Interlocked.Increment(ref _lastId);

        private Result Find(string kind, string member, string value, string what)
        {
            var record = this[kind].FirstOrDefault(r => Value(r, member) == value);
            return record == null ? Result.Error($"The {what} {value} was not found.", "ObjectNotFound", "ValidationFault") : Result.Of(record.Elements().ToArray());
        }

        /// <summary>The record whose member has the value, or an empty record (ID 0) when none has: a search that finds nothing.</summary>
        private Result Match(string kind, string member, string value, string what)
        {
            var record = this[kind].FirstOrDefault(r => Value(r, member) == value);
            return record == null ? Result.Of() : Result.Of(record.Elements().ToArray());
        }

        /// <summary>The records whose date member lies within the query's StartDate and EndDate (each bound given).</summary>
        private IEnumerable<XElement> Between(string kind, string dateMember, XElement query)
        {
            var start = Date(Value(query, "StartDate"));
            var end = Date(Value(query, "EndDate"));
            return this[kind].Where(r =>
            {
                var date = Date(Value(r, dateMember));
                return (start == null || date >= start) && (end == null || date <= end);
            }).ToList();
        }

        /// <summary>A date as the service compares it (UTC); a missing or minimum date is no bound.</summary>
        private static DateTime? Date(string value)
        {
            if (string.IsNullOrEmpty(value) || !DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out var date) || date == DateTime.MinValue) return null;
            return date.Kind == DateTimeKind.Unspecified ? DateTime.SpecifyKind(date, DateTimeKind.Utc) : date.ToUniversalTime();
        }

        /// <summary>A copy of a record under an element name of the service's namespace.</summary>
        private static XElement Copy(string name, XElement record) => new XElement(record.Name.Namespace + name, record.Attributes().Where(a => a.IsNamespaceDeclaration), record.Elements());

        /// <summary>
        /// Sets a member, adding it where the contract writes it: the contracts' members follow in
        /// ordinal order of their names.
        /// </summary>
        private static void Set(XElement record, string name, string value)
        {
            var member = record.Elements().FirstOrDefault(e => e.Name.LocalName == name);
            if (member != null)
            {
                member.RemoveAttributes();
                member.Value = value ?? "";
                return;
            }
            member = new XElement(record.Name.Namespace + name, value);
            var after = record.Elements().FirstOrDefault(e => string.CompareOrdinal(e.Name.LocalName, name) > 0);
            if (after != null) after.AddBeforeSelf(member); else record.Add(member);
        }

        private StandInResponse Fault(string message)
        {
            return Envelope(new XElement(Soap + "Fault", new XElement("faultcode", "s:Client"), new XElement("faultstring", message)), 500);
        }

        private static StandInResponse Envelope(XElement body, int status = 200)
        {
            var envelope = new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "s", Soap), new XElement(Soap + "Body", body));
            return new StandInResponse { Status = status, Content = System.Text.Encoding.UTF8.GetBytes(envelope.ToString(SaveOptions.DisableFormatting)), ContentType = "text/xml; charset=utf-8" };
        }

        /// <summary>
        /// A service response (ResponseObjectOf...): its content, and the error level, message,
        /// faults and success flag, in the order the response contract writes them.
        /// </summary>
        private class Result
        {
            public object[] Content;
            public int ErrorLevel;
            public string ErrorMessage;
            public XElement[] Faults = new XElement[0];

            public static Result Of(params object[] content) => new Result { Content = content };

            public static Result Error(string message, string errorCode, string faultType)
            {
                return new Result
                {
                    ErrorLevel = 1,
                    ErrorMessage = message,
                    Faults = new[]
                    {
                        new XElement(Tempuri + "ApiFault",
                            new XElement(Tempuri + "Detail", message),
                            new XElement(Tempuri + "ErrorCode", 1),
                            new XElement(Tempuri + "FaultType", faultType),
                            new XElement(Tempuri + "Message", message),
                            new XElement(Tempuri + "ccpApiErrorCodeType", errorCode))
                    }
                };
            }

            public XElement Write(XName name, XNamespace ns)
            {
                var result = new XElement(name);
                if (Content != null)
                {
                    result.Add(new XElement(ns + "Content", Content.Select(c => c is XElement e && e.Name.Namespace != ns && ns == Ranges ? new XElement(Ranges + e.Name.LocalName, e.Attributes(), e.Nodes()) : c)));
                }
                if (ErrorLevel != 0) result.Add(new XElement(ns + "ErrorLevel", ErrorLevel));
                if (ErrorMessage != null) result.Add(new XElement(ns + "ErrorMessage", ErrorMessage));
                if (Faults.Length > 0 && ns != Ranges) result.Add(new XElement(ns + "Errors", Faults));
                result.Add(new XElement(ns + "Success", Content != null && ErrorMessage == null ? "true" : "false"));
                return result;
            }
        }

        #endregion
    }
}
