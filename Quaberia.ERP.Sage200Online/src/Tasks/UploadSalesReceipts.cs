/*
 * Imports new sales receipts as a workflow task. PreValidateRecord checks each record first, and
 * ProcessRecord then fills in missing customer, bank and currency ids through lookup helpers and
 * posts the receipt to the sales_receipts resource. Initialise builds those helpers from the
 * shared Client, so it must run before any record is processed. TransactionHelper copies the
 * response from the post back onto the record.
 */
using System.ComponentModel;
using System.Linq;

using Quaberia.Core.Attributes;
using Quaberia.Core.Helpers;
using Quaberia.ERP.Sage200Online.ApiClient;
using Quaberia.ERP.Sage200Online.Helpers;
using Quaberia.ERP.Sage200Online.Objects;

namespace Quaberia.ERP.Sage200Online.Tasks
{
    [Task("Import Sales Receipts", "Workflow")]
    [HelpLink("sage-200-online/import-sales-receipts.html")]
    public class UploadSalesReceipts : BaseUploadTask<SalesReceipt>
    {
        private BankLookupHelper _bankHelper;
        private CustomerLookupHelper _customerHelper;
        private CurrencyLookupHelper _currencyHelper;
        private CurrencyIsoCodeLookupHelper _currencyIsoCodeHelper;

        [Category("Import Settings")]
        [DisplayName("Prevent Reprocessing")]
        [Description("Prevent the same record being processed more than once.")]
        public bool PreventReprocessing { get; set; }

        /// <summary>
        /// Passes the resource name used by every post; reprocessing protection starts switched on.
        /// </summary>
        public UploadSalesReceipts()
            : base("sales_receipts")
        {
            Name = "Import Sales Receipts";
            this.PreventReprocessing = true;
        }

        protected override void Initialise()
        {
            _bankHelper = new BankLookupHelper(Client);
            _customerHelper = new CustomerLookupHelper(Client);
            _currencyIsoCodeHelper = new CurrencyIsoCodeLookupHelper(Client);
            // The currency helper is given the ISO code helper, so that helper is created first.
            _currencyHelper = new CurrencyLookupHelper(Client, _currencyIsoCodeHelper);
        }

        protected override void Deinitialise()
        {
            _bankHelper = null;
            _customerHelper = null;
            _currencyHelper = null;
        }

        /// <summary>
        /// Runs every check even after one fails, so all problems for a record are logged together;
        /// returns false if any check failed.
        /// </summary>
        protected override bool PreValidateRecord(SalesReceipt record)
        {
            var valid = true;

            // A duplicate marks the record invalid without logging an error here.
            if (this.PreventReprocessing && this.IsDuplicate(record))
                valid = false;

            if (!string.IsNullOrEmpty(record.urn))
            {
                LogError(record, "You cannot update existing sales receipts. If you did not intend to update an existing sales receipt, please remove the urn element from the XML.");
                valid = false;
            }

            // Any one of customer_id, customer reference or customer external_id is enough; the
            // error is logged only when all three are missing.
            if (!record.customer_id.HasValue)
            {
                if (string.IsNullOrEmpty(record.customer?.reference))
                {
                    if (string.IsNullOrEmpty(record.customer?.external_id))
                    {
                        LogError(record, "A customer_id or customer/reference must be provided for the sales receipt.");
                        valid = false;
                    }
                }
            }

            if (!record.cheque_value.HasValue)
            {
                LogError(record, "The cheque_value must be provided for the sales receipt.");
                valid = false;
            }

            return valid;
        }

        /// <summary>
        /// Only missing ids are looked up; ids supplied in the record are kept. Returns true once
        /// the post and the field copy complete.
        /// </summary>
        protected override bool ProcessRecord(ref SalesReceipt record)
        {
            if (!record.customer_id.HasValue)
                record.customer_id = _customerHelper.GetId(record.customer);

            if (!record.bank_id.HasValue)
                record.bank_id = _bankHelper.GetId(record.bank);

            if (!record.cheque_currency_id.HasValue)
                record.cheque_currency_id = _currencyHelper.GetId(record.cheque_currency);

            var response = Client.Post<TransactionResponse>(Resource, record);
            TransactionHelper.PopulateFields(Client, response, record, Parent.Log);

            return true;
        }

        protected override string GetFriendlyRecordIdentifier(SalesReceipt record)
        {
            if (!string.IsNullOrEmpty(record.reference))
                return string.Format("sales receipt with reference '{0}'", record.reference);

            return base.GetFriendlyRecordIdentifier(record);
        }
    }
}
