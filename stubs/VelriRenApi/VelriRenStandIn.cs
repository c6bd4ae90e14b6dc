// Stands in for the VelriRen PSA service of one company, on 127.0.0.1: its REST API (v4_6_release/apis/3.0,
// served over https as the connection's site 127.0.0.1) and its accounting interface
// (services/system_io/GLEntry/GeneralLedger.aspx, plain http on the stand-in's port). The REST API keeps
// the records it is sent under their resource path, answers reads, counts and pages from them, filters
// them by the find conditions (parsed by VelriRen.Apis.FindConditions), applies patches, refuses
// records that lack a required field and refuses a wrong company or member key (401). Its SOAP APIs
// (v4_6_release/apis/2.0/<Service>.asmx, over the same https site) answer the operations the SDK client
// calls from the same store (reports and their rows, invoices), filtered by the find conditions, and
// refuse an unknown company or a wrong integrator login with the service's SOAP faults. The accounting
// interface hands out client tokens, checks the login hashed with them, and keeps the GL entries:
// batches them (those named, or the unposted ones chosen by type, thru date and location), recreates a
// batch and records invoice payments.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Xml.Linq;
using ApiStandIn;
using Newtonsoft.Json.Linq;
using VelriRen.Apis.FindConditions;
using VelriRen.PSA.Common.Expressions;

namespace VelriRenApi
{
    public class VelriRenStandIn : StandInServer
    {
        public const string RestBase = "/v4_6_release/apis/3.0";
        public const string GlPath = "/v4_6_release/services/system_io/GLEntry/GeneralLedger.aspx";
        public const string GlEntries = "gl/entries";
        public const string SoapBase = "/v4_6_release/apis/2.0";
        /// <summary>The reports the Reporting API lists: name, id and fields (name, type, nullable).</summary>
        public const string Reports = "reports";

        private readonly string _company, _publicKey, _privateKey, _user, _password;
        private readonly HashSet<string> _tokens = new HashSet<string>();

        /// <summary>The fields each resource (e.g. "company/companies") requires of a new record.</summary>
        public Dictionary<string, string[]> Required { get; } = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase);

        public VelriRenStandIn(string company, string publicKey, string privateKey, string user, string password)
        {
            _company = company;
            _publicKey = publicKey;
            _privateKey = privateKey;
            _user = user;
            _password = password;
            var pattern = RestBase;
            for (var depth = 1; depth <= 6; depth++)
            {
                pattern += "/{s" + depth + "}";
                foreach (var method in new[] { "GET", "POST", "PATCH", "PUT", "DELETE" })
                {
                    Route(method, pattern, Rest);
                }
            }
            Route("GET", GlPath, Accounting);
            Route("POST", GlPath, Accounting);
            Route("GET", "/login/companyinfo/{company}", CompanyInfo);
            Route("POST", SoapBase + "/{service}", Soap);
            Start("127.0.0.1");
        }

        /// <summary>The key a resource path is kept under: lower case, without the leading slash.</summary>
        public static string Key(string resource) => resource.Trim('/').ToLowerInvariant();

        /// <summary>Adds a record to a resource as the service would have it, with an id and its _info times.</summary>
        public JObject Add(string resource, object record, string lastUpdated = null)
        {
            var json = JObject.FromObject(record);
            if (json["id"] == null) json["id"] = Store.NextId();
            var now = lastUpdated ?? JsonStore.Now();
            json["_info"] = new JObject { ["lastUpdated"] = now, ["dateEntered"] = now };
            Store[Key(resource)].Add(json);
            return json;
        }

        public void Reset()
        {
            Store.Clear();
            Requests.Clear();
            Required.Clear();
            lock (_tokens) _tokens.Clear();
        }

