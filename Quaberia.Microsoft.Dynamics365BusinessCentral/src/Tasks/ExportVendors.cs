/*
 * Exports vendors through BaseExportTask with five opt-in expansions: currency, default
 * dimensions, payment method, payment term and picture, all off by default. AddParameters maps
 * each true setting to one $expand name, in the order the settings are declared. When pictures are
 * requested, ProcessRecord downloads each picture's content from its read link and stores it on
 * the record. That means one extra request per vendor whose picture has a positive height.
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
    // Web Service: /api/v2.0/vendors

    [Task("Export Vendors", TaskCategory.Workflow)]
    [HelpLink("https://docs.integration-platform.example/workflow/documentation/dynamics-365-business-central/export-vendors.html")]
    public class ExportVendors : BaseExportTask<Model.Vendor>
    {
        // Task Settings

        [Category("Export Settings")]
        [DisplayName("Export Currencies")]
        [Description("Set to true to include currencies in the export")]
        public bool ExportCurrencies { get; set; }

        [Category("Export Settings")]
        [DisplayName("Export Default Dimensions")]
        [Description("Set to true to include default dimensions in the export")]
        public bool ExportDefaultDimensions { get; set; }

        [Category("Export Settings")]
        [DisplayName("Export Payment Methods")]
        [Description("Set to true to include payment methods in the export")]
        public bool ExportPaymentMethods { get; set; }

        [Category("Export Settings")]
        [DisplayName("Export Payment Terms")]
        [Description("Set to true to include payment terms in the export")]
        public bool ExportPaymentTerms { get; set; }

        [Category("Export Settings")]
        [DisplayName("Export Pictures")]
        [Description("Set to true to include pictures in the export")]
        public bool ExportPictures { get; set; }

        public ExportVendors() : base("vendors")
        {
            Name = "Export Vendors";

            ExportCurrencies = false;
            ExportDefaultDimensions = false;
            ExportPaymentMethods = false;
            ExportPaymentTerms = false;
            ExportPictures = false;
        }

        // BaseExportTask

        protected override IGettableApi<Model.Vendor> GetApi()
        {
            return Client.Vendors;
        }

        /// <summary>
        /// Nothing is expanded unconditionally. With ExportCurrencies and ExportPictures set, the
        /// list gains currency and then picture.
        /// </summary>
        protected override void AddParameters(ODataParameters parameters)
        {
            if (ExportCurrencies)
            {
                parameters.Expand.Add("currency");
            }

            if (ExportDefaultDimensions)
            {
                parameters.Expand.Add("defaultDimensions");
            }

            if (ExportPaymentMethods)
            {
                parameters.Expand.Add("paymentMethod");
            }

            if (ExportPaymentTerms)
            {
                parameters.Expand.Add("paymentTerm");
            }

            if (ExportPictures)
            {
                parameters.Expand.Add("picture");
            }
        }

        protected override void ProcessRecord(Model.Vendor record)
        {
            // Both the setting and a non-null Picture are required before the height is examined.
            if (ExportPictures && record.Picture != null)
            {
                // Only a Height above 0 triggers the download. A picture with Height 0 keeps
                // PictureContent as returned, and no request is made for it.
                if (record.Picture.Height > 0)
                {
                    record.Picture.PictureContent = Client.DownloadFile(record.Picture.PictureContentReadLink);
                }
            }
        }
    }
}
