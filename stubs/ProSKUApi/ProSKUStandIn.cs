// Stands in for the ProSKU warehouse API of one company at https://api.prosku.com/, for the calls
// the ProSKU connector makes: the connection test, products (one product line a request), orders and
// pre-receipts sent to the warehouse, a product's stock, and the despatch notes, processed receipts,
// stock adjustments and stock changes since a date. It speaks XML, keeps what it is sent and answers
// reads from what it holds; the warehouse's own work (despatching an order, receiving a
// pre-receipt, adjusting stock) is done through its methods, and moves the stock it keeps. Requests
// need the company's reference in the Company-Reference header: the test endpoint answers another
// one with an error status in its body, the others with 401. A record it cannot take is refused
// with a 500 and the reason.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using ApiStandIn;
using Newtonsoft.Json.Linq;

namespace ProSKUApi
{
    public class ProSKUStandIn : StandInServer
    {
        public const string Host = "api.prosku.com";
        private const string TimeFormat = "yyyy-MM-dd HH:mm:ss";

        public string CompanyReference { get; }

        public ProSKUStandIn(string companyReference)
        {
            CompanyReference = companyReference;

            Route("GET", "/test", Test);
            Route("POST", "/products", ImportProducts);
            Route("POST", "/orders", r => Import(r, "order", "orders", "order_reference", "Open"));
            Route("POST", "/pre_receipts", r => Import(r, "pre_receipt", "pre_receipts", "reference", "Expected"));
            Route("GET", "/products/{code}/stock", Stock);
            Route("GET", "/adjustments", r => Since(r, "adjustments", "adjusted_at", true));
            Route("GET", "/stock_changes", r => Since(r, "stock_changes", "changed_at", true));
            Route("GET", "/despatches", r => Since(r, "Despatch_notes", "confirmed_at", false));
            Route("GET", "/receipts/get_processed", r => Since(r, "receipts", "completed_at", false));
            Start(Host);
        }

        #region The warehouse's own work

        /// <summary>Empties the warehouse and forgets the requests.</summary>
        public void Reset()
        {
            Store.Clear();
            lock (Requests) Requests.Clear();
        }

        /// <summary>A product set up in the warehouse, with the stock on hand.</summary>
        public JObject AddProduct(string code, string description, int onHand)
        {
            return Store.Add("products", new JObject { ["product_code"] = code, ["description"] = description, ["on_hand"] = onHand });
        }

        /// <summary>Despatches an open order in full: a confirmed despatch note, and its stock taken off.</summary>
        public JObject Despatch(string orderReference, DateTime confirmedAt)
        {
            var order = Store["orders"].Single(o => (string)o["order_reference"] == orderReference && (string)o["status"] == "Open");
            order["status"] = "Despatched";
            var note = Store.Add("Despatch_notes", new JObject
            {
                ["despatch_number"] = "DN" + order["id"], ["order_reference"] = orderReference, ["confirmed_at"] = Time(confirmedAt),
                ["lines"] = new JArray(order["lines"].Select(l => new JObject { ["product_code"] = l["product_code"], ["quantity"] = l["quantity"] }))
            });
            foreach (var line in note["lines"])
            {
                Move((string)line["product_code"], -(int)line["quantity"], "Despatch", (string)note["despatch_number"], confirmedAt);
            }
            return note;
        }

        /// <summary>Receives an expected pre-receipt, a line at a time from the time given, and puts its stock on hand.</summary>
        public JObject Receive(string reference, DateTime startedAt)
        {
            var preReceipt = Store["pre_receipts"].Single(p => (string)p["reference"] == reference && (string)p["status"] == "Expected");
            preReceipt["status"] = "Processed";
            var receipt = Store.Add("receipts", new JObject
            {
                ["receipt_number"] = "GR" + preReceipt["id"], ["reference"] = reference, ["supplier"] = preReceipt["supplier"],
                ["lines"] = new JArray(preReceipt["lines"].Select((l, i) => new JObject
                {
                    ["product_code"] = l["product_code"], ["quantity"] = l["quantity"], ["completed_at"] = Time(startedAt.AddMinutes(i))
                }))
            });
            foreach (var line in receipt["lines"])
            {
                Move((string)line["product_code"], (int)line["quantity"], "Receipt", (string)receipt["receipt_number"], Parse((string)line["completed_at"]));
            }
            return receipt;
        }

