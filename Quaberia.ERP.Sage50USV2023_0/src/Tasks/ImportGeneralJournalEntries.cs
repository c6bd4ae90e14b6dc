/*
 * Imports general journal entries into Sage 50 US. The task class holds the settings and passes
 * them to a runtime, which builds one new Sage entry for each imported record. Entries are always
 * created fresh through the company factory, so existing entries are not updated. A reference
 * number is required and must not already exist, which is checked through a lookup built in
 * Connect. Each imported line is added to the entry and has its account, amount and optional job
 * resolved, with problems logged against the record or the line instead of stopping the run.
 */
using Quaberia.ERP.Sage50USV2023_0.Extensions;
using Sage.Peachtree.API;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.ERP.Sage50USV2023_0.Lookups;
using Quaberia.ERP.Sage50USV2023_0.Objects;
using System;
using System.IO;

namespace Quaberia.ERP.Sage50USV2023_0.Tasks
{
    public class ImportGeneralJournalEntries : BaseImportDocument
    {
        /// <summary>
        /// Sets the display name and the default success and fail output file names.
        /// </summary>
        public ImportGeneralJournalEntries()
        {
            Name = "Import General Journal Entries";
            SuccessFile.Value = "sage_50_us_import_general_journal_entries_success.xml";
            FailFile.Value = "sage_50_us_import_general_journal_entries_fail.xml";
        }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            // The runtime receives the task's file settings and duplicate flag, then runs with the
            // task as its parent.
            var runtime = new ImportGeneralJournalEntriesRuntime()
            {
                InputFile = InputFile,
                SuccessFile = SuccessFile,
                FailFile = FailFile,
                PreventDuplicates = PreventDuplicates
            };
            return runtime.Run(this, progress, log, input);
        }
    }

    public class ImportGeneralJournalEntriesRuntime : BaseImportDocumentRuntime<Objects.GeneralJournalEntry, Sage.Peachtree.API.GeneralJournalEntry>
    {
        /// <summary>
        /// Created in Connect and used only to reject reference numbers already in the company.
        /// </summary>
        internal GeneralJournalEntryLookup m_JournalLookup = null;

        ~ImportGeneralJournalEntriesRuntime()
        {
            m_JournalLookup = null;
        }

        public override bool Connect()
        {
            var c = base.Connect();

            // The lookup is built only on a successful connection; ProcessRecord depends on it.
            if (c) m_JournalLookup = (Connection.Company as Sage.Peachtree.API.Company).GeneralJournalEntryLookup();

            return c;
        }
        public override Sage.Peachtree.API.GeneralJournalEntry ProcessRecord(Objects.GeneralJournalEntry record)
        {
            // A new entry is created for every record; nothing is loaded by reference number.
            Sage.Peachtree.API.GeneralJournalEntry sageRecord = (Connection.Company as Sage.Peachtree.API.Company).Factories.GeneralJournalEntryFactory.Create();

            if (!string.IsNullOrEmpty(record.ReferenceNumber))
            {
                // A number that already exists is logged as a duplicate and not copied, so the new
                // entry has no reference number; a blank number is also an error.
                if (m_JournalLookup.FromField("ReferenceNumber", record.ReferenceNumber).HasValue)
                {
                    LogImportError(record, new ImportMessage()
                    {
                        Type = ImportMessageTypeEnum.Error,
                        Field = "ReferenceNumber",
                        Message = "Duplicate number"
                    });
                }
                else
                {
                    sageRecord.ReferenceNumber = record.ReferenceNumber;
                }
            }
            else
            {
                LogImportError(record, new ImportMessage()
                {
                    Type = ImportMessageTypeEnum.Error,
                    Field = "ReferenceNumber",
                    Message = "No reference number provided."
                });
            }

            // A missing date defaults to the current local date and time and is also written back
            // to the import record.
            if (record.Date == null) record.Date = DateTime.Now;
            sageRecord.Date = record.Date.Value;

            // Lines are handled in input order, and each adds one line to the entry.
            foreach (Objects.GeneralJournalEntryLine journalLine in record.GeneralJournalEntryLines)
            {
                ProcessGeneralJournalEntryLine(sageRecord, journalLine);
            }

            return sageRecord;
        }

        private void ProcessGeneralJournalEntryLine(Sage.Peachtree.API.GeneralJournalEntry journalEntry, Objects.GeneralJournalEntryLine journalLine)
        {
            // The line is added before any checks, so it stays on the entry even when its account
            // or amount is logged as an error.
            Sage.Peachtree.API.GeneralJournalEntryLine sageRecord = journalEntry.AddLine();

            if (!string.IsNullOrEmpty(journalLine.AccountReference))
            {
                // The account ID is turned into a Sage reference; a blank ID and an unknown ID
                // both log errors against the line itself.
                AccountLookupResult result = m_AccountLookup.FromField("ID", journalLine.AccountReference);

                if (result.HasValue)
                {
                    // Use the found account reference.
                    sageRecord.AccountReference = result.Reference;
                }
                else
                {
                    LogImportError(journalLine, new ImportMessage()
                    {
                        Type = ImportMessageTypeEnum.Error,
                        Field = "AccountReference",
                        Message = string.Format("No {0} with {1} '{2}' was found.", "account", "ID", journalLine.AccountReference)
                    });
                }
            }
            else
            {
                LogImportError(journalLine, new ImportMessage()
                {
                    Type = ImportMessageTypeEnum.Error,
                    Field = "AccountReference",
                    Message = "No account reference provided."
                });
            }

            // Description is optional and keeps its default when null.
            if (journalLine.Description != null) sageRecord.Description = journalLine.Description;

            if (journalLine.Amount != null)
            {
                sageRecord.Amount = journalLine.Amount.Value;
            }
            else
            {
                LogImportError(journalLine, new ImportMessage()
                {
                    Type = ImportMessageTypeEnum.Error,
                    Field = "Amount",
                    Message = "No amount provided."
                });
            }

            // Job is optional; only a non-empty ID is looked up, and an unknown one is logged.
            if (string.IsNullOrEmpty(journalLine.JobReference) == false)
            {
                var result = m_JobLookup.FromField("ID", journalLine.JobReference);
                if (result.HasValue)
                {
                    sageRecord.JobReference = result.Reference;
                }
                else
                {
                    LogImportError(journalLine, new ImportMessage()
                    {
                        Type = ImportMessageTypeEnum.Error,
                        Field = "JobReference",
                        Message = string.Format("No {0} with {1} '{2}' was found.", "job", "ID", journalLine.JobReference)
                    });
                }
            }
        }
    }
}
