// Stands in for the maker's dashboard service at https://dashboard-service.example, to which a
// dashboard run with server rendering uploads its pages and from which the library's Delete removes
// a dashboard. POST /api keeps the dashboard it is sent (XML: Id, LicenseKey, Pages) under its Id,
// replacing one it holds with that Id; DELETE /api/{id} removes it, or answers 404 Not Found for an
// Id it does not hold. The screens that show a dashboard (dashboard-tv.example) are not served.
using System.Collections.Generic;
using System.Xml.Linq;
using ApiStandIn;
using Newtonsoft.Json.Linq;

namespace DashboardServiceApi
{
    public class DashboardServiceStandIn : StandInServer
    {
        public const string Host = "dashboard-service.example";

        /// <summary>The dashboards it holds, each as the XML it was sent, by Id.</summary>
        public Dictionary<string, XElement> Dashboards { get; } = new Dictionary<string, XElement>();

        public DashboardServiceStandIn()
        {
            Route("POST", "/api", Upload);
            Route("DELETE", "/api/{id}", Delete);
            Start(Host);
        }

        private StandInResponse Upload(StandInRequest request)
        {
            var dashboard = XElement.Parse(request.Text);
            lock (Dashboards) Dashboards[(string)dashboard.Element("Id")] = dashboard;
            return new StandInResponse();
        }

        private StandInResponse Delete(StandInRequest request)
        {
            lock (Dashboards)
            {
                if (!Dashboards.Remove(request.Values["id"])) return StandInResponse.Json(new JObject { ["errors"] = "Not Found" }, 404);
            }
            return new StandInResponse();
        }
    }
}
