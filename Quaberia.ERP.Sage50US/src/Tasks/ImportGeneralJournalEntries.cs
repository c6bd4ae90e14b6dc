/*
 * Imports general journal entries into Sage 50 (US), creating a new entry for every record and
 * never updating an existing one. The runtime's Connect builds the journal entry lookup used to
 * reject reference numbers that already exist. ProcessRecord fills the header and hands each
 * incoming line to ProcessGeneralJournalEntryLine, which adds a Sage line and resolves its account
 * and job. Problems are logged against the record or line and processing continues, so the
 * returned entry may be only partly filled. ImportGeneralJournalEntries is the workflow task that
 * configures and runs the runtime.
 */
using System;
using Sage.Peachtree.API;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.ERP.Sage50US.Extensions;
using Quaberia.ERP.Sage50US.Lookups;
using Quaberia.ERP.Sage50US.Objects;

namespace Quaberia.ERP.Sage50US.Tasks
{
    public class ImportGeneralJournalEntriesRuntime : BaseImportDocumentRuntime<Objects.GeneralJournalEntry, Sage.Peachtree.API.GeneralJournalEntry>
    {
        ~ImportGeneralJournalEntriesRuntime()
        {
            m_JournalLookup = null;
        }

        #region Properties

        /// <summary>
        /// Null until Connect succeeds.
        /// </summary>
        internal GeneralJournalEntryLookup m_JournalLookup = null;

        #endregion Properties

        #region Overrides

        public override bool Connect()
        {
            bool connected = base.Connect();
            if (connected == true)
            {
                m_JournalLookup = Connection.Company.GeneralJournalEntryLookup();
            }
            return connected;
        }

        public override Sage.Peachtree.API.GeneralJournalEntry ProcessRecord(Objects.GeneralJournalEntry record)
        {
            // A fresh entry is created for every record, so an entry with the same reference is
            // never loaded or changed here.
            var journalEntry = Connection.Company.Factories.GeneralJournalEntryFactory.Create();

            //
            //  Reference Number
            //
            if (string.IsNullOrEmpty(record.ReferenceNumber) == false)
            {
                // A match on ReferenceNumber logs 'Duplicate number' and leaves the new entry's
                // reference unset, but the lines are still built.
                var lookup = m_JournalLookup.FromField(nameof(record.ReferenceNumber), record.ReferenceNumber);
                if (lookup.HasValue)
                {
                    LogImportError(record, new ImportMessage { Type = ImportMessageTypeEnum.Error, Field = nameof(record.ReferenceNumber), Message = "Duplicate number" });
                }
                else
                {
                    journalEntry.ReferenceNumber = record.ReferenceNumber;
                }

            }
            else
            {
                // A null or empty reference number is an error.
                LogImportError(record, new ImportMessage { Type = ImportMessageTypeEnum.Error, Field = nameof(record.ReferenceNumber), Message = "No reference number provided." });
            }
            //
            //  Handle the date
            //
            if (record.Date.HasValue == false)
            {
                // A missing date defaults to the current local time and is written back to the
                // record, so the output shows the date used.
                record.Date = DateTime.Now;
            }

            journalEntry.Date = record.Date.Value;

            //
            //  JournalEntry
            //
            foreach (Objects.GeneralJournalEntryLine recordLine in record.GeneralJournalEntryLines)
            {
                // Lines are added in input order, one Sage line per incoming line.
                ProcessGeneralJournalEntryLine(journalEntry, recordLine);
            }
            return journalEntry;
        }

        #endregion Overrides

        #region Private methods

        private void ProcessGeneralJournalEntryLine(Sage.Peachtree.API.GeneralJournalEntry journalEntry, Objects.GeneralJournalEntryLine journalLine)
        {
            // The line is added before any checks, so a line with errors still remains on the
            // entry.
            var journaledLine = journalEntry.AddLine();
            //
            //  Account Reference
            //
            if (string.IsNullOrEmpty(journalLine.AccountReference) == false)
            {
                // An account is required and is matched on account ID.
                var accountLookupResult = m_AccountLookup.FromField(nameof(Account.ID), journalLine.AccountReference);
                if (accountLookupResult.HasValue == true)
                {
                    journaledLine.AccountReference = accountLookupResult.Reference;
                }
                else
                {
                    LogImportError(journalLine, new ImportMessage { Type = ImportMessageTypeEnum.Error, Field = nameof(journalLine.AccountReference), Message = $"No account with {nameof(Account.ID)} '{journalLine.AccountReference}' was found." });
                }
            }
            else
            {
                LogImportError(journalLine, new ImportMessage { Type = ImportMessageTypeEnum.Error, Field = nameof(journalLine.AccountReference), Message = "No account reference provided." });
            }

            //
            //  Description
            //
            if (journalLine.Description != null)
            {
                // Copied whenever it is non-null, including an empty string.
                journaledLine.Description = journalLine.Description;
            }

            //
            //  Amount
            //
            if (journalLine.Amount.HasValue == true)
            {
                // An amount is required. Without one, the line keeps whatever default amount
                // AddLine gave it.
                journaledLine.Amount = journalLine.Amount.Value;
            }
            else
            {
                LogImportError(journalLine, new ImportMessage { Type = ImportMessageTypeEnum.Error, Field = nameof(journalLine.Amount), Message = "No amount provided." });
            }
            //
            //  Job
            //
            if (string.IsNullOrEmpty(journalLine.JobReference) == false)
            {
                // The job is optional. It is resolved only when a non-empty reference is given,
                // and an unknown job ID is an error.
                var jobLookupResult = m_JobLookup.FromField(nameof(Job.ID), journalLine.JobReference);
                if (jobLookupResult.HasValue == true)
                {
                    journaledLine.JobReference = jobLookupResult.Reference;
                }
                else
                {
                    LogImportError(journalLine, new ImportMessage { Type = ImportMessageTypeEnum.Error, Field = nameof(journalLine.JobReference), Message = $"No job with {nameof(Job.ID)} '{journalLine.JobReference}' was found." });
                }
            }
        }

        #endregion Private methods
    }

    public class ImportGeneralJournalEntries : BaseImportDocument
    {
        public ImportGeneralJournalEntries()
        {
            // Sets the task name and the default success and fail file names.
            Name = "Import General Journal Entries";
            SuccessFile.Value = "sage_50_us_import_general_journal_entries_success.xml";
            FailFile.Value = "sage_50_us_import_general_journal_entries_fail.xml";
        }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            // The runtime receives the task's file settings and PreventDuplicates, and runs with
            // this task as its owner.
            return new ImportGeneralJournalEntriesRuntime
            {
                InputFile = InputFile,
                SuccessFile = SuccessFile,
                FailFile = FailFile,
                PreventDuplicates = PreventDuplicates
            }.Run<ImportGeneralJournalEntries>(this, progress, log, input);
        }
    }
}
