/*
 * Imports journals in two stages: each journal header is imported first without its lines, and
 * then each of its lines is imported as a child record under the imported journal. When AutoPost
 * is set, each journal can also be posted afterwards. Initialise builds the account and journal
 * line lookups that PrepareRecordForImport and ImportChildRecords depend on, and Deinitialise sets
 * them back to null, so those two methods only work between the two calls. The lines are rebuilt
 * onto the imported record from the original record's lines, not from what the header import
 * returned.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Quaberia.Core.Attributes;
using Quaberia.Microsoft.Dynamics365BusinessCentral.ApiClient;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Lookup;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Model;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Tasks
{
    [Task("Import Journals", "Workflow")]
    [HelpLink("https://docs.quaberia.com/workflow/documentation/dynamics-365-business-central/import-journals.html")]
    public class ImportJournals : BaseImportTask<Journal, JournalApi, ByCodeLookup<Journal, JournalApi>>
    {
        #region Properties

        /// <summary>
        /// Resolves a line's nested Account object to an account id; it is created in Initialise
        /// and is null outside the Initialise/Deinitialise window.
        /// </summary>
        private ByNumberLookup<Account, AccountApi> _accountLookup;
        /// <summary>
        /// Passed to ImportChildRecord so that each journal line can be matched under its imported
        /// journal.
        /// </summary>
        private JournalLineLookup _journalLineLookup;

        [Category("Import Settings")]
        [DisplayName("Auto Post")]
        [Description("Set to true to automatically post each journal.")]
        public bool AutoPost { get; set; }

        #endregion

        #region Constructors

        public ImportJournals() : base("journals")
        {
            Name = "Import Journals";
            PreventReprocessing = false;
            AutoPost = false;
        }

        #endregion

        #region ImportTaskBase Implementation

        protected override void Initialise()
        {
            _accountLookup = new ByNumberLookup<Account, AccountApi>(Client.Accounts);
            _journalLineLookup = new JournalLineLookup(Client.JournalLines);
        }

        protected override void Deinitialise()
        {
            _accountLookup = null;
            _journalLineLookup = null;
        }

        protected override JournalApi GetApi()
        {
            return Client.Journals;
        }

        protected override ByCodeLookup<Journal, JournalApi> GetLookup(JournalApi api)
        {
            return new ByCodeLookup<Journal, JournalApi>(api);
        }

        #endregion

        #region BaseImportTask Overrides

        /// <summary>
        /// Fills in account ids on the original record's lines, in place, so that
        /// ImportChildRecords later sends lines that carry the id. A line is looked up only when it
        /// has neither an AccountId nor an AccountNumber. For example, a line with AccountNumber
        /// "4000" is left as it is, while a line with no id and an empty number is resolved from
        /// its Account object. A record with null JournalLines skips this step.
        /// </summary>
        protected override Journal PrepareRecordForImport(Journal record)
        {
            if (record.JournalLines != null)
            {
                foreach (JournalLine journalLine in record.JournalLines)
                {
                    // If we have neither an account id nor an account number then we need to look up the account
                    if (!journalLine.AccountId.HasValue && string.IsNullOrEmpty(journalLine.AccountNumber))
                        journalLine.AccountId = _accountLookup.GetIdAsGuid(journalLine.Account, Parent.Log, true);
                }
            }

            // The copy has JournalLines cleared, so the header is imported without lines. The
            // original record keeps its array for ImportChildRecords.
            var copy = (Journal)record.ShallowCopy();
            copy.JournalLines = null;
            return copy;
        }

        /// <summary>
        /// Takes its lines from originalRecord, because the imported header was sent without lines.
        /// Account is cleared on each line before the call, so the nested object is not part of
        /// what is imported, and it is then restored on the returned line. The original line is
        /// left with Account set to null.
        /// </summary>
        protected override void ImportChildRecords(Journal originalRecord, Journal importedRecord, bool parentWasCreated)
        {
            var journalLines = new List<JournalLine>();
            if (originalRecord.JournalLines != null)
            {
                foreach (JournalLine journalLine in originalRecord.JournalLines)
                {
                    var originalAccount = journalLine.Account;
                    journalLine.Account = null;
                    var importedJournalLine = ImportChildRecord<JournalLine, JournalLineApi, JournalLineLookup>(importedRecord, journalLine, Client.JournalLines, _journalLineLookup, parentWasCreated);
                    importedJournalLine.Account = originalAccount;
                    journalLines.Add(importedJournalLine);
                }
            }

            // Always assigns an array: it is empty when the original record had no lines, and
            // never null.
            importedRecord.JournalLines = journalLines.ToArray();
        }

        /// <summary>
        /// Runs after the journal and its lines have been imported, and posts the journal by its
        /// Id. Any exception is logged as a warning and not rethrown, so the journal stays imported
        /// but unposted.
        /// </summary>
        protected override void PostProcessRecord(Journal importedRecord)
        {
            if (AutoPost)
            {
                try
                {
                    Client.Journals.Post(importedRecord.Id);
                    Parent.Log.Debug($"Successfully posted the {importedRecord.GetFriendlyIdentifier()}");
                }
                catch (Exception e)
                {
                    Parent.Log.Warning($"Failed to post the {importedRecord.GetFriendlyIdentifier()}: {e.Message}");
                }
            }
        }

        #endregion
    }
}
