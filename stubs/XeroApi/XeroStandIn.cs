// Stands in for the Xero accounting API of one organisation at https://api.xero.com/api.xro/2.0/
// and Xero's token endpoint at https://identity.xero.com/connect/token, for the calls the Xero
// connector makes: reading the lists (where expressions, pages, modified-since, archived
// contacts), creating and updating contacts, items, invoices, credit notes and purchase orders,
// payments, allocations of credit notes and overpayments, and the chart-of-accounts setup. It
// keeps what it is sent, works out totals, amounts due and remaining credit as Xero does, and
// refuses records Xero would refuse, with the reasons. It hands out access tokens for the client
// and refresh token it is started with, replacing the refresh token at each renewal, and refuses
// a wrong or expired access token. Its sign-in page (https://login.xero.com/identity/connect/authorize)
// sends the browser back with a code, which the token endpoint takes once, for the same redirect
// address, for new tokens; its connections (https://api.xero.com/connections) list its organisation.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using ApiStandIn;
using Newtonsoft.Json.Linq;

namespace XeroApi
{
    public class XeroStandIn : StandInServer
    {
        public const string ApiHost = "api.xero.com";
        public const string IdentityHost = "identity.xero.com";
        public const string SignInHost = "login.xero.com";
        private const string ApiPath = "/api.xro/2.0/";
        private const int PageSize = 100;

        /// <summary>The lists served, with the name of their id and of the other field a record is found by.</summary>
        private static readonly Dictionary<string, (string Id, string Key)> Lists = new Dictionary<string, (string, string)>
        {
            ["Accounts"] = ("AccountID", "Code"),
            ["Contacts"] = ("ContactID", "ContactNumber"),
            ["CreditNotes"] = ("CreditNoteID", "CreditNoteNumber"),
            ["Invoices"] = ("InvoiceID", "InvoiceNumber"),
            ["Items"] = ("ItemID", "Code"),
            ["Overpayments"] = ("OverpaymentID", null),
            ["Payments"] = ("PaymentID", null),
            ["PurchaseOrders"] = ("PurchaseOrderID", "PurchaseOrderNumber"),
            ["RepeatingInvoices"] = ("RepeatingInvoiceID", null),
            ["TaxRates"] = ("TaxType", "TaxType")
        };

        /// <summary>What Xero works out itself and never takes from a request.</summary>
        private static readonly string[] Computed = { "StatusAttributeString", "ValidationErrors", "UpdatedDateUTC", "SubTotal", "Total", "AmountDue", "AmountPaid", "AmountCredited", "RemainingCredit", "Balances", "Allocations" };

        private readonly HashSet<string> _refreshTokens = new HashSet<string>();
        private readonly Dictionary<string, DateTime> _accessTokens = new Dictionary<string, DateTime>();

        public string ClientId { get; }
        public string ClientSecret { get; }
        public string TenantId { get; }

        /// <summary>The refresh token a sign-in gave last; every other one is refused.</summary>
        public string RefreshToken { get; private set; }

        public XeroStandIn(string clientId, string clientSecret, string tenantId, string organisationName)
        {
            ClientId = clientId;
            ClientSecret = clientSecret;
            TenantId = tenantId;
            Store["Organisation"].Add(new JObject { ["OrganisationID"] = tenantId, ["Name"] = organisationName, ["LegalName"] = organisationName + " Ltd", ["BaseCurrency"] = "GBP", ["CountryCode"] = "GB", ["OrganisationType"] = "COMPANY" });
            SignIn();

            SignInPage("/identity/connect/authorize");
            Route("POST", "/connect/token", Token);
            Route("GET", "/connections", r => StandInResponse.Json(new JArray(Store["Organisation"].Select(o => new JObject { ["id"] = o["OrganisationID"], ["tenantId"] = o["OrganisationID"], ["tenantType"] = "ORGANISATION", ["tenantName"] = o["Name"] }))));
            Route("GET", ApiPath + "Organisation", r => Answer("Organisations", Store["Organisation"]));
            Route("GET", ApiPath + "organisation", r => Answer("Organisations", Store["Organisation"]));
            Route("PUT", ApiPath + "Setup", r => Setup((JObject)r.Json(), false));
            Route("POST", ApiPath + "Setup", r => Setup((JObject)r.Json(), true));
            Route("PUT", ApiPath + "CreditNotes/{id}/Allocations", r => Allocate("CreditNotes", r.Values["id"], (JObject)r.Json()));
            Route("PUT", ApiPath + "Overpayments/{id}/Allocations", r => Allocate("Overpayments", r.Values["id"], (JObject)r.Json()));
            Route("GET", ApiPath + "{list}", r => Lists.ContainsKey(r.Values["list"]) ? List(r.Values["list"], r) : NotFound());
            Route("POST", ApiPath + "{list}", r => Lists.ContainsKey(r.Values["list"]) ? Save(r.Values["list"], r, false) : NotFound());
            Route("PUT", ApiPath + "{list}", r => Lists.ContainsKey(r.Values["list"]) ? Save(r.Values["list"], r, true) : NotFound());
            Start(ApiHost, IdentityHost, SignInHost);
        }

