/*
 * Imports customers through BaseImportTask, using CustomerLookup with the chosen MatchFields to
 * find existing customers. Initialise builds code-based lookups for payment methods, payment terms
 * and shipment methods, and Deinitialise releases them, so PrepareRecordForImport depends on
 * Initialise having run first. Before import, each missing related id is resolved from its nested
 * object. A copy with those nested objects cleared is then returned for import.
 * PrepareRecordForSerialization puts the original's nested objects back on the imported record.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Lookup;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Tasks
{
    // Web Service: /api/v2.0/customers

    [Task("Import Customers", TaskCategory.Workflow)]
    [HelpLink("https://docs.integration-platform.example/workflow/documentation/dynamics-365-business-central/import-customers.html")]
    public class ImportCustomers : BaseImportTask<Model.Customer, ApiClient.CustomerApi, CustomerLookup>
    {
        // Task Variables

        private ByCodeLookup<Model.PaymentMethod, ApiClient.PaymentMethodApi> _paymentMethodLookup;
        /// <summary>
        /// These lookups are assigned in Initialise and set to null in Deinitialise, so they are
        /// only usable between those calls.
        /// </summary>
        private ByCodeLookup<Model.PaymentTerm, ApiClient.PaymentTermApi> _paymentTermsLookup;
        private ByCodeLookup<Model.ShipmentMethod, ApiClient.ShipmentMethodApi> _shipmentMethodLookup;

        // Task Settings

        [Category("Import Settings")]
        [DisplayName("Match Customers On")]
        [Description("Select the fields to use when matching existing customers in Dynamics 365 Business Central. This will be used when an Id or Number isn't provided.")]
        [TypeConverter(typeof(TypeConverters.MatchFieldsTypeConverter<Objects.TraderMatchFieldsEnum>))]
        public List<Objects.TraderMatchFieldsEnum> MatchFields { get; set; }

        public ImportCustomers() : base("customers")
        {
            Name = "Import Customers";

            PreventReprocessing = false;

            // Starts empty. The list is handed unchanged to CustomerLookup in GetLookup, and per
            // its description it applies when no Id or Number is given.
            MatchFields = new List<Objects.TraderMatchFieldsEnum>();
        }

        // BaseImportTask

        protected override void Initialise()
        {
            _paymentMethodLookup = new ByCodeLookup<Model.PaymentMethod, ApiClient.PaymentMethodApi>(Client.PaymentMethods);
            _paymentTermsLookup = new ByCodeLookup<Model.PaymentTerm, ApiClient.PaymentTermApi>(Client.PaymentTerms);
            _shipmentMethodLookup = new ByCodeLookup<Model.ShipmentMethod, ApiClient.ShipmentMethodApi>(Client.ShipmentMethods);
        }

        protected override void Deinitialise()
        {
            _paymentMethodLookup = null;
            _paymentTermsLookup = null;
            _shipmentMethodLookup = null;
        }

        protected override ApiClient.CustomerApi GetApi()
        {
            return Client.Customers;
        }

        protected override CustomerLookup GetLookup(ApiClient.CustomerApi api)
        {
            return new CustomerLookup(api, MatchFields);
        }

        protected override Model.Customer PrepareRecordForImport(Model.Customer record)
        {
            // An id already on the record is kept. The lookup runs only when PaymentMethodId is
            // null, resolving the nested PaymentMethod and logging to the parent log.
            if (!record.PaymentMethodId.HasValue)
            {
                record.PaymentMethodId = _paymentMethodLookup.GetIdAsGuid(record.PaymentMethod, Parent.Log, true);
            }

            if (!record.PaymentTermsId.HasValue)
            {
                record.PaymentTermsId = _paymentTermsLookup.GetIdAsGuid(record.PaymentTerm, Parent.Log, true);
            }

            if (!record.ShipmentMethodId.HasValue)
            {
                record.ShipmentMethodId = _shipmentMethodLookup.GetIdAsGuid(record.ShipmentMethod, Parent.Log, true);
            }

            // The ids were set on record before copying, so the copy carries them. Its nested
            // objects are then cleared so only ids remain on what is imported.
            var recordToBeImported = (Model.Customer)record.ShallowCopy();

            recordToBeImported.PaymentMethod = null;
            recordToBeImported.PaymentTerm = null;
            recordToBeImported.ShipmentMethod = null;

            return recordToBeImported;
        }

        /// <summary>
        /// Restores the three nested objects stripped before import, so the serialized result shows
        /// them alongside the resolved ids.
        /// </summary>
        protected override void PrepareRecordForSerialization(Model.Customer importedRecord, Model.Customer originalRecord)
        {
            importedRecord.PaymentMethod = originalRecord.PaymentMethod;
            importedRecord.PaymentTerm = originalRecord.PaymentTerm;
            importedRecord.ShipmentMethod = originalRecord.ShipmentMethod;
        }
    }
}
