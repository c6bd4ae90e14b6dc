/*
 * Exports EKM orders through the export base. When Modified is selected it filters on last_updated
 * after the saved modified date. Otherwise there is no default filter, so every order is paged
 * unless Query narrows it.
 */
using Quaberia.Core.Attributes;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.Ekm.Objects;

namespace Quaberia.Ecommerce.Ekm.Tasks
{
    [Task("Export Orders", "Workflow")]
    [HelpLink("ekm/export-orders.html")]
    public class ExportOrders : EkmExportBase<Order, ModifiedAllExportSettings>
    {
        public ExportOrders() : base("orders")
        {
            Name = "Export Orders";
        }

        protected override string GetResource()
        {
            return "orders";
        }

        protected override string GetSearchQuery(QuaberiaObject input)
        {
            if (ExportSettings.ExportType == ModifiedAllExportSettings.ModifiedAllEnum.Modified)
            {
                // The date is converted to UTC and formatted in the invariant culture so the
                // filter is the same on any machine.
                return "last_updated gt " + ExportSettings.DateTimeModified.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ", System.Globalization.CultureInfo.InvariantCulture);
            }

            else return null;
        }
    }
}
