// Stands in for the Workbook web API of one company, for the calls the Workbook connector makes. A
// session starts with a hello (the client names its user and gets a number, with the session in the
// ss-id and ss-pid cookies) and is signed in by a handshake that proves the password: the SHA-256
// hex of the password's SHA-256 hex followed by that number. Every other call needs a signed-in,
// unexpired session, or gets 401. It keeps expense entries with their employee creditors and
// currencies, job invoices with their lines, debtors, activities and departments, and supplier
// (vendor) invoices as vouchers with their detail lines; it answers reads from them, creates and
// patches vouchers and lines, and marks invoices paid. Errors come back as a ResponseStatus with an
// error code and message.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using ApiStandIn;
using Newtonsoft.Json.Linq;

namespace WorkbookApi
{
    public class WorkbookStandIn : StandInServer
    {
        private class Session
        {
            public string User;
            public int Hello;
            public bool SignedIn;
            public DateTime Expires;
        }

        private readonly Dictionary<string, Session> _sessions = new Dictionary<string, Session>();
        private readonly Random _random = new Random();

        public string Username { get; }
        public string Password { get; }

        /// <summary>How long a session lasts after its handshake.</summary>
        public TimeSpan SessionLifetime { get; set; } = TimeSpan.FromMinutes(20);

        public WorkbookStandIn(string username, string password)
        {
            Username = username;
            Password = password;

            Route("POST", "/api/auth/hello", Hello);
            Route("POST", "/api/auth/handshake", Handshake);

            Route("GET", "/api/personalexpense/expenseentries", r => List(Store["expenses"], "ApprovalStatus", r.Query["StatusId"]));
            Route("GET", "/api/personalexpense/ExpenseEntry/EmployeeCreditors/{id}", r => StandInResponse.Json(new JArray(Store["employee_creditors"].Where(c => (string)c["EmployeeId"] == r.Values["id"]))));
            Route("GET", "/api/core/currency/{id}", r => Read("currencies", r.Values["id"], "Currency"));

            Route("GET", "/api/job/invoices", r => List(Store["invoices"], "Stat", r.Query["Status"]));
            Route("GET", "/api/invoice/{id}/lines", r => Find("invoices", r.Values["id"]) == null ? NotFound("Invoice", r.Values["id"]) : StandInResponse.Json(new JArray(Lines(r.Values["id"]))));
            Route("GET", "/api/finance/debtor/{id}", r => Read("debtors", r.Values["id"], "Debtor"));
            Route("GET", "/api/core/activity/{id}", r => Read("activities", r.Values["id"], "Activity"));
            Route("GET", "/api/integration/sage50/invoice/{id}/line/externalreference", Departments);
            Route("GET", "/api/json/reply/InvoicePaymentStatusRequest", PaymentStatus);
            Route("POST", "/api/job/invoice/{id}/change/paymentstatus", MarkPaid);

            Route("PUT", "/api/finance/vendorinvoice", CreateVendorInvoice);
            Route("GET", "/api/finance/voucher/{id}/details", r => Find("vouchers", r.Values["id"]) == null ? NotFound("Voucher", r.Values["id"]) : StandInResponse.Json(new JArray(Details(r.Values["id"]))));
            Route("PATCH", "/api/finance/voucher/detail", PatchDetail);
            Route("PUT", "/api/finance/creditorinvoice/{id}/line", AddLine);
            Start();
        }

        #region Seeding

        /// <summary>Empties the company and ends every session.</summary>
        public void Reset()
        {
            Store.Clear();
            lock (Requests) Requests.Clear();
            lock (_sessions) _sessions.Clear();
            SessionLifetime = TimeSpan.FromMinutes(20);
        }

        /// <summary>Adds a record to a list, with an Id of its own unless it has one.</summary>
        public JObject Add(string list, object record)
        {
            var json = JObject.FromObject(record);
            if (json["Id"] == null) json["Id"] = Store.NextId();
            Store[list].Add(json);
            return json;
        }

        /// <summary>The detail lines of a voucher, in the order they were added.</summary>
        public List<JObject> Details(string voucherId) => Store["voucher_lines"].Where(l => (string)l["VoucherId"] == voucherId).ToList();

        #endregion

        #region Sessions

