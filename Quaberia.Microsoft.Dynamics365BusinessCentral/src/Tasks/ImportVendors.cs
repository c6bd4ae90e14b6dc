/*
 * Imports vendors and matches existing ones with a vendor lookup that is built from the
 * user-chosen MatchFields. Before import it resolves payment method and payment term codes to ids.
 * The record that is sent has its nested payment method and payment term objects removed, and
 * after import PrepareRecordForSerialization copies them back from the original record onto the
 * imported one. The two code lookups exist only between Initialise and Deinitialise.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Quaberia.Core.Attributes;
using Quaberia.Microsoft.Dynamics365BusinessCentral.ApiClient;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Lookup;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Model;
using Quaberia.Microsoft.Dynamics365BusinessCentral.TypeConverters;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Objects;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Tasks
{
    [Task("Import Vendors", "Workflow")]
    [HelpLink("https://docs.quaberia.com/workflow/documentation/dynamics-365-business-central/import-vendors.html")]
    public class ImportVendors : BaseImportTask<Vendor, VendorApi, VendorLookup>
    {
        #region Properties

        /// <summary>
        /// Both code lookups are created in Initialise and set to null in Deinitialise.
        /// </summary>
        private ByCodeLookup<PaymentMethod, PaymentMethodApi> _paymentMethodLookup;
        private ByCodeLookup<PaymentTerm, PaymentTermApi> _paymentTermsLookup;

        /// <summary>
        /// Passed to VendorLookup in GetLookup. It is empty by default, so no extra match fields
        /// are used unless they are configured.
        /// </summary>
        [Category("Import Settings")]
        [DisplayName("Match Vendors On")]
        [Description("Select the fields to use when matching existing vendors in Dynamics 365 Business Central. This will be used when an Id or Number isn't provided.")]
        [TypeConverter(typeof(MatchFieldsTypeConverter<TraderMatchFieldsEnum>))]
        public List<TraderMatchFieldsEnum> MatchFields { get; set; }

        #endregion

        #region Constructors

        public ImportVendors() : base("vendors")
        {
            Name = "Import Vendors";
            PreventReprocessing = false;
            MatchFields = new List<TraderMatchFieldsEnum>();
        }

        #endregion

        #region ImportTaskBase Implementation

        protected override void Initialise()
        {
            _paymentMethodLookup = new ByCodeLookup<PaymentMethod, PaymentMethodApi>(Client.PaymentMethods);
            _paymentTermsLookup = new ByCodeLookup<PaymentTerm, PaymentTermApi>(Client.PaymentTerms);
        }

        protected override void Deinitialise()
        {
            _paymentMethodLookup = null;
            _paymentTermsLookup = null;
        }

        protected override VendorApi GetApi()
        {
            return Client.Vendors;
        }

        protected override VendorLookup GetLookup(VendorApi api)
        {
            return new VendorLookup(api, MatchFields);
        }

        #endregion

        #region BaseImportTask Overrides

        /// <summary>
        /// Ids that are already present are kept, and missing ids are resolved on the original
        /// record from its nested objects. The shallow copy has the objects cleared, while the
        /// original still holds them for PrepareRecordForSerialization.
        /// </summary>
        protected override Vendor PrepareRecordForImport(Vendor record)
        {
            if (!record.PaymentMethodId.HasValue)
            {
                record.PaymentMethodId = _paymentMethodLookup.GetIdAsGuid(record.PaymentMethod, Parent.Log, true);
            }

            if (!record.PaymentTermsId.HasValue)
            {
                record.PaymentTermsId = _paymentTermsLookup.GetIdAsGuid(record.PaymentTerm, Parent.Log, true);
            }

            var copy = (Vendor)record.ShallowCopy();
            copy.PaymentMethod = null;
            copy.PaymentTerm = null;
            return copy;
        }

        /// <summary>
        /// Puts the nested payment objects back on the imported record, since the copy that was
        /// sent for import had them set to null.
        /// </summary>
        protected override void PrepareRecordForSerialization(Vendor importedRecord, Vendor originalRecord)
        {
            importedRecord.PaymentMethod = originalRecord.PaymentMethod;
            importedRecord.PaymentTerm = originalRecord.PaymentTerm;
        }

        #endregion
    }
}
