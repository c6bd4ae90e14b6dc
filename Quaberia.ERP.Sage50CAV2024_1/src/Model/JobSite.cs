/*
 * Share of an amount allocated to one job site, given as a percentage or an amount.
 */
namespace Quaberia.ERP.Sage50CAV2024_1.Model
{
    public class JobSite
    {
        public string Site { get; set; }

        public double? Percentage { get; set; }

        public double? Amount { get; set; }
    }
}