        /// <summary>Corrects the stock of a product by the quantity given (a count, damage, ...).</summary>
        public JObject Adjust(string code, int quantity, string reason, DateTime adjustedAt)
        {
            var adjustment = Store.Add("adjustments", new JObject { ["product_code"] = code, ["quantity"] = quantity, ["reason"] = reason, ["adjusted_at"] = Time(adjustedAt) });
            Move(code, quantity, "Adjustment", reason, adjustedAt);
            return adjustment;
        }

        private void Move(string code, int quantity, string type, string reference, DateTime at)
        {
            var product = Product(code) ?? throw new ArgumentException($"Product '{code}' was not found");
            product["on_hand"] = (int)product["on_hand"] + quantity;
            Store.Add("stock_changes", new JObject { ["product_code"] = code, ["quantity"] = quantity, ["type"] = type, ["reference"] = reference, ["changed_at"] = Time(at) });
        }

        #endregion

        protected override StandInResponse Authenticate(StandInRequest request)
        {
            return request.Path == "/test" || request.Headers["Company-Reference"] == CompanyReference ? null : Refuse(401, "The company reference is not recognised");
        }

        private StandInResponse Test(StandInRequest request)
        {
            return request.Headers["Company-Reference"] == CompanyReference
                ? Answer(new XElement("APIResponse", new XElement("status", "Success")))
                : Answer(new XElement("APIResponse", new XElement("status", "Error"), new XElement("message", $"The company reference '{request.Headers["Company-Reference"]}' is not recognised")));
        }

        private StandInResponse ImportProducts(StandInRequest request)
        {
            var lines = Body(request, "product")?.Element("product_lines")?.Elements("product_line").Select(Fields).ToList();
            if (lines == null || lines.Count == 0) return Refuse(500, "A product needs a product line");
            if (lines.Any(l => string.IsNullOrEmpty((string)l["product_code"]))) return Refuse(500, "product_code is required");
            foreach (var line in lines)
            {
                line.Remove("on_hand");
                var product = Product((string)line["product_code"]);
                if (product == null)
                {
                    line["on_hand"] = 0;
                    Store.Add("products", line);
                }
                else
                {
                    Store.Update(product, line);
                }
            }
            return Answer(new XElement("APIResponse", new XElement("status", "Success"), lines.Select(l => new XElement("product_code", (string)l["product_code"]))));
        }

        /// <summary>An order or pre-receipt: a new reference and lines of known products in whole positive quantities.</summary>
        private StandInResponse Import(StandInRequest request, string root, string list, string key, string status)
        {
            var element = Body(request, root);
            if (element == null) return Refuse(500, $"The request body must be one {root}");
            var record = Fields(element);
            var reference = (string)record[key];
            if (string.IsNullOrEmpty(reference)) return Refuse(500, $"{key} is required");
            if (Store[list].Any(r => (string)r[key] == reference)) return Refuse(500, $"The {root} '{reference}' already exists");
            var lines = record["lines"] as JArray;
            if (lines == null || lines.Count == 0) return Refuse(500, $"The {root} '{reference}' has no lines");
            foreach (var line in lines)
            {
                if (Product((string)line["product_code"]) == null) return Refuse(500, $"Product '{line["product_code"]}' was not found");
                if (!int.TryParse((string)line["quantity"], out var quantity) || quantity <= 0) return Refuse(500, $"The quantity of '{line["product_code"]}' must be a whole number above 0");
                line["quantity"] = quantity;
            }
            record["status"] = status;
            Store.Add(list, record);
            return Answer(new XElement("APIResponse", new XElement("status", "Success"), new XElement("id", (long)record["id"]), new XElement(key, reference)));
        }

