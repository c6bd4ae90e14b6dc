/*
 * Exports EKM products through the export base. When Modified is selected it filters on
 * last_modified after the saved modified date. Otherwise there is no default filter, so every
 * product is paged unless Query narrows it.
 */
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.Ekm.Objects;

namespace Quaberia.Ecommerce.Ekm.Tasks
{
    [Task("Export Products", "Workflow")]
    [HelpLink("ekm/export-products.html")]
    public class ExportProducts : EkmExportBase<Product, ModifiedAllExportSettings>
    {
        public ExportProducts() : base("products")
        {
            Name = "Export Products";
        }

        protected override string GetResource()
        {
            return "products";
        }

        protected override string GetSearchQuery(QuaberiaObject input)
        {
            if (ExportSettings.ExportType == ModifiedAllExportSettings.ModifiedAllEnum.Modified)
            {
                // The date is converted to UTC and formatted in the invariant culture so the
                // filter is the same on any machine.
                return "last_modified gt " + ExportSettings.DateTimeModified.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ", System.Globalization.CultureInfo.InvariantCulture);
            }

            else return null;
        }
    }
}
