/*
 * Exports vendor payments through BaseExportTask. Dimension set lines and the vendor can
 * optionally be expanded, and both settings default to false. ProcessRecord sets the vendor's
 * ExternalId from Truth.GetExternalId using the vendor, its Id and Parent.Id. That step only acts
 * when a vendor object with a non-empty Id is present on the record.
 */
using System.ComponentModel;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Microsoft.Dynamics365BusinessCentral.ApiClient;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Interface;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Lookup;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Objects;
using static Quaberia.Core.RunTime;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Tasks
{
    // Web Service: /api/v2.0/vendorPayments

    [Task("Export Vendor Payments", TaskCategory.Workflow)]
    [HelpLink("https://docs.integration-platform.example/workflow/documentation/dynamics-365-business-central/export-vendor-payments.html")]
    public class ExportVendorPayments : BaseExportTask<Model.VendorPayment>
    {
        // Task Settings

        [Category("Export Settings")]
        [DisplayName("Export Dimension Set Lines")]
        [Description("Set to true to include dimension set lines in the export")]
        public bool ExportDimensionSetLines { get; set; }

        [Category("Export Settings")]
        [DisplayName("Export Vendors")]
        [Description("Set to true to include vendors in the export")]
        public bool ExportVendors { get; set; }

        public ExportVendorPayments() : base("vendor_payments")
        {
            Name = "Export Vendor Payments";

            ExportDimensionSetLines = false;
            ExportVendors = false;
        }

        // BaseExportTask

        protected override IGettableApi<Model.VendorPayment> GetApi()
        {
            return Client.VendorPayments;
        }

        /// <summary>
        /// There are no lines to expand, so with both settings false the Expand list is left
        /// exactly as passed in.
        /// </summary>
        protected override void AddParameters(ODataParameters parameters)
        {
            if (ExportDimensionSetLines)
            {
                parameters.Expand.Add("dimensionSetLines");
            }

            if (ExportVendors)
            {
                parameters.Expand.Add("vendor");
            }
        }

        protected override void ProcessRecord(Model.VendorPayment record)
        {
            // A missing Vendor yields null through ?., so IsNullOrEmpty skips both an absent
            // vendor and an empty Id.
            if (!string.IsNullOrEmpty(record.Vendor?.Id))
            {
                record.Vendor.ExternalId = Truth.GetExternalId(record.Vendor, record.Vendor.Id, Parent.Id);
            }
        }
    }
}