        private StandInResponse Stock(StandInRequest request)
        {
            var code = request.Values["code"];
            var product = Product(code);
            if (product == null) return Refuse(404, $"Product '{code}' was not found");
            var allocated = Store["orders"].Where(o => (string)o["status"] == "Open").SelectMany(o => o["lines"]).Where(l => (string)l["product_code"] == code).Sum(l => (int)l["quantity"]);
            return Answer(new XElement("APIResponse",
                new XElement("product_code", code), new XElement("on_hand", (int)product["on_hand"]), new XElement("allocated", allocated), new XElement("available", (int)product["on_hand"] - allocated)));
        }

        /// <summary>
        /// The records of a list whose time (of a line, for a record with lines) is after from_date,
        /// oldest first; with lastChange, followed by the newest time as last_change.
        /// </summary>
        private StandInResponse Since(StandInRequest request, string list, string timeField, bool lastChange)
        {
            if (!DateTime.TryParseExact(request.Query["from_date"], "yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out var from))
            {
                return Refuse(400, "from_date must be given as yyyy/MM/dd HH:mm:ss");
            }
            Func<JObject, DateTime> time = r => Parse((string)(r[timeField] ?? r["lines"].Max(l => (string)l[timeField])));
            var records = Store[list].Where(r => time(r) > from).OrderBy(time).ToList();
            var answer = new XElement("APIResponse", Xml(list, new JArray(records)));
            if (lastChange && records.Count > 0)
            {
                answer.Add(new XElement("last_change", Time(time(records.Last()))));
            }
            return Answer(answer);
        }

        private JObject Product(string code) => Store["products"].FirstOrDefault(p => (string)p["product_code"] == code);

        /// <summary>The root element of an XML body when it has the name given, else null.</summary>
        private static XElement Body(StandInRequest request, string root)
        {
            try
            {
                var element = XDocument.Load(new MemoryStream(request.Body)).Root;
                return element.Name.LocalName == root ? element : null;
            }
            catch (System.Xml.XmlException)
            {
                return null;
            }
        }

        /// <summary>An element's children as fields; one with children of its own is a list (e.g. lines).</summary>
        private static JObject Fields(XElement element)
        {
            var record = new JObject();
            foreach (var child in element.Elements())
            {
                record[child.Name.LocalName] = child.HasElements ? new JArray(child.Elements().Select(Fields)) : (JToken)child.Value;
            }
            return record;
        }

        /// <summary>A value as XML: a list's items are named after it less its final s (lines: line).</summary>
        private static XElement Xml(string name, JToken value)
        {
            switch (value)
            {
                case JObject record: return new XElement(name, record.Properties().Select(p => Xml(p.Name, p.Value)));
                case JArray items: return new XElement(name, items.Select(i => Xml(name.TrimEnd('s'), i)));
                default: return new XElement(name, (string)value);
            }
        }

        private static StandInResponse Answer(XElement body, int status = 200)
        {
            return new StandInResponse
            {
                Status = status,
                Content = Encoding.UTF8.GetBytes(new XDocument(new XDeclaration("1.0", "utf-8", null), body).Declaration + body.ToString()),
                ContentType = "application/xml; charset=utf-8"
            };
        }

        private static StandInResponse Refuse(int status, string message) => Answer(new XElement("APIResponse", new XElement("status", "Error"), new XElement("message", message)), status);

        private static string Time(DateTime time) => time.ToString(TimeFormat, CultureInfo.InvariantCulture);

        private static DateTime Parse(string time) => DateTime.ParseExact(time, TimeFormat, CultureInfo.InvariantCulture);
    }
}
