using System.Collections.Generic;

namespace Quaberia.Dashboards.Common.Models
{
    /// <summary>
    /// All pages of one dashboard, as uploaded to the dashboard service.
    /// </summary>
    public class Dashboard
    {
        public string Id { get; set; }

        public string LicenseKey { get; set; }

        public List<DashboardPage> Pages { get; set; }
    }
}