        protected override StandInResponse Authenticate(StandInRequest request)
        {
            if (!request.Path.StartsWith(RestBase + "/", StringComparison.Ordinal))
            {
                return null;
            }
            var expected = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes($"{_company}+{_publicKey}:{_privateKey}"));
            return request.Headers["Authorization"] == expected ? null : Error(401, "Unauthorized", "Invalid company or member API key.");
        }

        private static StandInResponse Error(int status, string code, string message, JArray errors = null)
        {
            var body = new JObject { ["code"] = code, ["message"] = message };
            if (errors != null) body["errors"] = errors;
            return StandInResponse.Json(body, status);
        }

        #region REST API

        private StandInResponse Rest(StandInRequest request)
        {
            var segments = request.Path.Substring(RestBase.Length).Trim('/').Split('/');
            var last = segments.Last();
            long id;
            var isId = long.TryParse(last, out id);
            var parent = Key(string.Join("/", segments.Take(segments.Length - 1)));
            var collection = Key(string.Join("/", segments));

            switch (request.Method)
            {
                case "GET":
                    if (last == "count") return StandInResponse.Json(new JObject { ["count"] = Filter(parent, request).Count });
                    if (isId) return Single(parent, id) is JObject found ? StandInResponse.Json(found) : NotFound(parent, id);
                    return List(collection, request);
                case "POST":
                    return collection == "finance/accounting/batches" ? Export((JObject)request.Json()) : Create(collection, (JObject)request.Json());
                case "PATCH":
                    return isId ? Patch(parent, id, (JArray)request.Json()) : Error(405, "MethodNotAllowed", "PATCH needs a record id.");
                case "PUT":
                    if (!isId || Single(parent, id) == null) return NotFound(parent, id);
                    var replacement = (JObject)request.Json();
                    replacement["id"] = id;
                    replacement["_info"] = Info(Single(parent, id));
                    Store[parent][Store[parent].IndexOf(Single(parent, id))] = replacement;
                    return StandInResponse.Json(replacement);
                default:
                    var record = isId ? Single(parent, id) : null;
                    if (record == null) return NotFound(parent, id);
                    Store[parent].Remove(record);
                    return new StandInResponse { Status = 204, Content = new byte[0] };
            }
        }

        private JObject Single(string collection, long id) => Store[collection].FirstOrDefault(r => (long?)r["id"] == id);

        private static StandInResponse NotFound(string collection, long id) => Error(404, "NotFound", $"The record {id} of {collection} was not found.");

        private static JObject Info(JObject record)
        {
            var now = JsonStore.Now();
            var info = (record?["_info"] as JObject)?.DeepClone() as JObject ?? new JObject { ["dateEntered"] = now };
            info["lastUpdated"] = now;
            return info;
        }

        private StandInResponse Create(string collection, JObject record)
        {
            string[] required;
            if (Required.TryGetValue(collection, out required))
            {
                var missing = required.Where(f => Resolve(record, f) == null || Resolve(record, f).Type == JTokenType.Null || (Resolve(record, f).Type == JTokenType.String && (string)Resolve(record, f) == "")).ToList();
                if (missing.Count > 0)
                {
                    var resource = collection.Split('/').Last();
                    return Error(400, "InvalidObject", $"{resource} object is invalid",
                        new JArray(missing.Select(f => new JObject { ["code"] = "NullValue", ["message"] = $"{f} may not be null.", ["resource"] = resource, ["field"] = f })));
                }
            }
            record["id"] = Store.NextId();
            record["_info"] = Info(null);
            Store[collection].Add(record);
            return StandInResponse.Json(record, 201);
        }

        /// <summary>
        /// Creates an accounting batch of the unposted invoices and expenses named: refuses a batch
        /// identifier already used and ids that are not unposted; takes them off the unposted lists
        /// and answers the batch's GL export.
        /// </summary>
        private StandInResponse Export(JObject request)
        {
            var identifier = (string)request["batchIdentifier"];
            var ids = request["processedRecordIds"].Select(i => (long)i).ToList();
            var invoices = Store["finance/accounting/unpostedinvoices"];
            var expenses = Store["finance/accounting/unpostedexpenses"];
            var errors = new JArray();
            if (Store["finance/accounting/batches"].Any(b => (string)b["batchIdentifier"] == identifier))
            {
                errors.Add(new JObject { ["code"] = "InvalidField", ["message"] = "A record with this name already exists.", ["resource"] = "batch", ["field"] = "batchIdentifier" });
            }
            var unknown = ids.Where(i => !invoices.Concat(expenses).Any(r => (long)r["id"] == i)).ToList();
            if (unknown.Count > 0)
            {
                errors.Add(new JObject { ["code"] = "InvalidField", ["message"] = $"The ids {string.Join(", ", unknown)} are not unposted records.", ["resource"] = "batch", ["field"] = "processedRecordIds" });
            }
            if (errors.Count > 0)
            {
                return Error(400, "InvalidObject", "batch object is invalid", errors);
            }
            var batch = Add("finance/accounting/batches", new { batchIdentifier = identifier, exportInvoicesFlag = request["exportInvoicesFlag"], exportExpensesFlag = request["exportExpensesFlag"], exportProductsFlag = request["exportProductsFlag"], closedFlag = false });
            var postedInvoices = invoices.Where(r => ids.Contains((long)r["id"])).ToList();
            var postedExpenses = expenses.Where(r => ids.Contains((long)r["id"])).ToList();
            postedInvoices.ForEach(r => invoices.Remove(r));
            postedExpenses.ForEach(r => expenses.Remove(r));
            return StandInResponse.Json(new JObject
            {
                ["exportSettings"] = new JObject { ["glBatchID"] = identifier },
                ["transactions"] = new JArray(postedInvoices.Select(r => new JObject { ["id"] = r["id"], ["documentNumber"] = r["invoiceNumber"], ["documentType"] = "IN" })),
                ["expenses"] = new JArray(postedExpenses.Select(r => new JObject { ["id"] = r["id"], ["description"] = r["description"], ["documentDate"] = r["documentDate"], ["member"] = r["member"] })),
                ["purchaseTransactions"] = new JArray(),
                ["adjustmentTransactions"] = new JArray(),
                ["inventoryTransfers"] = new JArray()
            }, 201);
        }

        private StandInResponse Patch(string collection, long id, JArray operations)
        {
            var record = Single(collection, id);
            if (record == null) return NotFound(collection, id);
            foreach (JObject operation in operations)
            {
                var path = ((string)operation["path"]).Trim('/').Split('/');
                JObject target = record;
                foreach (var name in path.Take(path.Length - 1))
                {
                    target = (target[name] as JObject) ?? (JObject)(target[name] = new JObject());
                }
                if (string.Equals((string)operation["op"], "remove", StringComparison.OrdinalIgnoreCase))
                {
                    target.Remove(path.Last());
                }
                else
                {
                    target[path.Last()] = operation["value"]?.DeepClone();
                }
            }
            record["_info"] = Info(record);
            return StandInResponse.Json(record);
        }

        private StandInResponse List(string collection, StandInRequest request)
        {
            List<JObject> records;
            try
            {
                records = Filter(collection, request);
            }
            catch (Exception ex)
            {
                return Error(400, "InvalidFilter", ex.Message);
            }
            var orderBy = request.Query["orderBy"];
            if (!string.IsNullOrEmpty(orderBy))
            {
                var parts = orderBy.Trim().Split(' ');
                Func<JObject, IComparable> key = r => Comparable(Resolve(r, parts[0].Replace('/', '.')));
                records = (parts.Length > 1 && parts[1] == "desc" ? records.OrderByDescending(key) : records.OrderBy(key)).ToList();
            }
            var page = int.Parse(request.Query["page"] ?? "1");
            var pageSize = int.Parse(request.Query["pageSize"] ?? "25");
            var lastPage = Math.Max(1, (records.Count + pageSize - 1) / pageSize);
            var response = StandInResponse.Json(new JArray(records.Skip((page - 1) * pageSize).Take(pageSize)));
            if (lastPage > 1)
            {
                var url = "https://127.0.0.1" + request.Path;
                var links = new List<string>();
                if (page < lastPage) links.Add($"<{url}?page={page + 1}&pageSize={pageSize}>; rel=\"next\"");
                links.Add($"<{url}?page={lastPage}&pageSize={pageSize}>; rel=\"last\"");
                response.Headers["Link"] = string.Join(", ", links);
            }
            return response;
        }

        /// <summary>The records of the collection that meet the request's conditions.</summary>
        private List<JObject> Filter(string collection, StandInRequest request)
        {
            return Where(Store[collection], request.Query["conditions"]);
        }

        /// <summary>The records that meet the find conditions (all of them when there are none).</summary>
        private static List<JObject> Where(IEnumerable<JObject> records, string conditions)
        {
            if (string.IsNullOrWhiteSpace(conditions))
            {
                return records.ToList();
            }
            // The API names nested fields with '/', the find conditions with '.'.
            var text = Regex.Replace(conditions, "(\"[^\"]*\")|(?<=\\w)/(?=\\w)", m => m.Groups[1].Success ? m.Value : ".");
            // "in" and "not in" lists, which the find conditions do not have, become "or" and "and" chains.
            text = Regex.Replace(text, @"([\w.@]+)\s+(not\s+)?in\s*\(([^)]*)\)", m => "(" + string.Join(m.Groups[2].Success ? " and " : " or ",
                m.Groups[3].Value.Split(',').Select(v => m.Groups[1].Value + (m.Groups[2].Success ? " != " : " = ") + v.Trim())) + ")", RegexOptions.IgnoreCase);
            var expression = QueryExpressionBuilder.CreateQueryExpressionFor(text);
            return records.Where(r => Meets(expression, r)).ToList();
        }

        /// <summary>A field of a record by its dotted name; the _info times are found by their own names too.</summary>
        public static JToken Resolve(JObject record, string name)
        {
            JToken token = record;
            foreach (var part in name.Split('.', '/'))
            {
                token = (token as JObject)?.Properties().FirstOrDefault(p => string.Equals(p.Name, part, StringComparison.OrdinalIgnoreCase))?.Value;
            }
            return token ?? record["_info"]?[name];
        }

        private static bool Meets(QueryExpression expression, JObject record)
        {
            if (expression is QueryAndExpression and) return Meets(and.Left, record) && Meets(and.Right, record);
            if (expression is QueryOrExpression or) return Meets(or.Left, record) || Meets(or.Right, record);
            var comparison = (QueryBinaryExpression)expression;
            var field = Resolve(record, ((QueryPropertyExpression)comparison.Left).Name);
            var constant = ((QueryConstantExpression)comparison.Right).Value;
            var value = field == null || field.Type == JTokenType.Null ? null : (object)field;

            if (expression is QueryContainsExpression || expression is QueryNotContainsExpression || expression is QueryLikeExpression || expression is QueryNotLikeExpression)
            {
                var text = value == null ? "" : (string)field;
                var pattern = expression is QueryContainsExpression || expression is QueryNotContainsExpression
                    ? Regex.Escape(constant?.ToString() ?? "")
                    : "^" + Regex.Escape(constant?.ToString() ?? "").Replace("%", ".*").Replace("_", ".") + "$";
                var match = Regex.IsMatch(text, pattern, RegexOptions.IgnoreCase);
                return expression is QueryContainsExpression || expression is QueryLikeExpression ? match : !match;
            }

            int order;
            if (constant == null || value == null)
            {
                order = constant == null && value == null ? 0 : (value == null ? -1 : 1);
            }
            else if (constant is DateTime date)
            {
                order = DateTime.Parse((string)field, CultureInfo.InvariantCulture).CompareTo(date);
            }
            else if (constant is bool flag)
            {
                order = ((bool)field).CompareTo(flag);
            }
            else if (constant is string text)
            {
                order = string.Compare((string)field, text, StringComparison.OrdinalIgnoreCase);
            }
            else
            {
                order = ((decimal)field).CompareTo(Convert.ToDecimal(constant, CultureInfo.InvariantCulture));
            }

            if (expression is QueryEqualToExpression) return order == 0;
            if (expression is QueryNotEqualToExpression) return order != 0;
            if (expression is QueryLessThanExpression) return order < 0;
            if (expression is QueryLessThanOrEqualToExpression) return order <= 0;
            if (expression is QueryGreaterThanExpression) return order > 0;
            return order >= 0;
        }

        private static IComparable Comparable(JToken token)
        {
            if (token == null || token.Type == JTokenType.Null) return "";
            if (token.Type == JTokenType.Integer || token.Type == JTokenType.Float) return (decimal)token;
            return (string)token;
        }

        #endregion

        #region SOAP APIs (apis/2.0)

        private static readonly XNamespace Soap11 = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace Api = "http://velriren.com";
        private static readonly XNamespace Instance = "http://www.w3.org/2001/XMLSchema-instance";

        /// <summary>
        /// The members of the service's data contracts that state their order, in that order; "!" marks
        /// a required member, with the value sent when a record has none (none: nil). The other
        /// contracts list their members by name.
        /// </summary>
        private static readonly Dictionary<string, string[]> Contracts = new Dictionary<string, string[]>
        {
            ["PurchaseOrderLineItem"] = new[] { "Id!0", "ItemIdentifier", "LineNumber!", "Description", "Quantity!", "UnitOfMeasure", "UnitCost!", "ShipmentMethod", "TrackingNumber", "ShipDate!", "VendorOrderNumber", "IsBackordered!", "ExpectedShipDate!", "ReceivedQuantity!", "GenericSerialNumber", "SerialNumbers", "ShipToWarehouse", "ShipToWarehouseBin", "PackingSlip", "IsCancelled!", "CancelReason", "IsClosed!" },
            ["Invoice"] = new[] { "Id!0", "IsClientLocation!false", "Taxable!false", "Email!false", "Closed!false", "Sent!false", "GlPosted!false", "DueDate!0001-01-01T00:00:00", "InvoiceDate!0001-01-01T00:00:00", "InvoiceType", "DownpaymentAmount!0", "InvoiceAmount!0", "ProjectBillingAmount!0", "ProjectBillingRate!0", "SalesTaxAmount!0", "TaxableAmount!0", "TaxRate!0", "TicketBillingAmount!0", "DueDays!0", "AgreementName", "AgreementType", "BillingDelivery", "BillingMethod", "BillingTerms", "BillingTermsXref", "BusinessUnit", "CurrencyName", "CurrencySymbol", "GlBatchId", "TopComment", "BottomComment", "InvoiceNumber", "Location", "PoNumber", "ProjectName", "ProjectNumber!0", "PhaseName", "RoutedMemberIdentifier", "RoutedMemberName", "RemitName", "RemitPhone", "SalesRepIdentifier", "Status", "TaxCodeDescription", "TaxCode", "Territory", "TicketNumber!0", "TicketResolution", "TicketSummary", "Company", "BillToCompany", "Contact", "BillingAddress", "RemitAddress", "ExpenseDetails", "ProductDetails", "TimeDetails", "SalesTaxDetails", "AgreementDetails", "PaidDate!0001-01-01T00:00:00", "PaidAmount!0", "LastUpdated!0001-01-01T00:00:00", "UpdatedBy", "ProcessingFlag!false", "ProcessingDate!0001-01-01T00:00:00", "SalesRepFullName" },
            ["ExpenseDetail"] = new[] { "Billable!false", "Reimbursable!false", "Date!0001-01-01T00:00:00", "ActualAmount!", "AgreementAmount!", "InvoicedAmount!", "OdometerStart!", "OdometerEnd!", "AgreementName", "AgreementType", "BusinessUnit", "ChargeTo", "ExpenseClass", "ExpenseType", "Location", "MemberIdentifier", "MemberName", "Notes", "PaymentMethod", "ProjectName", "ProjectNumber!", "PhaseName", "TicketNumber!", "TicketSummary" },
            ["ProductDetail"] = new[] { "SerialNumbers", "Billable!false", "IsSerialized!false", "Taxable!false", "Date!0001-01-01T00:00:00", "AgreementAmount!", "InvoicedAmount!", "Quantity!", "UnitPrice!", "UnitCost!", "Bin", "BusinessUnit", "Category", "ChargeTo", "Description", "ItemClass", "ItemIdentifier", "ItemType", "Location", "ManufacturerName", "ManufacturerIdentifier", "SubCategory", "ProjectName", "ProjectNumber!", "PhaseName", "TicketNumber!", "TicketSummary", "VendorName", "VendorIdentifier", "VendorNumber", "Warehouse" },
            ["Agreement"] = new[] { "Id!0", "AgreementTypeId!", "AgreementName", "ParentAgreementId!", "CompanyId!", "ContactId!", "CustomerPO", "LocationId!", "DepartmentId!", "RestrictLocationFlag!", "RestrictDepartmentFlag!", "StartDate!", "EndDate!", "NoEndingDateFlag!", "OpportunityId!", "CancelledFlag!", "DateCancelled!", "ReasonCancelled", "SlaId!", "SubContractCompanyId!", "SubContractContactId!", "WorkOrder", "InternalNotes", "ApplicationUnits!", "ApplicationLimit!", "ApplicationCycle!", "PeriodType!", "ApplicationUnlimitedFlag!", "OneTimeFlag!", "CoverAgreementTime!", "CoverAgreementProduct!", "CoverAgreementExpense!", "CoverSalesTax!", "CarryOverUnused!", "AllowOverrruns!", "ExpiredDays!", "Limit!", "ExpireWhenZero!", "ChargeToFirm!", "EmployeeCompRate!", "EmployeeCompNotExceed!", "CompHourlyRate!", "CompLimitAmount!", "BillCycleId!", "BillOneTimeFlag!", "BillTermsId!", "InvoicingCycle!", "BillToCompanyId!", "BillToAddressId!", "BillAmount!", "Taxable!", "ProrateFirstBill!", "BillStartDate!", "TaxCodeId!", "RestrictDownPayment!", "InvoiceDescription", "TopComment!", "BottomComment!", "WorkRoleId!", "WorkTypeId!", "ProjectTypeId!", "InvoiceTemplateId!", "BillTime!", "BillExpenses!", "BillProducts!", "BillableTimeInvoice!", "BillableExpenseInvoice!", "BillableProductInvoice!", "UpdatedBy", "LastUpdate!" },
            ["AgreementFindResult"] = new[] { "Id!0", "AgreementTypeId!", "AgreementName", "ParentAgreementId!", "CompanyId!", "ContactId!", "CustomerPO", "LocationId!", "DepartmentId!", "RestrictLocationFlag!", "RestrictDepartmentFlag!", "StartDate!", "EndDate!", "NoEndingDateFlag!", "OpportunityId!", "CancelledFlag!", "DateCancelled!", "ReasonCancelled", "SlaId!", "SubContractCompanyId!", "SubContractContactId!", "WorkOrder", "InternalNotes", "ApplicationLimit!", "ApplicationUnlimitedFlag!", "OneTimeFlag!", "CoverAgreementTime!", "CoverAgreementProduct!", "CoverAgreementExpense!", "CoverSalesTax!", "CarryOverUnused!", "AllowOverrruns!", "ExpiredDays!", "Limit!", "ChargeToFirm!", "CompHourlyRate!", "CompLimitAmount!", "BillCycleId!", "BillOneTimeFlag!", "BillTermsId!", "BillToCompanyId!", "BillToAddressId!", "BillAmount!", "Taxable!", "ProrateFirstBill!", "BillStartDate!", "TaxCodeId!", "RestrictDownPayment!", "InvoiceDescription", "TopComment!", "BottomComment!", "WorkRoleId!", "WorkTypeId!", "ProjectTypeId!", "InvoiceTemplateId!", "BillableTimeInvoice!", "BillableExpenseInvoice!", "BillableProductInvoice!", "BoardId!", "BoardDefaultFlag!", "ServiceTypeId!", "UpdatedBy", "LastUpdate!" },
            ["AgreementSite"] = new[] { "Id!0", "AgreementId!", "CompanyId!", "AddressId!", "LastUpdate!0001-01-01T00:00:00", "UpdatedBy" },
            ["AgreementSiteFindResult"] = new[] { "Id!0", "AgreementId!", "CompanyId!", "AddressId!", "LastUpdate!0001-01-01T00:00:00", "UpdatedBy" },
        };

        /// <summary>The item contract of the list members.</summary>
        private static readonly Dictionary<string, string> ListItems = new Dictionary<string, string>
        {
            ["LineItems"] = "PurchaseOrderLineItem", ["ExpenseDetails"] = "ExpenseDetail", ["ProductDetails"] = "ProductDetail",
            ["TimeDetails"] = "TimeDetail", ["SalesTaxDetails"] = "SalesTaxDetail", ["AgreementDetails"] = "AgreementDetail",
            ["OpportunityItems"] = "OpportunityItem", ["Notes"] = "Note", ["ForecastDetails"] = "ForecastDetail", ["OpportunityCustomFields"] = "OpportunityCustomField",
            ["BundleComponents"] = "Component", ["Addresses"] = "CompanyAddress", ["Emails"] = "ContactCommunicationItem", ["Phones"] = "ContactCommunicationItem", ["Faxes"] = "ContactCommunicationItem",
        };

        /// <summary>The purchase orders and invoices the SOAP APIs keep, in their data contract's form.</summary>
        public const string PurchaseOrders = "soap/purchaseorders", Invoices = "soap/invoices", Companies = "soap/companies", Contacts = "soap/contacts",
            Opportunities = "soap/opportunities", Products = "soap/products", Agreements = "soap/agreements";

        /// <summary>The records an agreement holds, kept by the contract name (with its AgreementId): the API's finds and reads of each.</summary>
        public static readonly string[] AgreementParts = { "AgreementAddition", "AgreementAdjustment", "AgreementWorkRole", "AgreementWorkType", "AgreementSite" };

        public static string AgreementPart(string contract) => "soap/" + contract.ToLowerInvariant();

        /// <summary>The rows of a report, as the Reporting API's queries read them.</summary>
        public static string ReportRows(string report) => "reports/" + report.ToLowerInvariant();

        /// <summary>Adds a report with its fields ("name:Type", Type one of Text, Numeric, Boolean, DateTime; a trailing ? makes it nullable).</summary>
        public JObject AddReport(string name, params string[] fields) => Add(Reports, new
        {
            name,
            fields = fields.Select(f => new { name = f.Split(':')[0], type = f.Split(':')[1].TrimEnd('?'), nullable = f.EndsWith("?") })
        });

        /// <summary>Adds a record of a SOAP API with its Id and LastUpdated time.</summary>
        public JObject AddRecord(string collection, object record, string lastUpdated = null)
        {
            var json = JObject.FromObject(record);
            json["Id"] = json["Id"] ?? Store.NextId();
            json["LastUpdated"] = lastUpdated ?? JsonStore.Now();
            Store[collection].Add(json);
            return json;
        }

        /// <summary>A find result of a purchase order or invoice: its own fields and those of its vendor, ship-to or company, flattened.</summary>
        private static JObject FindResult(JObject record)
        {
            var result = new JObject(record.Properties().Where(p => !(p.Value is JObject) && !(p.Value is JArray)));
            if (record["DefaultAddress"] is JObject address)
            {
                result["City"] = address["City"];
                result["Zip"] = address["Zip"];
            }
            foreach (var link in new[] { "VendorCompany", "ShipToCompany", "Company" })
            {
                if (record[link] is JObject linked)
                {
                    result[link + "Id"] = linked["Id"];
                    result[link + "Name"] = linked["Name"] ?? linked["CompanyName"];
                }
            }
            return result;
        }

        /// <summary>A record sent in a call, as the store keeps it: members by name, records and lists as JSON.</summary>
        private static JObject Parse(XElement element)
        {
            var record = new JObject();
            foreach (var member in element?.Elements() ?? Enumerable.Empty<XElement>())
            {
                if ((bool?)member.Attribute(Instance + "nil") == true) continue;
                var name = member.Name.LocalName;
                if (ListItems.ContainsKey(name) || name == "StreetLines")
                {
                    record[name] = new JArray(member.Elements().Select(i => i.HasElements ? (JToken)Parse(i) : (string)i));
                }
                else if (member.HasElements)
                {
                    record[name] = Parse(member);
                }
                else
                {
                    record[name] = int.TryParse(member.Value, out var number) && (name == "Id" || name.EndsWith("Id")) ? (JToken)number : member.Value;
                }
            }
            return record;
        }

        /// <summary>Adds a company, or updates the one with the record's Id; identifiers are unique, and new addresses get ids.</summary>
        private JObject SaveCompany(JObject company)
        {
            var id = (int?)company["Id"] ?? 0;
            if (string.IsNullOrWhiteSpace((string)company["CompanyName"]))
            {
                throw new ArgumentException("Company name is required.");
            }
            if (Store[Companies].Any(c => (int?)c["Id"] != id && string.Equals((string)c["CompanyIdentifier"], (string)company["CompanyIdentifier"], StringComparison.OrdinalIgnoreCase)))
            {
                throw new ArgumentException($"Company id is not unique: {company["CompanyIdentifier"]}");
            }
            foreach (var address in (company["Addresses"] as JArray ?? new JArray()).OfType<JObject>().Concat(new[] { company["DefaultAddress"] as JObject }).Where(a => a != null))
            {
                if (((int?)address["Id"] ?? 0) == 0) address["Id"] = Store.NextId();
            }
            return Save(Companies, id, company, "company");
        }

        /// <summary>Adds a contact, or updates the one with the record's Id; its company must exist.</summary>
        private JObject SaveContact(JObject contact)
        {
            var identifier = (string)contact["CompanyIdentifier"];
            if (!string.IsNullOrEmpty(identifier) && !Store[Companies].Any(c => string.Equals((string)c["CompanyIdentifier"], identifier, StringComparison.OrdinalIgnoreCase)))
            {
                throw new ArgumentException($"Cannot find company: {identifier}");
            }
            contact["CompanyId"] = Store[Companies].FirstOrDefault(c => string.Equals((string)c["CompanyIdentifier"], identifier, StringComparison.OrdinalIgnoreCase))?["Id"];
            return Save(Contacts, (int?)contact["Id"] ?? 0, contact, "contact");
        }

        /// <summary>Adds an opportunity, or updates the one with the record's Id; its company and contact must exist, its items are kept.</summary>
        private JObject SaveOpportunity(JObject opportunity)
        {
            var company = Store[Companies].FirstOrDefault(c => string.Equals((string)c["CompanyIdentifier"], (string)opportunity["CompanyIdentifier"], StringComparison.OrdinalIgnoreCase))
                ?? throw new ArgumentException("companyid is invalid: " + opportunity["CompanyIdentifier"]);
            if (((int?)opportunity["ContactId"] ?? 0) != 0 && !Store[Contacts].Any(c => (int?)c["Id"] == (int?)opportunity["ContactId"]))
            {
                throw new ArgumentException("Contact is invalid: " + opportunity["ContactId"]);
            }
            opportunity["CompanyId"] = company["Id"];
            opportunity["CompanyName"] = company["CompanyName"];
            var id = (int?)opportunity["Id"] ?? 0;
            var items = id == 0 ? null : Store[Opportunities].FirstOrDefault(o => (int?)o["Id"] == id)?["OpportunityItems"];
            opportunity.Remove("OpportunityItems");
            var saved = Save(Opportunities, id, opportunity, "opportunity");
            saved["OpportunityItems"] = items ?? new JArray();
            return saved;
        }

        /// <summary>Adds an item to its opportunity, or updates the item with the record's Id; a product named by ItemId must exist.</summary>
        private JObject SaveOpportunityItem(JObject item)
        {
            var opportunity = Store[Opportunities].FirstOrDefault(o => (int?)o["Id"] == (int?)item["OpportunityId"]) ?? throw new KeyNotFoundException("Record not found: there is no opportunity with id " + item["OpportunityId"]);
            if (item["ItemId"] != null && !Store[Products].Any(p => (int?)p["Id"] == (int?)item["ItemId"]))
            {
                throw new ArgumentException("Could not find product for item " + item["ItemId"]);
            }
            var items = opportunity["OpportunityItems"] as JArray ?? (JArray)(opportunity["OpportunityItems"] = new JArray());
            var existing = items.OfType<JObject>().FirstOrDefault(i => (int?)i["Id"] == ((int?)item["Id"] ?? 0));
            if (existing != null) items.Remove(existing);
            item["Id"] = existing?["Id"] ?? Store.NextId();
            items.Add(item);
            return item;
        }

        private JObject SaveCommunicationItem(int? contactId, JObject item)
        {
            var contact = Store[Contacts].FirstOrDefault(c => (int?)c["Id"] == contactId) ?? throw new KeyNotFoundException("There is no contact with rec id " + contactId);
            var items = contact["CommunicationItems"] as JArray ?? (JArray)(contact["CommunicationItems"] = new JArray());
            var existing = items.OfType<JObject>().FirstOrDefault(i => (int?)i["Id"] == ((int?)item["Id"] ?? 0));
            if (existing != null) items.Remove(existing);
            item["Id"] = existing?["Id"] ?? Store.NextId();
            items.Add(item);
            return item;
        }

        private JObject Save(string collection, int id, JObject record, string what)
        {
            var existing = id == 0 ? null : Store[collection].FirstOrDefault(r => (int?)r["Id"] == id) ?? throw new KeyNotFoundException($"Record not found: there is no {what} with id {id}.");
            record["Id"] = id == 0 ? Store.NextId() : id;
            record["LastUpdated"] = JsonStore.Now();
            if (existing != null)
            {
                record["CommunicationItems"] = existing["CommunicationItems"];
                Store[collection][Store[collection].IndexOf(existing)] = record;
            }
            else
            {
                Store[collection].Add(record);
            }
            return record;
        }

        private JObject Get(string collection, XElement call, string what)
        {
            var id = Number(call, "id");
            return Store[collection].FirstOrDefault(r => (int?)r["Id"] == id) ?? throw new KeyNotFoundException($"Record not found: there is no {what} with id {id}.");
        }

        private StandInResponse CompanyInfo(StandInRequest request) => string.Equals(request.Values["company"], _company, StringComparison.OrdinalIgnoreCase)
            ? StandInResponse.Json(new JObject { ["CompanyName"] = _company, ["Codebase"] = "v4_6_release/" })
            : new StandInResponse { Content = Encoding.UTF8.GetBytes("null") };

        private StandInResponse Soap(StandInRequest request)
        {
            XElement call;
            try
            {
                call = XDocument.Parse(request.Text).Root.Element(Soap11 + "Body").Elements().First();
            }
            catch (Exception ex)
            {
                return Fault("Client", "The request is not a SOAP message: " + ex.Message);
            }
            var credentials = call.Element(Api + "credentials");
            if ((string)credentials?.Element(Api + "CompanyId") != _company)
            {
                return Fault("Server", "System.Web.Services.Protocols.SoapException: Cannot find company in velriren config.xml");
            }
            if ((string)credentials.Element(Api + "IntegratorLoginId") != _user || (string)credentials.Element(Api + "IntegratorPassword") != _password)
            {
                return Fault("Server", "System.Web.Services.Protocols.SoapException: Username or password is incorrect.");
            }
            var service = request.Values["service"];
            var operation = call.Name.LocalName;
            try
            {
                switch (service + "/" + operation)
                {
                    case "ReportingApi.asmx/GetReports":
                        var withFields = Flag(call, "includeFields") ?? false;
                        return Reply(operation, new XElement(Api + "GetReportsResult", Store[Reports].Select(r => Report(r, withFields))));
                    case "ReportingApi.asmx/RunReportQuery":
                        return Reply(operation, new XElement(Api + "RunReportQueryResult", Query(call).Select((row, i) => ResultRow(Arg(call, "reportName"), row, i + 1))));
                    case "InvoiceApi.asmx/FindInvoices":
                        var open = Flag(call, "isOpen");
                        var invoices = Page(Where(Store[Invoices].Select(FindResult).Where(i => open == null || (bool?)i["Closed"] != open), Arg(call, "conditions")), call);
                        return Reply(operation, new XElement(Api + "FindInvoicesResult", invoices.Select(r => Record("InvoiceFindResult", "InvoiceFindResult", r))));
                    case "InvoiceApi.asmx/GetInvoice":
                        return Reply(operation, Record("GetInvoiceResult", "Invoice", Get(Invoices, call, "invoice")));
                    case "CompanyApi.asmx/FindCompanies":
                        return Reply(operation, new XElement(Api + "FindCompaniesResult", Page(Where(Store[Companies].Select(FindResult), Arg(call, "conditions")), call).Select(c => Record("CompanyFindResult", "CompanyFindResult", c))));
                    case "CompanyApi.asmx/GetCompany":
                        return Reply(operation, Record("GetCompanyResult", "Company", Get(Companies, call, "company")));
                    case "CompanyApi.asmx/AddOrUpdateCompany":
                        return Reply(operation, Record("AddOrUpdateCompanyResult", "Company", SaveCompany(Parse(call.Element(Api + "company")))));
                    case "ContactApi.asmx/FindContacts":
                        return Reply(operation, new XElement(Api + "FindContactsResult", Page(Where(Store[Contacts].Select(FindResult), Arg(call, "conditions")), call).Select(c => Record("ContactFindResult", "ContactFindResult", c))));
                    case "ContactApi.asmx/GetContact":
                        return Reply(operation, Record("GetContactResult", "Contact", Get(Contacts, call, "contact")));
                    case "ContactApi.asmx/AddOrUpdateContact":
                        return Reply(operation, Record("AddOrUpdateContactResult", "Contact", SaveContact(Parse(call.Element(Api + "contact")))));
                    case "ContactApi.asmx/GetAllContactCommunicationItems":
                        var owner = Store[Contacts].FirstOrDefault(c => (int?)c["Id"] == Number(call, "contactId")) ?? throw new KeyNotFoundException("There is no contact with rec id " + Arg(call, "contactId"));
                        return Reply(operation, new XElement(Api + "GetAllContactCommunicationItemsResult", (owner["CommunicationItems"] as JArray ?? new JArray()).Select(i => Record("ContactCommunicationItem", "ContactCommunicationItem", (JObject)i))));
                    case "ContactApi.asmx/AddOrUpdateContactCommunicationItem":
                        return Reply(operation, Record("AddOrUpdateContactCommunicationItemResult", "ContactCommunicationItem", SaveCommunicationItem(Number(call, "contactId"), Parse(call.Element(Api + "communicationItem")))));
                    case "OpportunityApi.asmx/FindOpportunities":
                        var isOpen = Flag(call, "isOpen");
                        var opportunities = Page(Where(Store[Opportunities].Select(FindResult).Where(o => isOpen == null || ((bool?)o["Closed"] ?? false) != isOpen), Arg(call, "conditions")), call);
                        return Reply(operation, new XElement(Api + "FindOpportunitiesResult", opportunities.Select(o => Record("OpportunityFindResult", "OpportunityFindResult", o))));
                    case "OpportunityApi.asmx/GetOpportunity":
                        return Reply(operation, Record("GetOpportunityResult", "Opportunity", Get(Opportunities, call, "opportunity")));
                    case "OpportunityApi.asmx/AddOrUpdateOpportunity":
                        return Reply(operation, Record("AddOrUpdateOpportunityResult", "Opportunity", SaveOpportunity(Parse(call.Element(Api + "opportunity")))));
                    case "OpportunityApi.asmx/AddOrUpdateOpportunityItem":
                        return Reply(operation, Record("AddOrUpdateOpportunityItemResult", "OpportunityItem", SaveOpportunityItem(Parse(call.Element(Api + "item")))));
                    case "ProductApi.asmx/GetProduct":
                        return Reply(operation, Record("GetProductResult", "Product", Get(Products, call, "product")));
                    case "AgreementApi.asmx/FindAgreements":
                        var openOnly = Flag(call, "isOpen");
                        var agreements = Page(Where(Store[Agreements].Select(FindResult).Where(a => openOnly == null || ((bool?)a["CancelledFlag"] ?? false) != openOnly), Arg(call, "conditions")), call);
                        return Reply(operation, new XElement(Api + "FindAgreementsResult", agreements.Select(a => Record("AgreementFindResult", "AgreementFindResult", a))));
                    case "AgreementApi.asmx/GetAgreement":
                        return Reply(operation, Record("GetAgreementResult", "Agreement", Get(Agreements, call, "agreement")));
                    case var part when service == "AgreementApi.asmx" && AgreementParts.Any(p => operation == "Find" + p + "s" || operation == "Get" + p):
                        var contract = AgreementParts.First(p => operation == "Find" + p + "s" || operation == "Get" + p);
                        return operation.StartsWith("Get")
                            ? Reply(operation, Record(operation + "Result", contract, Get(AgreementPart(contract), call, contract)))
                            : Reply(operation, new XElement(Api + (operation + "Result"), Page(Where(Store[AgreementPart(contract)], Arg(call, "conditions")), call).Select(r => Record(contract + "FindResult", contract + "FindResult", r))));
                    case "PurchasingApi.asmx/FindPurchaseOrders":
                        var orders = Page(Where(Store[PurchaseOrders].Select(FindResult), Arg(call, "conditions")), call);
                        return Reply(operation, new XElement(Api + "FindPurchaseOrdersResult", orders.Select(r => Record("PurchaseOrderFindResult", "PurchaseOrderFindResult", r))));
                    case "PurchasingApi.asmx/GetPurchaseOrder":
                        return Reply(operation, Record("GetPurchaseOrderResult", "PurchaseOrder", Get(PurchaseOrders, call, "purchase order")));
                }
            }
            catch (Exception ex)
            {
                return Fault("Server", "System.Web.Services.Protocols.SoapException: " + ex.GetType().FullName + ": " + ex.Message);
            }
            return Fault("Client", $"{service} has no operation {operation}.");
        }

        private static string Arg(XElement call, string name) => (string)call.Element(Api + name);

        private static bool? Flag(XElement call, string name) => string.IsNullOrEmpty(Arg(call, name)) ? (bool?)null : bool.Parse(Arg(call, name));

        private static int? Number(XElement call, string name) => string.IsNullOrEmpty(Arg(call, name)) ? (int?)null : int.Parse(Arg(call, name));

        /// <summary>The records in the call's order, skipped and limited.</summary>
        private List<JObject> Page(List<JObject> records, XElement call)
        {
            var orderBy = Arg(call, "orderBy");
            if (!string.IsNullOrWhiteSpace(orderBy))
            {
                var parts = orderBy.Trim().Split(' ');
                Func<JObject, IComparable> key = r => Comparable(Resolve(r, parts[0]));
                records = (parts.Length > 1 && parts[1].Equals("desc", StringComparison.OrdinalIgnoreCase) ? records.OrderByDescending(key) : records.OrderBy(key)).ToList();
            }
            IEnumerable<JObject> page = records.Skip(Number(call, "skip") ?? 0);
            return (Number(call, "limit") is int limit && limit > 0 ? page.Take(limit) : page).ToList();
        }

        private List<JObject> Query(XElement call)
        {
            var name = Arg(call, "reportName");
            if (!Store[Reports].Any(r => string.Equals((string)r["name"], name, StringComparison.OrdinalIgnoreCase)))
            {
                throw new ArgumentException($"The report {name} was not found.");
            }
            return Page(Where(Store[ReportRows(name)], Arg(call, "conditions")), call);
        }

        private static XElement Report(JObject report, bool withFields) => new XElement(Api + "Report",
            new XElement(Api + "Name", (string)report["name"]), new XElement(Api + "Id", (long)report["id"]),
            new XElement(Api + "Url", "reports/" + (string)report["name"]), new XElement(Api + "IsCustom", false),
            new XElement(Api + "VisibleFlag", true), new XElement(Api + "OpenNewWindowFlag", false),
            withFields ? report["fields"].Select(f => new XElement(Api + "Field", new XElement(Api + "Name", (string)f["name"]),
                new XElement(Api + "Type", (string)f["type"]), new XElement(Api + "IsNullable", (bool)f["nullable"]))) : null);

        private XElement ResultRow(string reportName, JObject row, int number)
        {
            var report = Store[Reports].First(r => string.Equals((string)r["name"], reportName, StringComparison.OrdinalIgnoreCase));
            return new XElement(Api + "ResultRow", new XElement(Api + "Number", number),
                report["fields"].Select(f => new XElement(Api + "Value", new XElement(Api + "Name", (string)f["name"]),
                    new XElement(Api + "Type", (string)f["type"]), new XElement(Api + "IsNullable", (bool)f["nullable"]),
                    new XElement(Api + "Value", Text(Resolve(row, (string)f["name"]))))));
        }

        private static string Text(JToken token) => token == null || token.Type == JTokenType.Null ? null
            : token.Type == JTokenType.Date ? ((DateTime)token).ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture)
            : token.Type == JTokenType.Boolean ? ((bool)token ? "true" : "false")
            : Convert.ToString(((JValue)token).Value, CultureInfo.InvariantCulture);

        /// <summary>
        /// A kept record as a data contract: its members in the contract's order (by name where the contract
        /// states none), records and lists as their own contracts, missing required members with their
        /// default or nil.
        /// </summary>
        private static XElement Record(string element, string contract, JObject record)
        {
            var result = new XElement(Api + element);
            if (Contracts.TryGetValue(contract, out var members))
            {
                foreach (var member in members)
                {
                    var name = member.Split('!')[0];
                    var value = record[name];
                    if (value != null && value.Type != JTokenType.Null)
                    {
                        result.Add(Member(name, value));
                    }
                    else if (member.Contains("!"))
                    {
                        var fallback = member.Substring(name.Length + 1);
                        result.Add(fallback.Length > 0 ? new XElement(Api + name, fallback) : new XElement(Api + name, new XAttribute(Instance + "nil", true)));
                    }
                }
            }
            else
            {
                result.Add(record.Properties().Where(p => p.Value.Type != JTokenType.Null && p.Name != "CommunicationItems").OrderBy(p => p.Name, StringComparer.Ordinal).Select(p => Member(p.Name, p.Value)));
            }
            return result;
        }

        private static XElement Member(string name, JToken value)
        {
            if (value is JObject child) return Record(name, name, child);
            if (value is JArray items) return new XElement(Api + name, items.Select(i => i is JObject item ? Record(ListItems.TryGetValue(name, out var contract) ? contract : name, contract ?? name, item) : new XElement(Api + "string", Text(i))));
            return new XElement(Api + name, Text(value));
        }

        private static StandInResponse Reply(string operation, XElement result) =>
            SoapXml(200, new XElement(Api + (operation + "Response"), result));

        private static StandInResponse Fault(string code, string message) => SoapXml(500, new XElement(Soap11 + "Fault",
            new XElement("faultcode", "soap:" + code), new XElement("faultstring", message)));

        private static StandInResponse SoapXml(int status, XElement body) => new StandInResponse
        {
            Status = status,
            ContentType = "text/xml; charset=utf-8",
            Content = Encoding.UTF8.GetBytes(new XElement(Soap11 + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Soap11), new XElement(Soap11 + "Body", body)).ToString(SaveOptions.DisableFormatting))
        };

        #endregion

        #region Accounting interface

        /// <summary>Adds a GL entry (invoice, expense or inventory) that is not yet batched.</summary>
        public JObject AddGlEntry(string type, string documentNumber, decimal amount, string date, int locationId = 1)
        {
            var entry = new JObject
            {
                ["RecID"] = Store.NextId(), ["Type"] = type, ["DocumentNumber"] = documentNumber, ["Amount"] = amount,
                ["Date"] = date, ["LocationID"] = locationId, ["BatchID"] = null, ["Payments"] = new JArray()
            };
            Store[GlEntries].Add(entry);
            return entry;
        }

        private StandInResponse Accounting(StandInRequest request)
        {
            var method = request.Query["method"];
            if (method == "GetClientToken")
            {
                var token = Guid.NewGuid().ToString();
                lock (_tokens) _tokens.Add(token);
                return Xml(new XElement("PsaToken", token));
            }

            var guid = request.Query["guid"] ?? "";
            bool known;
            lock (_tokens) known = _tokens.Contains(guid);
            if (!known || request.Query["company"] != _company || request.Query["username"] != _user || request.Query["password"] != Hash(guid + _password))
            {
                return Xml(new XElement("PsaError", "The login details are not valid."));
            }

            var form = HttpUtility.ParseQueryString(request.Text);
            var parameters = (form["paramList"] ?? "").Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(p => p.Split(new[] { '_' }, 2)).ToDictionary(p => p[0], p => p.Length > 1 ? p[1] : "");
            Func<string, string> param = name => parameters.TryGetValue(name, out var value) ? value : "";
            Func<string, List<long>> ids = name => param(name).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(long.Parse).ToList();
            var entries = Store[GlEntries];

            switch (method)
            {
                case "GetUnpostedInvoices":
                    return Xml(new XElement("PsaData", entries.Where(e => (string)e["Type"] == "Invoice" && e["BatchID"].Type == JTokenType.Null).Select(Entry)));
                case "UpdateBatch":
                {
                    var batch = param("GLBatchID");
                    if (batch == "") return Xml(new XElement("PsaError", "A GL batch id is required."));
                    var listed = ids("GLEntryRecIDList");
                    var unknown = listed.Where(i => !entries.Any(e => (long)e["RecID"] == i && e["BatchID"].Type == JTokenType.Null)).ToList();
                    if (unknown.Count > 0) return Xml(new XElement("PsaError", $"GL entries {string.Join(",", unknown)} are not unposted entries."));
                    var batched = entries.Where(e => e["BatchID"].Type == JTokenType.Null && (listed.Count == 0 || listed.Contains((long)e["RecID"]))).ToList();
                    batched.ForEach(e => e["BatchID"] = batch);
                    return Xml(new XElement("PsaData", new XElement("GLBatch", new XAttribute("GLBatchID", batch), batched.Select(Entry))));
                }
                case "CreateBatch":
                case "ReCreateBatch":
                {
                    var batch = param("GLBatchID");
                    var inBatch = entries.Where(e => method == "CreateBatch" ? e["BatchID"].Type == JTokenType.Null : (string)e["BatchID"] == batch).ToList();
                    if (inBatch.Count == 0 && method == "ReCreateBatch") return Xml(new XElement("PsaError", $"The GL batch {batch} was not found."));
                    DateTime thru;
                    var hasThru = DateTime.TryParse(param("ThruDate"), CultureInfo.InvariantCulture, DateTimeStyles.None, out thru);
                    var owner = param("OwnerLevel");
                    var chosen = inBatch.Where(e =>
                    {
                        var type = (string)e["Type"];
                        var recId = (long)e["RecID"];
                        if (param("Export" + (type == "Invoice" ? "Invoices" : type == "Expense" ? "Expenses" : "Inventory")) != "True") return false;
                        var included = ids("Included" + type + "RecIDs");
                        if (included.Count > 0 && !included.Contains(recId)) return false;
                        if (ids("Excluded" + type + "RecIDs").Contains(recId)) return false;
                        if (hasThru && DateTime.Parse((string)e["Date"], CultureInfo.InvariantCulture) > thru) return false;
                        return owner == "" || owner == "0" || owner == (string)e["LocationID"];
                    }).ToList();
                    if (method == "CreateBatch") chosen.ForEach(e => e["BatchID"] = batch);
                    return Xml(new XElement("PsaData", new XElement("GLBatch", new XAttribute("GLBatchID", batch), chosen.Select(Entry))));
                }
                case "UpdateInvoicePayment":
                {
                    var invoice = entries.FirstOrDefault(e => (string)e["Type"] == "Invoice" && (string)e["DocumentNumber"] == param("InvoiceNumber"));
                    if (invoice == null) return Xml(new XElement("PsaData", $"Invoice {param("InvoiceNumber")} was not found."));
                    ((JArray)invoice["Payments"]).Add(new JObject { ["PaidAmount"] = decimal.Parse(param("PaidAmount"), CultureInfo.InvariantCulture), ["DatePaid"] = param("DatePaid") });
                    return Xml(new XElement("PsaData", $"Invoice payment update was successful for invoice {param("InvoiceNumber")}."));
                }
                default:
                    return Xml(new XElement("PsaError", $"The method {method} is not known."));
            }
        }

        private static XElement Entry(JObject e) => new XElement("GLEntry", new XAttribute("RecID", (long)e["RecID"]), new XAttribute("Type", (string)e["Type"]),
            new XAttribute("DocumentNumber", (string)e["DocumentNumber"]), new XAttribute("Amount", (decimal)e["Amount"]), new XAttribute("Date", (string)e["Date"]));

        /// <summary>The password the interface expects: MD5 of the token and the password (UTF-16), in hex.</summary>
        private static string Hash(string text)
        {
            using (var md5 = MD5.Create())
            {
                return string.Concat(md5.ComputeHash(Encoding.Unicode.GetBytes(text)).Select(b => b.ToString("X2")));
            }
        }

        private static StandInResponse Xml(XElement body) => new StandInResponse { Content = Encoding.UTF8.GetBytes(body.ToString(SaveOptions.DisableFormatting)), ContentType = "text/xml; charset=utf-8" };

        #endregion
    }
}
