/*
 * Imports bank receipts. It checks each record for reprocessing, a urn, a bank and nominal
 * analysis items, then fills missing bank, cheque currency and tax code ids through lookup
 * helpers. The receipt is posted to "bank_receipt", and the transaction response is merged back
 * into the record by TransactionHelper. The helpers are only set between Initialise and
 * Deinitialise.
 */
using System.ComponentModel;
using Quaberia.Core.Attributes;
using Quaberia.ERP.Sage200Online.Helpers;
using Quaberia.ERP.Sage200Online.Objects;

namespace Quaberia.ERP.Sage200Online.Tasks
{
    [Task("Import Bank Receipts", "Workflow")]
    [HelpLink("sage-200-online/import-bank-receipts.html")]
    public class UploadBankReceipts : BaseUploadTask<BankReceipt>
    {
        /// <summary>
        /// Set to true by the constructor. A receipt that IsDuplicate flags then fails
        /// pre-validation.
        /// </summary>
        [Category("Import Settings")]
        [DisplayName("Prevent Reprocessing")]
        [Description("Prevent the same record being processed more than once.")]
        public bool PreventReprocessing { get; set; }

        public UploadBankReceipts() : base("bank_receipts")
        {
            Name = "Import Bank Receipts";
            PreventReprocessing = true;
        }

        private BankLookupHelper _bankHelper;
        private CurrencyLookupHelper _currencyHelper;
        private CurrencyIsoCodeLookupHelper _currencyIsoCodeHelper;
        private TaxCodeLookupHelper _taxCodeHelper;

        /// <summary>
        /// The currency helper receives the ISO code helper, so the ISO code helper has to exist
        /// first.
        /// </summary>
        protected override void Initialise()
        {
            _bankHelper = new BankLookupHelper(Client);
            _currencyIsoCodeHelper = new CurrencyIsoCodeLookupHelper(Client);
            _currencyHelper = new CurrencyLookupHelper(Client, _currencyIsoCodeHelper);
            _taxCodeHelper = new TaxCodeLookupHelper(Client);
        }

        protected override void Deinitialise()
        {
            _bankHelper = null;
            _currencyHelper = null;
            _taxCodeHelper = null;
        }

        /// <summary>
        /// The result flag collects failures instead of returning early, so all problems with a
        /// receipt are logged together.
        /// </summary>
        protected override bool PreValidateRecord(BankReceipt record)
        {
            bool result = true;

            // A duplicate only clears the result here, and no error message is written by this
            // method.
            if (PreventReprocessing && IsDuplicate(record))
            {
                result = false;
            }

            // A urn is treated as an attempt to update an existing receipt, which is refused.
            if (!string.IsNullOrEmpty(record.urn))
            {
                LogError(record, "You cannot update existing bank receipts. If you did not intend to update an existing bank receipt, please remove the urn element from the XML.");

                result = false;
            }

            // The bank must be given either by id or by a bank object with a non-empty code,
            // because ProcessRecord resolves the id from record.bank.
            if (!record.bank_id.HasValue)
            {
                if (record.bank == null || string.IsNullOrEmpty(record.bank.code))
                {
                    LogError(record, "A bank_id or bank/code must be provided for the bank receipt.");

                    result = false;
                }
            }

            // A null or empty list fails the check.
            if (record.nominal_analysis_items == null || record.nominal_analysis_items.Count == 0)
            {
                LogError(record, "A list of nominal_analysis_items must be provided for the bank receipt.");

                result = false;
            }

            return result;
        }

        /// <summary>
        /// Each id is looked up only when it has no value, so supplied ids pass through unchanged.
        /// </summary>
        protected override bool ProcessRecord(ref BankReceipt record)
        {
            if (!record.bank_id.HasValue)
            {
                record.bank_id = _bankHelper.GetId(record.bank);
            }

            if (!record.cheque_currency_id.HasValue)
            {
                record.cheque_currency_id = _currencyHelper.GetId(record.cheque_currency);
            }

            if (!record.tax_code_id.HasValue)
            {
                record.tax_code_id = _taxCodeHelper.GetId(record.tax_code);
            }

            // PopulateFields copies data from the returned transaction onto the record and logs
            // through Parent.Log.
            var response = Client.Post<TransactionResponse>("bank_receipt", record);

            TransactionHelper.PopulateFields(Client, response, record, Parent.Log);

            return true;
        }

        /// <summary>
        /// A receipt with reference "R7" is reported as "bank receipt with reference 'R7'";
        /// otherwise the base identifier is used.
        /// </summary>
        protected override string GetFriendlyRecordIdentifier(BankReceipt record)
        {
            if (!string.IsNullOrEmpty(record.reference))
            {
                return $"bank receipt with reference '{record.reference}'";
            }

            return base.GetFriendlyRecordIdentifier(record);
        }
    }
}
