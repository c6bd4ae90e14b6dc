/*
 * Freight charge on a document, with its tax code, two tax amounts and an optional job-site split.
 */
namespace Quaberia.ERP.Sage50CAV2024_1.Model
{
    using System.Collections.Generic;

    public class Freight
    {
        public double? Amount { get; set; }

        public string TaxCode { get; set; }

        public double? Tax1Amount { get; set; }

        public double? Tax2Amount { get; set; }

        public List<JobSite> JobSites { get; set; }
    }
}