        #region Seeding

        /// <summary>Empties the organisation (keeping its details) and forgets the requests.</summary>
        public void Reset()
        {
            foreach (var list in Lists.Keys.Concat(new[] { "Allocations" }))
            {
                Store[list].Clear();
            }
            lock (Requests) Requests.Clear();
        }

        /// <summary>A finished sign-in: a new refresh token, which the connection then holds.</summary>
        public string SignIn()
        {
            lock (_refreshTokens)
            {
                RefreshToken = "refresh-" + Guid.NewGuid().ToString("N");
                _refreshTokens.Add(RefreshToken);
                return RefreshToken;
            }
        }

        /// <summary>Adds a record as Xero's own screens would (amounts worked out), e.g. Add("Invoices", new { Type = "ACCREC", ... }).</summary>
        public JObject Add(string list, object record)
        {
            var json = JObject.FromObject(record);
            var errors = new List<string>();
            var saved = Apply(list, json, Find(list, json), errors);
            if (errors.Count > 0) throw new ArgumentException(string.Join(", ", errors));
            if (json["UpdatedDateUTC"] != null) saved["UpdatedDateUTC"] = json["UpdatedDateUTC"];
            return saved;
        }

        public JObject Find(string list, string idOrKey) => Store[list].FirstOrDefault(r => (string)r[Lists[list].Id] == idOrKey || (Lists[list].Key != null && (string)r[Lists[list].Key] == idOrKey));

        #endregion

        #region Authentication

        private StandInResponse Token(StandInRequest request)
        {
            var basic = (request.Headers["Authorization"] ?? "").StartsWith("Basic ") ? Encoding.UTF8.GetString(Convert.FromBase64String(request.Headers["Authorization"].Substring(6))) : "";
            if (basic != ClientId + ":" + ClientSecret)
            {
                return StandInResponse.Json(new JObject { ["error"] = "invalid_client" }, 400);
            }
            var form = request.Text.Split('&').Select(p => p.Split('=')).ToDictionary(p => p[0], p => Uri.UnescapeDataString(p[1].Replace('+', ' ')));
            lock (_refreshTokens)
            {
                if (form["grant_type"] == "authorization_code" ? !RedeemSignInCode(form["code"], form["redirect_uri"]) : form["grant_type"] != "refresh_token" || !form.TryGetValue("refresh_token", out var refreshToken) || !_refreshTokens.Remove(refreshToken))
                {
                    return StandInResponse.Json(new JObject { ["error"] = "invalid_grant" }, 400);
                }
                RefreshToken = "refresh-" + Guid.NewGuid().ToString("N");
                _refreshTokens.Add(RefreshToken);
            }
            var accessToken = "access-" + Guid.NewGuid().ToString("N");
            lock (_accessTokens) _accessTokens[accessToken] = DateTime.UtcNow.AddSeconds(1800);
            return StandInResponse.Json(new JObject { ["access_token"] = accessToken, ["refresh_token"] = RefreshToken, ["expires_in"] = 1800, ["token_type"] = "Bearer", ["scope"] = "offline_access accounting.transactions accounting.settings accounting.contacts accounting.attachments" });
        }

