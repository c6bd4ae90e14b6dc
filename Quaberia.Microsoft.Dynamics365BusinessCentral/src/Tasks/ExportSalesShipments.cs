/*
 * Exports sales shipments with their lines through BaseExportTask. Five opt-in expansions are
 * available: country/region, customer, dimension set lines, payment term and shipment method, all
 * false by default. AddParameters turns each true setting into an $expand name after the
 * always-present lines. ProcessRecord then sets external ids on the expanded customer and on each
 * shipment line, computed by Truth.GetExternalId from the entity, its Id and Parent.Id. No files
 * are downloaded, so processing adds no requests of its own.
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
    // Web Service: /api/v2.0/salesShipments

    [Task("Export Sales Shipments", TaskCategory.Workflow)]
    [HelpLink("https://docs.integration-platform.example/workflow/documentation/dynamics-365-business-central/export-sales-shipments.html")]
    public class ExportSalesShipments : BaseExportTask<Model.SalesShipment>
    {
        // Task Settings

        [Category("Export Settings")]
        [DisplayName("Export Country/Regions")]
        [Description("Set to true to include country/regions in the export")]
        public bool ExportCountryRegions { get; set; }

        [Category("Export Settings")]
        [DisplayName("Export Customers")]
        [Description("Set to true to include customers in the export")]
        public bool ExportCustomers { get; set; }

        [Category("Export Settings")]
        [DisplayName("Export Dimension Set Lines")]
        [Description("Set to true to include dimension set lines in the export")]
        public bool ExportDimensionSetLines { get; set; }

        [Category("Export Settings")]
        [DisplayName("Export Payment Terms")]
        [Description("Set to true to include payment terms in the export")]
        public bool ExportPaymentTerms { get; set; }

        [Category("Export Settings")]
        [DisplayName("Export Shipment Methods")]
        [Description("Set to true to include shipment methods in the export")]
        public bool ExportShipmentMethods { get; set; }

        public ExportSalesShipments() : base("sales_shipments")
        {
            Name = "Export Sales Shipments";

            ExportCountryRegions = false;
            ExportCustomers = false;
            ExportDimensionSetLines = false;
            ExportPaymentTerms = false;
            ExportShipmentMethods = false;
        }

        // BaseExportTask

        protected override IGettableApi<Model.SalesShipment> GetApi()
        {
            return Client.SalesShipments;
        }

        protected override void AddParameters(ODataParameters parameters)
        {
            // Lines are expanded unconditionally, and ProcessRecord iterates them for every
            // record.
            parameters.Expand.Add("salesShipmentLines");

            // Each setting maps to one name. With ExportCustomers and ExportPaymentTerms set, the
            // list becomes salesShipmentLines, customer, paymentTerm.
            if (ExportCountryRegions)
            {
                parameters.Expand.Add("countryRegion");
            }

            if (ExportCustomers)
            {
                parameters.Expand.Add("customer");
            }

            if (ExportDimensionSetLines)
            {
                parameters.Expand.Add("dimensionSetLines");
            }

            if (ExportPaymentTerms)
            {
                parameters.Expand.Add("paymentTerm");
            }

            if (ExportShipmentMethods)
            {
                parameters.Expand.Add("shipmentMethod");
            }
        }

        /// <summary>
        /// Only fills ExternalId values on data already present on the record. The base
        /// ProcessRecord is not invoked here.
        /// </summary>
        protected override void ProcessRecord(Model.SalesShipment record)
        {
            // The null-conditional and IsNullOrEmpty together skip a shipment with no Customer
            // object or with a customer whose Id is empty.
            if (!string.IsNullOrEmpty(record.Customer?.Id))
            {
                record.Customer.ExternalId = Truth.GetExternalId(record.Customer, record.Customer.Id, Parent.Id);
            }

            // Relies on the lines that AddParameters always expands. A line with an empty Id keeps
            // whatever ExternalId it already had.
            foreach (var line in record.SalesShipmentLines)
            {
                if (!string.IsNullOrEmpty(line.Id))
                {
                    line.ExternalId = Truth.GetExternalId(line, line.Id, Parent.Id);
                }
            }
        }
    }
}
