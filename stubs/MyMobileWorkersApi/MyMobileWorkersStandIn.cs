// Stands in for the My Mobile Workers web API of one company, https://api.mymobileworkers.com:8181/api/1/,
// for the calls its connector makes: the key test, and the lists of categories, items, mobile users
// and routes, the uploads of categories, items and customers, the jobs updated between two times,
// one job, the invoices since a time, and the job status and invoice/PO number updates. It keeps what it is sent and
// seeded with, answers reads from it, refuses a record without a name, and refuses (401) a request
// whose api_key (in the body for uploads) is not the company's.
using System;
using System.Globalization;
using System.Linq;
using ApiStandIn;
using Newtonsoft.Json.Linq;

namespace MyMobileWorkersApi
{
    public class MyMobileWorkersStandIn : StandInServer
    {
        public const string Host = "api.mymobileworkers.com";

        public string ApiKey { get; }

        public MyMobileWorkersStandIn(string apiKey)
        {
            ApiKey = apiKey;
            HttpsPort = 8181;

            Route("GET", "/api/1/companies/company/test_key", r => StandInResponse.Json(new JObject { ["success_message"] = "Api key is valid" }));
            Route("GET", "/api/1/categories/all", r => StandInResponse.Json(new JArray(Store["categories"])));
            Route("GET", "/api/1/items/all", r => StandInResponse.Json(new JArray(Store["items"])));
            Route("GET", "/api/1/mobile_users", r => StandInResponse.Json(new JArray(Store["mobile_users"])));
            // The routes reply is the object that holds the list (the connector reads it without a root).
            Route("GET", "/api/1/routes/route/all", r => StandInResponse.Json(new JObject { ["routes"] = new JArray(Store["routes"]) }));
            Route("POST", "/api/1/categories", r => Upload(r, "categories", "name"));
            Route("POST", "/api/1/items", r => Upload(r, "items", "item_name"));
            Route("POST", "/api/1/companies/company/customers/customer", r => Upload(r, "customers", "customer_name"));
            Route("GET", "/api/1/jobs/updated_between", Jobs);
            Route("GET", "/api/1/jobs/status", Jobs);
            Route("GET", "/api/1/jobs/job", r => Store["jobs"].Find(j => (string)j["job_number"] == r.Query["job_number"]) is JObject job ? StandInResponse.Json(job) : StandInResponse.Json(new JObject { ["error"] = "Job not found" }, 404));
            Route("GET", "/api/1/invoices/since", Invoices);
            Route("POST", "/api/1/jobs/job/status/update", r => UpdateJob(r, job => job["status"] = r.Query["status"]));
            Route("POST", "/api/1/jobs/job/status/invoicing", r => UpdateJob(r, job => { }));
            Route("POST", "/api/1/jobs/job/status/update_invoice", r => UpdateJob(r, job => { }));
            Start(Host);
        }

        public void Reset()
        {
            Store.Clear();
            lock (Requests) Requests.Clear();
        }

        /// <summary>
        /// Adds each record of the list under root, or replaces the one of that name when
        /// update_existing is true; a record without a name is refused. Answers the names that
        /// succeeded and those that failed with their errors.
        /// </summary>
        private StandInResponse Upload(StandInRequest request, string root, string replyName)
        {
            var body = (JObject)request.Json();
            var successful = new JArray();
            var failed = new JArray();
            foreach (JObject record in body[root] ?? new JArray())
            {
                var name = (string)record["name"];
                if (string.IsNullOrEmpty(name))
                {
                    failed.Add(new JObject { [replyName] = name, ["errors"] = new JArray(new JObject { ["error_code"] = "400", ["error_message"] = "The name is required" }) });
                    continue;
                }
                var existing = Store[root].Find(r => (string)r["name"] == name);
                if (existing != null && (string)body["update_existing"] == "true") Store.Update(existing, record);
                else Store.Add(root, record);
                successful.Add(new JObject { [replyName] = name });
            }
            return StandInResponse.Json(new JObject { ["successful"] = successful, ["failed"] = failed });
        }

        /// <summary>The jobs of the status given that were updated between start_date and end_date.</summary>
        private StandInResponse Jobs(StandInRequest request)
        {
            var start = DateTime.Parse(request.Query["start_date"], CultureInfo.InvariantCulture);
            var end = DateTime.Parse(request.Query["end_date"], CultureInfo.InvariantCulture);
            var jobs = Store["jobs"].Where(j => (string)j["status"] == request.Query["status"])
                .Where(j => { var updated = DateTime.Parse((string)j["updated_at"], CultureInfo.InvariantCulture); return updated >= start && updated <= end; });
            return StandInResponse.Json(new JObject { ["jobs"] = new JArray(jobs) });
        }

        /// <summary>The invoices updated after since, of jobs with the status given if one is.</summary>
        private StandInResponse Invoices(StandInRequest request)
        {
            var since = DateTime.Parse(request.Query["since"], CultureInfo.InvariantCulture);
            var status = request.Query["status"];
            var invoices = Store["invoices"].Where(i => DateTime.Parse((string)i["updated_at"], CultureInfo.InvariantCulture) > since && (status == null || (string)i["job_status"] == status));
            return StandInResponse.Json(new JObject { ["invoices"] = new JArray(invoices) });
        }

        /// <summary>Changes the job of the job_number given and sets the po_no and invoice_number sent; an unknown job number fails.</summary>
        private StandInResponse UpdateJob(StandInRequest request, Action<JObject> change)
        {
            var number = request.Query["job_number"];
            var job = Store["jobs"].Find(j => (string)j["job_number"] == number);
            if (job == null)
            {
                return StandInResponse.Json(new JObject { ["failed"] = new JArray(new JObject { ["job_number"] = number, ["errors"] = new JArray(new JObject { ["error_code"] = "404", ["error_message"] = "Job not found" }) }) });
            }
            change(job);
            foreach (var key in new[] { "po_no", "invoice_number" })
            {
                if (request.Query[key] != null) job[key] = request.Query[key];
            }
            job["updated_at"] = JsonStore.Now();
            return StandInResponse.Json(new JObject { ["successful"] = new JArray(new JObject { ["job_number"] = number }) });
        }

        protected override StandInResponse Authenticate(StandInRequest request)
        {
            var key = request.Method == "POST" && request.Query["api_key"] == null ? (string)((JObject)request.Json())["key"] : request.Query["api_key"];
            if (key == ApiKey) return null;
            return StandInResponse.Json(new JObject { ["error"] = "Invalid api key" }, 401);
        }
    }
}