        private StandInResponse Hello(StandInRequest request)
        {
            var user = (string)request.Json()?["Username"];
            if (string.IsNullOrEmpty(user))
            {
                return Error(400, "ValidationException", "Username is required.");
            }
            string id = Guid.NewGuid().ToString("N"), pid = Guid.NewGuid().ToString("N");
            var session = new Session { User = user, Expires = DateTime.UtcNow.AddMinutes(5) };
            lock (_sessions)
            {
                session.Hello = _random.Next(1, int.MaxValue);
                _sessions[id] = session;
            }
            var response = new StandInResponse { Content = Encoding.UTF8.GetBytes(session.Hello.ToString()), ContentType = "text/plain; charset=utf-8" };
            response.Headers["Set-Cookie"] = $"ss-id={id}; path=/, ss-pid={pid}; path=/";
            return response;
        }

        private StandInResponse Handshake(StandInRequest request)
        {
            var session = SessionOf(request);
            var body = request.Json();
            if (session == null || session.SignedIn || session.Expires < DateTime.UtcNow)
            {
                return Error(401, "Unauthorized", "No hello has been made for this session.");
            }
            lock (_sessions)
            {
                var proof = Sha256Hex(Sha256Hex(Password) + session.Hello);
                // A hello number proves one handshake only.
                session.Hello = 0;
                if ((string)body?["Username"] != session.User || session.User != Username || (string)body["Password"] != proof)
                {
                    return Error(401, "Unauthorized", "Invalid UserName or Password");
                }
                session.SignedIn = true;
                session.Expires = DateTime.UtcNow + SessionLifetime;
            }
            return StandInResponse.Json(new JObject { ["UserName"] = session.User });
        }

        protected override StandInResponse Authenticate(StandInRequest request)
        {
            if (request.Path.StartsWith("/api/auth/"))
            {
                return null;
            }
            var session = SessionOf(request);
            if (session == null || !session.SignedIn)
            {
                return Error(401, "Unauthorized", "You are not signed in.");
            }
            return session.Expires <= DateTime.UtcNow ? Error(401, "Unauthorized", "The session has expired.") : null;
        }

        private Session SessionOf(StandInRequest request)
        {
            var cookie = (request.Headers["Cookie"] ?? "").Split(';', ',').Select(c => c.Trim()).FirstOrDefault(c => c.StartsWith("ss-id="));
            lock (_sessions)
            {
                return cookie != null && _sessions.TryGetValue(cookie.Substring(6), out var session) ? session : null;
            }
        }

        private static string Sha256Hex(string text)
        {
            using (var sha = SHA256.Create())
            {
                return string.Concat(sha.ComputeHash(Encoding.UTF8.GetBytes(text)).Select(b => b.ToString("x2")));
            }
        }

        #endregion

        #region Reads

        private JObject Find(string list, string id) => Store[list].FirstOrDefault(r => (string)r["Id"] == id);

        private StandInResponse Read(string list, string id, string what) => Find(list, id) is JObject record ? StandInResponse.Json(record) : NotFound(what, id);

        /// <summary>The records whose status field holds the status asked for.</summary>
        private StandInResponse List(List<JObject> records, string field, string status)
        {
            if (!int.TryParse(status, out var value))
            {
                return Error(400, "ValidationException", $"'{status}' is not a valid status.");
            }
            return StandInResponse.Json(new JArray(records.Where(r => (int?)r[field] == value)));
        }

        private IEnumerable<JObject> Lines(string invoiceId) => Store["invoice_lines"].Where(l => (string)l["InvoiceId"] == invoiceId);

        /// <summary>The departments of an invoice line: those of the invoice that the line's activity is booked to.</summary>
        private StandInResponse Departments(StandInRequest request)
        {
            var invoiceId = request.Values["id"];
            var line = Lines(invoiceId).FirstOrDefault(l => (string)l["Id"] == request.Query["LineId"]);
            if (line == null)
            {
                return NotFound("Invoice line", request.Query["LineId"]);
            }
            return StandInResponse.Json(new JArray(Store["departments"].Where(d => (string)d["InvoiceId"] == invoiceId && (string)d["ActivityId"] == (string)line["ActivityId"])));
        }

