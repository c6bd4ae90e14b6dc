/*
 * Account numbers for an item's Asset, Revenue, Cogs and Variance postings.
 */
namespace Quaberia.ERP.Sage50CAV2024_1.Model
{
    public class ItemAccounts
    {
        public string Asset { get; set; }

        public string Revenue { get; set; }

        public string Cogs { get; set; }

        public string Variance { get; set; }
    }
}
