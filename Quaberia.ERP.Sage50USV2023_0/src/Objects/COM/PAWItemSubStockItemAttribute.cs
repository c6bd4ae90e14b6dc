/*
 * Plain pair of an ID and a description, both starting as empty strings rather than null.
 */
namespace Quaberia.ERP.Sage50USV2023_0.Objects.COM
{
    public class PAWItemSubStockItemAttribute
    {
        public string ID { get; set; }
        public string Description { get; set; }

        public PAWItemSubStockItemAttribute()
        {
            this.ID = "";
            this.Description = "";
        }
    }
}
