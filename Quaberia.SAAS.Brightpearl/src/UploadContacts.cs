/*
 * Imports Brightpearl contacts. PerformLookups turns the currency, price list and tax code in a
 * contact's financial details into ids. UploadRecord then posts the contact and writes its custom
 * fields. GetFriendlyRecordIdentifier labels each contact by name in messages.
 */
using Quaberia.Core.Attributes;
using Quaberia.SAAS.Brightpearl.Helpers;
using Quaberia.SAAS.Brightpearl.Objects;

namespace Quaberia.SAAS.Brightpearl
{
    [Task("Import Contacts", "Workflow")]
    [HelpLink("brightpearl/import-contacts.html")]
    public class UploadContacts : BaseUploadTask<Contact>
    {
        /// <summary>
        /// These are created from ApiClient in Initialize and set back to null in Deinitialize.
        /// PerformLookups is the only place that uses them.
        /// </summary>
        private CurrencyLookupHelper _currencyLookup;
        private PriceListLookupHelper _priceListLookup;
        private TaxCodeLookupHelper _taxCodeLookup;

        public UploadContacts()
            : base("brightpearl_import_contacts_success.xml", "brightpearl_import_contacts_fail.xml")
        {
            Name = "Import Contacts";
        }

        protected override void Initialize()
        {
            _currencyLookup = new CurrencyLookupHelper(ApiClient);
            _priceListLookup = new PriceListLookupHelper(ApiClient);
            _taxCodeLookup = new TaxCodeLookupHelper(ApiClient);
        }

        protected override void Deinitialize()
        {
            _currencyLookup = null;
            _priceListLookup = null;
            _taxCodeLookup = null;
        }

        protected override void PerformLookups(Contact record)
        {
            // Every lookup here is optional. A contact with no financial details, or with any of
            // the three references missing, is posted as given for those parts.
            if (record.financialDetails != null)
            {
                if (record.financialDetails.currency != null)
                {
                    record.financialDetails.currency.id = _currencyLookup.GetId(record.financialDetails.currency, true);
                }

                if (record.financialDetails.priceList != null)
                {
                    record.financialDetails.priceList.id = _priceListLookup.GetId(record.financialDetails.priceList, true);
                }

                if (record.financialDetails.taxCode != null)
                {
                    record.financialDetails.taxCode.id = _taxCodeLookup.GetId(record.financialDetails.taxCode, true);
                }
            }
        }

        protected override void UploadRecord(Contact record)
        {
            // The id returned by the post is stored before the custom-field call. That call
            // therefore sees the new contact id, along with the log and the contact's label.
            record.id = ApiClient.Post(ServiceEnum.contact, "contact", record);

            CustomFieldHelper.SetCustomFields(record, ApiClient, ServiceEnum.contact, "contact", Parent.Log, GetFriendlyRecordIdentifier(record));
        }

        protected override string GetFriendlyRecordIdentifier(Contact record)
        {
            // Either name part is enough on its own. A missing part prints as empty: firstName
            // "Ann" with no lastName gives "contact with name 'Ann '".
            if (!string.IsNullOrEmpty(record.firstName) || !string.IsNullOrEmpty(record.lastName))
            {
                return $"contact with name '{record.firstName} {record.lastName}'";
            }
            else
            {
                return base.GetFriendlyRecordIdentifier(record);
            }
        }
    }
}
