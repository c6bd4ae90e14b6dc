using System.Collections.Generic;

namespace Quaberia.Dashboards.Common.Models
{
    /// <summary>
    /// One computed dashboard page: its grid, look and the values of its elements.
    /// </summary>
    public class DashboardPage
    {
        public string Id { get; set; }

        public int PageNumber { get; set; }

        public string Title { get; set; }

        public StyleEnum Style { get; set; }

        public DisplayEnum Display { get; set; }

        public int Rows { get; set; }

        public int Columns { get; set; }

        public List<DashboardPageElement> Elements { get; set; }

        /// <summary>
        /// The file name of the page shown after this one, for locally written pages.
        /// </summary>
        public string NextPage { get; set; }
    }
}
