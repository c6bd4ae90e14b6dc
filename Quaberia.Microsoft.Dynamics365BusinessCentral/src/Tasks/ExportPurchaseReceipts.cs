/*
 * Exports purchase receipts through BaseExportTask, using "purchase_receipts" as the name passed
 * to the base class. GetApi supplies the receipt API. AddParameters builds the OData $expand list:
 * receipt lines are always expanded, while country/region, dimension set lines and vendor are
 * added only when their settings are true. All three settings start false, so a default run
 * requests receipts with their lines only. No ProcessRecord override exists here, so records get
 * no extra per-record work in this class.
 */
using System.ComponentModel;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Microsoft.Dynamics365BusinessCentral.ApiClient;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Interface;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Lookup;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Objects;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Tasks
{
    // Web Service: /api/v2.0/purchaseReceipts

    [Task("Export Purchase Receipts", TaskCategory.Workflow)]
    [HelpLink("https://docs.integration-platform.example/workflow/documentation/dynamics-365-business-central/export-purchase-receipts.html")]
    public class ExportPurchaseReceipts : BaseExportTask<Model.PurchaseReceipt>
    {
        // Task Settings

        [Category("Export Settings")]
        [DisplayName("Export Country/Regions")]
        [Description("Set to true to include country/regions in the export")]
        public bool ExportCountryRegions { get; set; }

        [Category("Export Settings")]
        [DisplayName("Export Dimension Set Lines")]
        [Description("Set to true to include dimension set lines in the export")]
        public bool ExportDimensionSetLines { get; set; }

        [Category("Export Settings")]
        [DisplayName("Export Vendors")]
        [Description("Set to true to include vendors in the export")]
        public bool ExportVendors { get; set; }

        public ExportPurchaseReceipts() : base("purchase_receipts")
        {
            Name = "Export Purchase Receipts";

            ExportCountryRegions = false;
            ExportDimensionSetLines = false;
            ExportVendors = false;
        }

        // BaseExportTask

        protected override IGettableApi<Model.PurchaseReceipt> GetApi()
        {
            return Client.PurchaseReceipts;
        }

        /// <summary>
        /// Appends names to parameters.Expand in a fixed order. With only ExportVendors set, the
        /// list gains purchaseReceiptLines and then vendor.
        /// </summary>
        protected override void AddParameters(ODataParameters parameters)
        {
            // Added unconditionally, so every request asks for receipt lines whatever the settings
            // are.
            parameters.Expand.Add("purchaseReceiptLines");

            if (ExportCountryRegions)
            {
                parameters.Expand.Add("countryRegion");
            }

            if (ExportDimensionSetLines)
            {
                parameters.Expand.Add("dimensionSetLines");
            }

            if (ExportVendors)
            {
                parameters.Expand.Add("vendor");
            }
        }
    }
}