        protected override StandInResponse Authenticate(StandInRequest request)
        {
            if (!request.Path.StartsWith(ApiPath) && request.Path != "/connections")
            {
                return null;
            }
            var header = request.Headers["Authorization"] ?? "";
            lock (_accessTokens)
            {
                if (!header.StartsWith("Bearer ") || !_accessTokens.TryGetValue(header.Substring(7), out var expiry) || expiry <= DateTime.UtcNow)
                {
                    return StandInResponse.Json(new JObject { ["Type"] = null, ["Title"] = "Unauthorized", ["Status"] = 401, ["Detail"] = "TokenExpired or invalid: AuthenticationUnsuccessful" }, 401);
                }
            }
            if (request.Path.StartsWith(ApiPath) && request.Headers["Xero-tenant-id"] != TenantId)
            {
                return StandInResponse.Json(new JObject { ["Type"] = null, ["Title"] = "Forbidden", ["Status"] = 403, ["Detail"] = "AuthenticationUnsuccessful" }, 403);
            }
            return null;
        }

        #endregion

        #region Reading

        private StandInResponse List(string list, StandInRequest request)
        {
            IEnumerable<JObject> records = Store[list].Select(r => View(list, r));
            if (list == "Contacts" && request.Query["includeArchived"] != "true")
            {
                records = records.Where(r => (string)r["ContactStatus"] != "ARCHIVED");
            }
            if (request.Headers["If-Modified-Since"] != null)
            {
                var since = DateTime.Parse(request.Headers["If-Modified-Since"], CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
                records = records.Where(r => r["UpdatedDateUTC"] != null && Date(r["UpdatedDateUTC"]) >= since);
            }
            if (!string.IsNullOrEmpty(request.Query["where"]))
            {
                var filter = new WhereFilter(request.Query["where"]);
                records = records.Where(filter.Matches);
            }
            if (int.TryParse(request.Query["page"], out var page))
            {
                records = records.Skip((page - 1) * PageSize).Take(PageSize);
            }
            return Answer(list, records);
        }

        /// <summary>A record as it is read; a contact with its balances, from its authorised documents.</summary>
        private JObject View(string list, JObject record)
        {
            var view = (JObject)record.DeepClone();
            if (list == "Contacts")
            {
                var invoices = Store["Invoices"].Where(i => (string)i["Contact"]?["ContactID"] == (string)record["ContactID"] && (string)i["Status"] == "AUTHORISED").ToList();
                view["Balances"] = new JObject
                {
                    ["AccountsReceivable"] = new JObject { ["Outstanding"] = invoices.Where(i => (string)i["Type"] == "ACCREC").Sum(i => (decimal)i["AmountDue"]) },
                    ["AccountsPayable"] = new JObject { ["Outstanding"] = invoices.Where(i => (string)i["Type"] == "ACCPAY").Sum(i => (decimal)i["AmountDue"]) }
                };
            }
            return view;
        }

        private static StandInResponse Answer(string list, IEnumerable<JObject> records)
        {
            return StandInResponse.Json(new JObject { ["Id"] = Guid.NewGuid().ToString(), ["Status"] = "OK", ["DateTimeUTC"] = Now(), [list] = new JArray(records) });
        }

        private static StandInResponse NotFound() => StandInResponse.Json(new JObject { ["Title"] = "Not Found", ["Status"] = 404 }, 404);

        #endregion

        #region Writing

        /// <summary>
        /// Creates or updates (PUT only creates) each record sent. With summarizeErrors (the
        /// default) one refused record refuses the whole request and nothing is kept; without it,
        /// each record comes back with its own status and errors.
        /// </summary>
        private StandInResponse Save(string list, StandInRequest request, bool createOnly)
        {
            var records = ((JObject)request.Json())[list]?.OfType<JObject>().ToList() ?? new List<JObject>();
            var summarize = request.Query["summarizeErrors"] != "false";
            var results = new List<JObject>();
            var checks = records.Select(r => Check(list, r, createOnly)).ToList();
            if (summarize && checks.Any(c => c.Count > 0))
            {
                return ValidationError(records.Select((r, i) => Refused(r, checks[i])));
            }
            for (var i = 0; i < records.Count; i++)
            {
                if (checks[i].Count > 0)
                {
                    results.Add(Refused(records[i], checks[i]));
                    continue;
                }
                var errors = new List<string>();
                var saved = Apply(list, records[i], createOnly ? null : Find(list, records[i]), errors);
                results.Add(saved == null ? Refused(records[i], errors) : View(list, saved));
            }
            return Answer(list, results);
        }

        private static JObject Refused(JObject record, List<string> errors)
        {
            var refused = (JObject)record.DeepClone();
            refused["StatusAttributeString"] = errors.Count > 0 ? "ERROR" : "OK";
            refused["ValidationErrors"] = new JArray(errors.Select(e => new JObject { ["Message"] = e }));
            return refused;
        }

        private static StandInResponse ValidationError(IEnumerable<JObject> elements)
        {
            return StandInResponse.Json(new JObject { ["ErrorNumber"] = 10, ["Type"] = "ValidationException", ["Message"] = "A validation exception occurred", ["Elements"] = new JArray(elements) }, 400);
        }

        /// <summary>The record already kept that a record sent stands for: by id, else by its key field.</summary>
        private JObject Find(string list, JObject record)
        {
            var (id, key) = Lists[list];
            var sentId = Id(record, id);
            if (sentId != null) return Store[list].FirstOrDefault(r => (string)r[id] == sentId);
            var sentKey = (string)record[key ?? id];
            return string.IsNullOrEmpty(sentKey) || key == null ? null : Store[list].FirstOrDefault(r => (string)r[key] == sentKey);
        }

        /// <summary>An id that was sent, or null for none (an empty id is none).</summary>
        private static string Id(JObject record, string name)
        {
            var id = (string)record?[name];
            return string.IsNullOrEmpty(id) || id == Guid.Empty.ToString() ? null : id;
        }

        /// <summary>Why Xero would refuse the record; empty when it would take it.</summary>
        private List<string> Check(string list, JObject record, bool createOnly)
        {
            var errors = new List<string>();
            var existing = createOnly ? null : Find(list, record);
            if (Id(record, Lists[list].Id) != null && existing == null && list != "TaxRates")
            {
                errors.Add($"The {Lists[list].Id} '{record[Lists[list].Id]}' was not found.");
                return errors;
            }
            switch (list)
            {
                case "Contacts":
                    var name = (string)record["Name"] ?? (string)existing?["Name"];
                    if (string.IsNullOrWhiteSpace(name)) errors.Add("The contact name must be specified.");
                    else if (Store["Contacts"].Any(c => c != existing && (string)c["Name"] == name)) errors.Add($"The contact name {name} is already assigned to another contact. The contact name must be unique across all active contacts.");
                    break;
                case "Items":
                    var code = (string)record["Code"];
                    if (string.IsNullOrWhiteSpace(code)) errors.Add("Item code must be specified.");
                    else if (code.Length > 30) errors.Add("The item code cannot be longer than 30 characters.");
                    CheckAccount((string)record["SalesDetails"]?["AccountCode"], errors);
                    CheckAccount((string)record["PurchaseDetails"]?["COGSAccountCode"], errors);
                    break;
                case "Invoices":
                case "CreditNotes":
                case "PurchaseOrders":
                    CheckContact(record["Contact"] as JObject ?? existing?["Contact"] as JObject, errors);
                    if (existing != null && ((string)existing["Status"] == "PAID" || (string)existing["Status"] == "VOIDED"))
                    {
                        errors.Add("This document cannot be edited as it has a payment or credit note allocated to it.");
                    }
                    foreach (var line in record["LineItems"]?.OfType<JObject>() ?? Enumerable.Empty<JObject>())
                    {
                        var itemCode = (string)line["ItemCode"];
                        if (!string.IsNullOrEmpty(itemCode) && Find("Items", itemCode) == null) errors.Add($"Item code '{itemCode}' is not valid.");
                        CheckAccount((string)line["AccountCode"], errors);
                    }
                    break;
                case "Payments":
                    var document = Document(record);
                    if (document == null) errors.Add("An invoice or credit note that exists must be specified for the payment.");
                    else if ((string)document["Status"] != "AUTHORISED") errors.Add("Payments can only be made against authorised documents.");
                    else if (Amount(record["Amount"]) > Amount(document["AmountDue"] ?? document["RemainingCredit"])) errors.Add("The payment amount exceeds the amount outstanding on this document.");
                    if (Amount(record["Amount"]) <= 0) errors.Add("The payment amount must be greater than zero.");
                    if (Account(record["Account"] as JObject) == null) errors.Add("An account that exists must be specified for the payment.");
                    break;
                default:
                    errors.Add($"{list} cannot be created or updated through the API.");
                    break;
            }
            return errors;
        }

        private void CheckAccount(string code, List<string> errors)
        {
            if (!string.IsNullOrEmpty(code) && Find("Accounts", code) == null) errors.Add($"Account code '{code}' is not a valid code for this document.");
        }

        private void CheckContact(JObject contact, List<string> errors)
        {
            if (contact == null || (Id(contact, "ContactID") == null && string.IsNullOrEmpty((string)contact["ContactNumber"]) && string.IsNullOrEmpty((string)contact["Name"])))
            {
                errors.Add("A Contact must be specified for this type of transaction.");
            }
            else if (Id(contact, "ContactID") != null && Find("Contacts", Id(contact, "ContactID")) == null)
            {
                errors.Add($"The contact with ID {contact["ContactID"]} was not found.");
            }
            else if (ContactOf(contact) == null && string.IsNullOrEmpty((string)contact["Name"]))
            {
                errors.Add($"The contact number {contact["ContactNumber"]} was not found; a name is needed to create the contact.");
            }
        }

        /// <summary>A contact of a document: found by id, number or name.</summary>
        private JObject ContactOf(JObject contact)
        {
            var id = Id(contact, "ContactID");
            var number = (string)contact["ContactNumber"];
            var name = (string)contact["Name"];
            return Store["Contacts"].FirstOrDefault(c => id != null ? (string)c["ContactID"] == id : !string.IsNullOrEmpty(number) ? (string)c["ContactNumber"] == number : (string)c["Name"] == name);
        }

        private JObject Document(JObject payment)
        {
            foreach (var (list, id, number) in new[] { ("Invoices", "InvoiceID", "InvoiceNumber"), ("CreditNotes", "CreditNoteID", "CreditNoteNumber") })
            {
                if (payment[list.TrimEnd('s')] is JObject sent)
                {
                    var found = Id(sent, id) != null ? Find(list, Id(sent, id)) : string.IsNullOrEmpty((string)sent[number]) ? null : Find(list, (string)sent[number]);
                    if (found != null) return found;
                }
            }
            return null;
        }

        private JObject Account(JObject account) => account == null ? null : Id(account, "AccountID") != null ? Find("Accounts", Id(account, "AccountID")) : string.IsNullOrEmpty((string)account["Code"]) ? null : Find("Accounts", (string)account["Code"]);

        /// <summary>Keeps a record that passed its checks, as Xero would hold it.</summary>
        private JObject Apply(string list, JObject sent, JObject existing, List<string> errors)
        {
            var record = existing ?? new JObject();
            foreach (var property in sent.Properties().Where(p => !Computed.Contains(p.Name) && p.Name != Lists[list].Id))
            {
                record[property.Name] = property.Value.DeepClone();
            }
            if (existing == null)
            {
                record[Lists[list].Id] = list == "TaxRates" ? (string)sent["TaxType"] : Id(sent, Lists[list].Id) ?? Guid.NewGuid().ToString();
                Store[list].Add(record);
            }
            record["UpdatedDateUTC"] = Now();
            switch (list)
            {
                case "Contacts":
                    record["ContactStatus"] = record["ContactStatus"] ?? "ACTIVE";
                    break;
                case "Invoices":
                case "CreditNotes":
                case "PurchaseOrders":
                case "RepeatingInvoices":
                    Document(list, record, existing == null);
                    break;
                case "Payments":
                    Pay(record);
                    break;
                case "Overpayments":
                    record["Total"] = sent["Total"];
                    record["RemainingCredit"] = sent["RemainingCredit"] ?? sent["Total"];
                    break;
            }
            return record;
        }

        private void Document(string list, JObject record, bool created)
        {
            if (record["Contact"] is JObject sentContact)
            {
                var contact = ContactOf(sentContact) ?? Add("Contacts", new JObject { ["Name"] = sentContact["Name"], ["ContactNumber"] = sentContact["ContactNumber"], ["AccountNumber"] = sentContact["AccountNumber"] });
                record["Contact"] = new JObject { ["ContactID"] = contact["ContactID"], ["ContactNumber"] = contact["ContactNumber"], ["Name"] = contact["Name"] };
            }
            record["Status"] = record["Status"] ?? "DRAFT";
            record["Date"] = record["Date"] ?? DateTime.UtcNow.Date.ToString("yyyy-MM-ddT00:00:00");
            decimal total = 0;
            foreach (var line in record["LineItems"]?.OfType<JObject>() ?? Enumerable.Empty<JObject>())
            {
                line["Quantity"] = line["Quantity"] ?? 1m;
                line["LineAmount"] = Amount(line["Quantity"]) * Amount(line["UnitAmount"]);
                total += Amount(line["LineAmount"]);
            }
            record["SubTotal"] = record["Total"] = total;
            var numberField = list == "Invoices" ? "InvoiceNumber" : list == "CreditNotes" ? "CreditNoteNumber" : list == "PurchaseOrders" ? "PurchaseOrderNumber" : null;
            var prefix = list == "CreditNotes" ? "CN-" : list == "PurchaseOrders" ? "PO-" : "INV-";
            if (numberField != null && string.IsNullOrEmpty((string)record[numberField]) && (string)record["Type"] != "ACCPAY" && (string)record["Type"] != "ACCPAYCREDIT")
            {
                record[numberField] = prefix + (Store[list].Count(r => ((string)r[numberField] ?? "").StartsWith(prefix))+ 1).ToString("0000");
            }
            if (list == "Invoices")
            {
                record["AmountPaid"] = created ? 0m : Amount(record["AmountPaid"]);
                record["AmountCredited"] = created ? 0m : Amount(record["AmountCredited"]);
                record["AmountDue"] = total - Amount(record["AmountPaid"]) - Amount(record["AmountCredited"]);
            }
            if (list == "CreditNotes")
            {
                record["RemainingCredit"] = total - (created ? 0m : (record["Allocations"] ?? new JArray()).Sum(a => Amount(a["AppliedAmount"])));
            }
        }

        private void Pay(JObject payment)
        {
            var document = Document(payment);
            var account = Account(payment["Account"] as JObject);
            var amount = Amount(payment["Amount"]);
            var isInvoice = document["InvoiceID"] != null;
            var due = isInvoice ? "AmountDue" : "RemainingCredit";
            document[due] = Amount(document[due]) - amount;
            if (isInvoice) document["AmountPaid"] = Amount(document["AmountPaid"]) + amount;
            if (Amount(document[due]) == 0) document["Status"] = "PAID";
            document["UpdatedDateUTC"] = Now();
            payment[isInvoice ? "Invoice" : "CreditNote"] = new JObject { [isInvoice ? "InvoiceID" : "CreditNoteID"] = document[isInvoice ? "InvoiceID" : "CreditNoteID"], [isInvoice ? "InvoiceNumber" : "CreditNoteNumber"] = document[isInvoice ? "InvoiceNumber" : "CreditNoteNumber"], ["Contact"] = document["Contact"] };
            payment["Account"] = new JObject { ["AccountID"] = account["AccountID"], ["Code"] = account["Code"] };
            payment["Status"] = "AUTHORISED";
            payment["Date"] = payment["Date"] ?? DateTime.UtcNow.Date.ToString("yyyy-MM-ddT00:00:00");
        }

        /// <summary>Applies a credit note or an overpayment to invoices of its contact.</summary>
        private StandInResponse Allocate(string list, string id, JObject body)
        {
            var credit = Find(list, id);
            var allocations = body?["Allocations"]?.OfType<JObject>().ToList() ?? new List<JObject>();
            var elements = new List<JObject>();
            var remaining = credit == null ? 0 : Amount(credit["RemainingCredit"]);
            foreach (var allocation in allocations)
            {
                var errors = new List<string>();
                var invoice = Find("Invoices", Id(allocation["Invoice"] as JObject, "InvoiceID") ?? "");
                var amount = Amount(allocation["AppliedAmount"]);
                if (credit == null) errors.Add($"The {list.TrimEnd('s')} {id} was not found.");
                else if ((string)credit["Status"] != "AUTHORISED") errors.Add("Only authorised credit can be allocated.");
                if (invoice == null) errors.Add("The invoice to allocate to was not found.");
                else if ((string)invoice["Status"] != "AUTHORISED") errors.Add("Credit can only be allocated to authorised invoices.");
                else if (credit != null && (string)invoice["Contact"]["ContactID"] != (string)credit["Contact"]["ContactID"]) errors.Add("The invoice and the credit must be for the same contact.");
                else if (amount > Amount(invoice["AmountDue"])) errors.Add("The amount allocated exceeds the amount due on the invoice.");
                if (amount <= 0 || amount > remaining) errors.Add("The amount allocated must be more than zero and no more than the remaining credit.");
                remaining -= amount;
                elements.Add(Refused(allocation, errors));
            }
            if (elements.Any(e => (string)e["StatusAttributeString"] == "ERROR"))
            {
                return ValidationError(elements);
            }
            var results = new List<JObject>();
            foreach (var allocation in allocations)
            {
                var invoice = Find("Invoices", Id(allocation["Invoice"] as JObject, "InvoiceID"));
                var amount = Amount(allocation["AppliedAmount"]);
                invoice["AmountDue"] = Amount(invoice["AmountDue"]) - amount;
                invoice["AmountCredited"] = Amount(invoice["AmountCredited"]) + amount;
                if (Amount(invoice["AmountDue"]) == 0) invoice["Status"] = "PAID";
                invoice["UpdatedDateUTC"] = credit["UpdatedDateUTC"] = Now();
                credit["RemainingCredit"] = Amount(credit["RemainingCredit"]) - amount;
                if (Amount(credit["RemainingCredit"]) == 0) credit["Status"] = "PAID";
                var kept = new JObject { ["AppliedAmount"] = amount, ["Date"] = allocation["Date"] ?? DateTime.UtcNow.Date.ToString("yyyy-MM-ddT00:00:00"), ["Invoice"] = new JObject { ["InvoiceID"] = invoice["InvoiceID"], ["InvoiceNumber"] = invoice["InvoiceNumber"] }, [list.TrimEnd('s')] = new JObject { [Lists[list].Id] = credit[Lists[list].Id] } };
                credit["Allocations"] = new JArray((credit["Allocations"] ?? new JArray()).Concat(new[] { kept }));
                Store["Allocations"].Add(kept);
                results.Add(Refused(kept, new List<string>()));
            }
            return StandInResponse.Json(new JObject { ["Id"] = Guid.NewGuid().ToString(), ["Status"] = "OK", ["Allocations"] = new JArray(results) });
        }

        /// <summary>Sets up the chart of accounts: every account needs a code, name and type; creating takes only new codes.</summary>
        private StandInResponse Setup(JObject body, bool update)
        {
            var accounts = body?["Accounts"]?.OfType<JObject>().ToList() ?? new List<JObject>();
            var elements = accounts.Select(a =>
            {
                var errors = new List<string>();
                if (string.IsNullOrWhiteSpace((string)a["Code"]) || string.IsNullOrWhiteSpace((string)a["Name"]) || string.IsNullOrWhiteSpace((string)a["Type"])) errors.Add("Every account must have a code, a name and a type.");
                else if (!update && Find("Accounts", (string)a["Code"]) != null) errors.Add($"The account code '{a["Code"]}' is already in use.");
                return Refused(a, errors);
            }).ToList();
            if (elements.Any(e => (string)e["StatusAttributeString"] == "ERROR"))
            {
                return ValidationError(elements);
            }
            int created = 0, updated = 0;
            foreach (var account in accounts)
            {
                var existing = Find("Accounts", (string)account["Code"]);
                if (existing == null) created++; else updated++;
                var saved = Apply("Accounts", account, existing, new List<string>());
                saved["Status"] = saved["Status"] ?? "ACTIVE";
            }
            return StandInResponse.Json(new JObject { ["ImportSummary"] = new JObject { ["Accounts"] = new JObject { ["Total"] = accounts.Count, ["New"] = created, ["Updated"] = updated, ["Errored"] = 0 }, ["Organisation"] = new JObject { ["Present"] = true } } });
        }

        #endregion

        private static decimal Amount(JToken value) => value == null || value.Type == JTokenType.Null ? 0m : value.Value<decimal>();

        private static DateTime Date(JToken value) => DateTime.Parse((string)value, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);

        private static string Now() => DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss.fffZ");
    }
}
