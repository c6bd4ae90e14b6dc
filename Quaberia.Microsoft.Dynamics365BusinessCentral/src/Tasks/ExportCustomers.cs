/*
 * Exports customers and can expand up to ten related entities, each behind its own switch. With
 * pictures enabled, ProcessRecord follows each picture's read link and downloads the image bytes
 * into the record. With every switch off, which is the constructor's default, only the customer
 * fields are fetched.
 */
using System.ComponentModel;
using Quaberia.Core.Attributes;
using Quaberia.Microsoft.Dynamics365BusinessCentral.ApiClient;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Interface;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Model;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Objects;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Tasks
{
    [Task("Export Customers", "Workflow")]
    [HelpLink("https://docs.example/workflow/documentation/dynamics-365-business-central/export-customers.html")]
    public class ExportCustomers : BaseExportTask<Customer>
    {
        /// <summary>
        /// Maps to the "agedAccountsReceivable" expand.
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Export Aged Accounts Receivables")]
        [Description("Set to true to include aged accounts receivables in the export")]
        public bool ExportAgedAccountsReceivables { get; set; }

        /// <summary>
        /// Maps to the "contactsInformation" expand rather than a name matching the switch.
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Export Contacts")]
        [Description("Set to true to include contacts in the export")]
        public bool ExportContacts { get; set; }

        [Category("Export Settings")]
        [DisplayName("Export Country/Regions")]
        [Description("Set to true to include country/regions in the export")]
        public bool ExportCountryRegions { get; set; }

        [Category("Export Settings")]
        [DisplayName("Export Currencies")]
        [Description("Set to true to include currencies in the export")]
        public bool ExportCurrencies { get; set; }

        [Category("Export Settings")]
        [DisplayName("Export Default Dimensions")]
        [Description("Set to true to include default dimensions in the export")]
        public bool ExportDefaultDimensions { get; set; }

        /// <summary>
        /// Maps to the "customerFinancialDetail" expand.
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Export Financial Details")]
        [Description("Set to true to include financial details in the export")]
        public bool ExportFinancialDetails { get; set; }

        [Category("Export Settings")]
        [DisplayName("Export Payment Methods")]
        [Description("Set to true to include payment methods in the export")]
        public bool ExportPaymentMethods { get; set; }

        [Category("Export Settings")]
        [DisplayName("Export Payment Terms")]
        [Description("Set to true to include payment terms in the export")]
        public bool ExportPaymentTerms { get; set; }

        /// <summary>
        /// Drives two steps: AddParameters asks for the picture metadata, and ProcessRecord
        /// downloads the image content, one extra request per customer that has a picture.
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Export Pictures")]
        [Description("Set to true to include pictures in the export")]
        public bool ExportPictures { get; set; }

        [Category("Export Settings")]
        [DisplayName("Export Shipment Methods")]
        [Description("Set to true to include shipment methods in the export")]
        public bool ExportShipmentMethods { get; set; }

        public ExportCustomers() : base("customers")
        {
            Name = "Export Customers";
            ExportAgedAccountsReceivables = false;
            ExportContacts = false;
            ExportCountryRegions = false;
            ExportCurrencies = false;
            ExportDefaultDimensions = false;
            ExportFinancialDetails = false;
            ExportPaymentMethods = false;
            ExportPaymentTerms = false;
            ExportPictures = false;
            ExportShipmentMethods = false;
        }

        protected override IGettableApi<Customer> GetApi()
        {
            return Client.Customers;
        }

        /// <summary>
        /// Expands are appended in the order the switches are checked, and at most one is added per
        /// switch.
        /// </summary>
        protected override void AddParameters(ODataParameters parameters)
        {
            if (ExportAgedAccountsReceivables)
                parameters.Expand.Add("agedAccountsReceivable");

            if (ExportContacts)
                parameters.Expand.Add("contactsInformation");

            if (ExportCountryRegions)
                parameters.Expand.Add("countryRegion");

            if (ExportCurrencies)
                parameters.Expand.Add("currency");

            if (ExportDefaultDimensions)
                parameters.Expand.Add("defaultDimensions");

            if (ExportFinancialDetails)
                parameters.Expand.Add("customerFinancialDetail");

            if (ExportPaymentMethods)
                parameters.Expand.Add("paymentMethod");

            if (ExportPaymentTerms)
                parameters.Expand.Add("paymentTerm");

            if (ExportPictures)
                parameters.Expand.Add("picture");

            if (ExportShipmentMethods)
                parameters.Expand.Add("shipmentMethod");
        }

        /// <summary>
        /// A picture with zero height is treated as no image and is not downloaded. Without the
        /// expand, Picture is null and nothing happens even when the switch is on.
        /// </summary>
        protected override void ProcessRecord(Customer record)
        {
            if (ExportPictures && record.Picture != null && record.Picture.Height > 0)
                    record.Picture.PictureContent = Client.DownloadFile(record.Picture.PictureContentReadLink);
        }
    }
}
