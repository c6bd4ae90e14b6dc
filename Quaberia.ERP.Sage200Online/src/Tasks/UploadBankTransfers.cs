/*
 * Imports transfers between two banks. Each record is checked for reprocessing, a urn, and for
 * both a source and a destination bank. Missing bank ids are resolved through one bank lookup
 * helper, the transfer is posted to "bank_transfer", and the response is merged back by
 * TransactionHelper.
 */
using System.ComponentModel;
using Quaberia.Core.Attributes;
using Quaberia.ERP.Sage200Online.Helpers;
using Quaberia.ERP.Sage200Online.Objects;

namespace Quaberia.ERP.Sage200Online.Tasks
{
    [Task("Import Bank Transfers", "Workflow")]
    [HelpLink("sage-200-online/import-bank-transfers.html")]
    public class UploadBankTransfers : BaseUploadTask<BankTransfer>
    {
        /// <summary>
        /// True by default. A record that IsDuplicate flags is then rejected before processing.
        /// </summary>
        [Category("Import Settings")]
        [DisplayName("Prevent Reprocessing")]
        [Description("Prevent the same record being processed more than once.")]
        public bool PreventReprocessing { get; set; }

        public UploadBankTransfers() : base("bank_transfers")
        {
            Name = "Import Bank Transfers";
            PreventReprocessing = true;
        }

        private BankLookupHelper _bankHelper;

        /// <summary>
        /// One helper serves both ends of the transfer.
        /// </summary>
        protected override void Initialise()
        {
            _bankHelper = new BankLookupHelper(Client);
        }

        protected override void Deinitialise()
        {
            _bankHelper = null;
        }

        /// <summary>
        /// Every rule is evaluated so that all errors are logged. A transfer missing both banks
        /// logs two separate messages.
        /// </summary>
        protected override bool PreValidateRecord(BankTransfer record)
        {
            bool result = true;

            if (PreventReprocessing && IsDuplicate(record))
            {
                result = false;
            }

            // A urn means an update of an existing transfer, which this task refuses.
            if (!string.IsNullOrEmpty(record.urn))
            {
                LogError(record, "You cannot update existing bank transfers. If you did not intend to update an existing bank transfer, please remove the urn element from the XML.");

                result = false;
            }

            // The same rule applies to each end: an id, or a bank object with a non-empty code.
            // ProcessRecord resolves from these objects when an id is absent.
            if (!record.bank_from_id.HasValue)
            {
                if (record.bank_from == null || string.IsNullOrEmpty(record.bank_from.code))
                {
                    LogError(record, "A bank_from_id or bank_from/code must be provided for the bank transfer.");

                    result = false;
                }
            }

            if (!record.bank_to_id.HasValue)
            {
                if (record.bank_to == null || string.IsNullOrEmpty(record.bank_to.code))
                {
                    LogError(record, "A bank_to_id or bank_to/code must be provided for the bank transfer.");

                    result = false;
                }
            }

            return result;
        }

        /// <summary>
        /// The from and to ids are resolved independently, and only when absent.
        /// </summary>
        protected override bool ProcessRecord(ref BankTransfer record)
        {
            if (!record.bank_from_id.HasValue)
            {
                record.bank_from_id = _bankHelper.GetId(record.bank_from);
            }

            if (!record.bank_to_id.HasValue)
            {
                record.bank_to_id = _bankHelper.GetId(record.bank_to);
            }

            // The returned transaction details are copied onto the record by PopulateFields and
            // reported through the parent log.
            var response = Client.Post<TransactionResponse>("bank_transfer", record);

            TransactionHelper.PopulateFields(Client, response, record, Parent.Log);

            return true;
        }

        /// <summary>
        /// For example, a reference of "T9" yields "bank transfer with reference 'T9'".
        /// </summary>
        protected override string GetFriendlyRecordIdentifier(BankTransfer record)
        {
            if (!string.IsNullOrEmpty(record.reference))
            {
                return $"bank transfer with reference '{record.reference}'";
            }

            return base.GetFriendlyRecordIdentifier(record);
        }
    }
}
