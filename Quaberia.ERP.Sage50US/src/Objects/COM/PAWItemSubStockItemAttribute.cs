/*
 * Holds an ID and description pair; both start as empty strings rather than null.
 */
namespace Quaberia.ERP.Sage50US.Objects.COM
{
    public class PAWItemSubStockItemAttribute
    {
        public string ID { get; set; }
        public string Description { get; set; }

        public PAWItemSubStockItemAttribute()
        {
            ID = "";
            Description = "";
        }
    }
}