        private StandInResponse PaymentStatus(StandInRequest request)
        {
            var invoice = Find("invoices", request.Query["Id"]);
            if (invoice == null)
            {
                return NotFound("Invoice", request.Query["Id"]);
            }
            return StandInResponse.Json(new JObject { ["Id"] = invoice["Id"], ["PaymentStatusId"] = invoice["PaymentStatusId"], ["PaymentStatusText"] = invoice["PaymentStatusText"] });
        }

        #endregion

        #region Writes

        /// <summary>An invoice that is finalised and not yet paid (payment status 40 or 50) becomes paid (70).</summary>
        private StandInResponse MarkPaid(StandInRequest request)
        {
            var invoice = Find("invoices", request.Values["id"]);
            if (invoice == null)
            {
                return NotFound("Invoice", request.Values["id"]);
            }
            var status = (int?)invoice["PaymentStatusId"];
            if (status != 40 && status != 50)
            {
                return Error(400, "InvalidPaymentStatus", $"The payment status of invoice {invoice["Id"]} cannot be changed to paid.");
            }
            invoice["PaymentStatusId"] = 70;
            invoice["PaymentStatusText"] = "Paid";
            invoice["UpdateDate"] = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss");
            return StandInResponse.Json(invoice);
        }

        /// <summary>
        /// Creates a supplier invoice for a known creditor, with a number that creditor has not used,
        /// and its first detail line (the first line sent, or one for the total when none is sent).
        /// </summary>
        private StandInResponse CreateVendorInvoice(StandInRequest request)
        {
            var invoice = (JObject)request.Json();
            var number = (string)invoice["InvoiceNumber"];
            var creditor = (string)invoice["CreditorId"];
            if (string.IsNullOrEmpty(number))
            {
                return Error(400, "ValidationException", "InvoiceNumber is required.");
            }
            if (Find("creditors", creditor) == null)
            {
                return NotFound("Creditor", creditor);
            }
            if (Store["vouchers"].Any(v => (string)v["CreditorId"] == creditor && (string)v["InvoiceNumber"] == number))
            {
                return Error(400, "ValidationException", $"Invoice {number} of creditor {creditor} already exists.");
            }
            var lines = invoice["CreditorInvoiceLines"] as JArray;
            invoice.Remove("CreditorInvoiceLines");
            invoice["Id"] = Store.NextId();
            Store["vouchers"].Add(invoice);
            var first = lines?.FirstOrDefault() as JObject ?? new JObject { ["NetCurrencyAmount"] = invoice["TotalCurrencyAmount"] };
            AddDetail((string)invoice["Id"], first);
            return StandInResponse.Json(invoice);
        }

        private StandInResponse AddLine(StandInRequest request)
        {
            var voucherId = request.Values["id"];
            if (Find("vouchers", voucherId) == null)
            {
                return NotFound("Creditor invoice", voucherId);
            }
            return StandInResponse.Json(AddDetail(voucherId, (JObject)request.Json()));
        }

        private JObject AddDetail(string voucherId, JObject line)
        {
            line = (JObject)line.DeepClone();
            line["Id"] = Store.NextId();
            line["VoucherId"] = long.Parse(voucherId);
            Store["voucher_lines"].Add(line);
            return line;
        }

        /// <summary>Sets each field of {"Patch": {...}} (except the Id) on the detail line with that Id.</summary>
        private StandInResponse PatchDetail(StandInRequest request)
        {
            var patch = request.Json()?["Patch"] as JObject;
            var line = patch == null ? null : Store["voucher_lines"].FirstOrDefault(l => (string)l["Id"] == (string)patch["Id"]);
            if (line == null)
            {
                return NotFound("Voucher detail", (string)patch?["Id"]);
            }
            foreach (var field in patch.Properties().Where(p => p.Name != "Id"))
            {
                line[field.Name] = field.Value.DeepClone();
            }
            return StandInResponse.Json(line);
        }

        #endregion

        private static StandInResponse NotFound(string what, string id) => Error(404, "NotFound", $"{what} {id} was not found.");

        private static StandInResponse Error(int status, string code, string message)
        {
            return StandInResponse.Json(new JObject { ["ResponseStatus"] = new JObject { ["ErrorCode"] = code, ["Message"] = message, ["Errors"] = new JArray() } }, status);
        }
    }
}
