/*
 * One line of a sales or purchase document: item, quantities, unit, pricing, tax code, account and
 * job-site split.
 */
namespace Quaberia.ERP.Sage50CAV2024_1.Model
{
    using System.Collections.Generic;
    
    public class LineItem
    {
        public string ItemNumber { get; set; }

        public string ItemExternalId { get; set; }

        public double? Quantity { get; set; }

        public double? Ordered { get; set; }

        public double? BackOrdered { get; set; }

        public string Unit { get; set; }

        public string Description { get; set; }

        public double? BasePrice { get; set; }

        public double? DiscountPercentage { get; set; }

        public double? Price { get; set; }

        public double? Amount { get; set; }

        public string TaxCode { get; set; }

        public string Account { get; set; }

        public List<JobSite> JobSites { get; set; }

        /// <summary>
        /// XmlSerializer calls this to decide whether to write ItemExternalId, so the element is
        /// left out when it is null or empty.
        /// </summary>
        public bool ShouldSerializeItemExternalId()
        {
            return !string.IsNullOrEmpty(ItemExternalId);
        }
    }
}
