/*
 * Reads records from an XML input file, validates each one, matches it against existing Sage
 * Intacct records, and sends create or update calls in batches of 50. Each record becomes a queue
 * item holding a parent import item and optional sub-import items. The run has a fixed order:
 * pre-validation, sub-import generation and validation, matching by internal id, then truth-store
 * external id, then batched find queries. After that come function generation, sub-import batches
 * grouped by truth record type, and parent batches. Keys returned by the API are written into the
 * record XML and the truth store. Breaking errors send a record to the fail file; non-breaking
 * ones become warnings, and the record still goes to the success file. Subclasses supply the row
 * name, the filter field, validation and function generation, and override virtual hooks for
 * sub-imports.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using Intacct.SDK;
using Intacct.SDK.Functions;
using Intacct.SDK.Functions.Common.NewQuery;
using Intacct.SDK.Functions.Common.NewQuery.QueryFilter;
using QuerySelect = Intacct.SDK.Functions.Common.NewQuery.QuerySelect;
using Intacct.SDK.Xml.Response;
using Quaberia.Core.Extensions;
using Quaberia.Core.Objects;
using RunTime = Quaberia.Core.RunTime;
using Quaberia.ERP.SageIntacct.Extensions;
using Quaberia.ERP.SageIntacct.Model.Import;

namespace Quaberia.ERP.SageIntacct.Tasks
{
    /// <summary>
    /// Base for import tasks whose subclasses supply the record element name, the match field and
    /// the create and update functions, while this class owns batching, matching, error routing and
    /// the output files.
    /// </summary>
    public abstract class SageIntacctBaseImportTask : SageIntacctBaseTask
    {
        /// <summary>
        /// Builds default file names from the file type, e.g. "customer" gives
        /// sage_intacct_import_customer.xml, sage_intacct_import_customer_fail.xml and
        /// sage_intacct_import_customer_success.xml.
        /// </summary>
        public SageIntacctBaseImportTask(string fileType)
        {
            FailFile = new QuaberiaObject(QuaberiaObjectType.FileValue, $"sage_intacct_import_{fileType}_fail.xml");
            InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, $"sage_intacct_import_{fileType}.xml");
            SuccessFile = new QuaberiaObject(QuaberiaObjectType.FileValue, $"sage_intacct_import_{fileType}_success.xml");
        }

        /// <summary>
        /// Created fresh at the start of each run and filled during cleanup with copies of records
        /// that have breaking errors.
        /// </summary>
        protected XDocument Failed { get; private set; }
        /// <summary>
        /// Log messages use the row element name in lower case.
        /// </summary>
        protected override string FriendlyTypeName => Row.ToLower();
        /// <summary>
        /// Filled during cleanup with records that ended with no breaking error, including those
        /// that only carry warnings.
        /// </summary>
        protected XDocument Successful { get; private set; }

        #region Abstract Properties

        /// <summary>
        /// Element name used twice: to test whether a record carries a match value, and as the
        /// field of the default equality filter.
        /// </summary>
        protected abstract string FindQueryFilterFieldName { get; }
        /// <summary>
        /// Record element name; records are selected with the XPath Root/Row.
        /// </summary>
        protected abstract string Row { get; }

        #endregion

        #region Abstract Functions

        /// <summary>
        /// Called once per record after the import item is built, so an implementation can read the
        /// item's Xml and ids.
        /// </summary>
        protected abstract string GetFriendlyIdentifier(QuaberiaSageIntacctImportItem importItem);
        /// <summary>
        /// Passed by ref, and the caller stores the variable into the queue item afterwards, so an
        /// implementation may replace the item. A false first value adds the returned errors to the
        /// queue item.
        /// </summary>
        protected abstract (bool, List<QuaberiaSageIntacctImportItemError>) PreValidate(ref QuaberiaSageIntacctImportItem importItem);
        /// <summary>
        /// Chosen when matching left Exists false; the update variant below is chosen when it is
        /// true.
        /// </summary>
        protected abstract IFunction GenerateImportItemCreateFunction(QuaberiaSageIntacctImportItem importItem);
        protected abstract IFunction GenerateImportItemUpdateFunction(QuaberiaSageIntacctImportItem importItem);

        #endregion

        #region Naughty Sub Import Items

        /// <summary>
        /// The default has no sub-imports, so every sub-import stage is skipped for such tasks.
        /// </summary>
        protected virtual List<QuaberiaSageIntacctImportItem> GenerateSubImports(QuaberiaSageIntacctQueueItem queueItem)
        {
            return new List<QuaberiaSageIntacctImportItem>();
        }

        /// <summary>
        /// Runs only when at least one generated sub-import has ShouldImport set. Its errors are
        /// added to the queue item whatever the first value says.
        /// </summary>
        protected virtual (bool, List<QuaberiaSageIntacctImportItemError>) PreValidateSubImportItems(ref QuaberiaSageIntacctQueueItem queueItem)
        {
            var errors = new List<QuaberiaSageIntacctImportItemError>();
            return (errors.Count == 0, errors);
        }

        #endregion

        #region FindQuery related functions

        /// <summary>
        /// Decides in order of precedence: an internal id already in the record; an external id
        /// known to the truth store for this parent; a non-empty find-query field, which only
        /// queues a query for the later batch lookup; otherwise a warning. The first value is false
        /// only when the Prevent Reprocessing setting rejects an external id match, and the caller
        /// turns that message into a breaking error.
        /// </summary>
        protected virtual (bool, string) CheckIfRecordExistsAndUpdateImportItem(QuaberiaSageIntacctImportItem importItem, Func<QuaberiaSageIntacctImportItem, IFilter> generateFindQueryFilter, bool checkPreventReprocessing = true)
        {
            var message = "";

            if (!string.IsNullOrEmpty(importItem.InternalId))
            {
                importItem.Exists = true;
            }
            else if (!string.IsNullOrEmpty(importItem.ExternalId) && RecordExistsWithExternalId(importItem))
            {
                // The item is still marked Exists below even when rejected, but the breaking error
                // keeps it out of the import.
                if (checkPreventReprocessing && PreventReprocessing)
                {
                    message = "The record has already been processed by Quaberia and the 'Prevent Reprocessing' task setting is enabled.";
                }
                else
                {
                    // The chained assignment stores the truth-store id both on the item and in the
                    // record's id element, so the update function and the output file both see it.
                    importItem.InternalId = importItem.Xml.Element(importItem.IdFieldName).Value = GetInternalId(importItem);
                }

                importItem.Exists = true;
            }
            else if (CheckIfRecordHasFindQueryFilterField(importItem))
            {
                // No lookup happens here; the query is collected later by
                // GetAllFindQueriesFromQueue and run in batches.
                importItem.FindQuery = GenerateFindQuery(importItem, generateFindQueryFilter);
            }
            else if (string.IsNullOrEmpty(importItem.InternalId) && string.IsNullOrEmpty(importItem.ExternalId))
            {
                // Non-breaking: the record stays valid and will be created, since Exists remains
                // false.
                Parent.Log.Warning($"An identifying element has not been provided for the {importItem.FriendlyTypeName} {importItem.FriendlyIdentifier}. This means that the import routine will try and create the object in Sage Intacct. We would recommend providing either the '{importItem.IdFieldName}', an 'EXTERNALID' or the '{importItem.FindQueryFilterField}' so that the {importItem.FriendlyTypeName} can be matched if it is provided again.");
            }

            return (string.IsNullOrEmpty(message), message);
        }

        /// <summary>
        /// True only when the element exists and has a non-empty value, so an empty element is
        /// treated like a missing one.
        /// </summary>
        protected virtual bool CheckIfRecordHasFindQueryFilterField(QuaberiaSageIntacctImportItem importItem)
        {
            var element = importItem.Xml.Element(importItem.FindQueryFilterField);

            if (element != null && !string.IsNullOrEmpty(element.Value))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Runs after the parent has been matched, and only when the item is still valid and has
        /// sub-imports; the default reports success with no errors.
        /// </summary>
        protected virtual (bool, List<QuaberiaSageIntacctImportItemError>) SubImportItemsExist(ref QuaberiaSageIntacctQueueItem queueItem)
        {
            var errors = new List<QuaberiaSageIntacctImportItemError>();
            return (errors.Count == 0, errors);
        }

        /// <summary>
        /// Selects only the id field of the object, since the caller needs just the key of a match;
        /// the filter comes from the delegate passed in.
        /// </summary>
        protected virtual QueryFunction GenerateFindQuery(QuaberiaSageIntacctImportItem importItem, Func<QuaberiaSageIntacctImportItem, IFilter> generateFindQueryFilter)
        {
            var qf = new QueryFunction();
            qf.FromObject = importItem.ObjectName;
            qf.SelectFields = new QuerySelect.SelectBuilder().Fields(importItem.IdFieldName).GetFields();
            qf.Filter = generateFindQueryFilter(importItem);
            qf.PageSize = 100;

            return qf;
        }

        protected virtual IFilter GenerateFindQueryFilter(QuaberiaSageIntacctImportItem importItem)
        {
            // The default filter is field = value, with the value read from the record XML under
            // FindQueryFilterFieldName.
            return new Filter(FindQueryFilterFieldName).SetEqualTo(importItem.Xml.GetString(FindQueryFilterFieldName));
        }

        /// <summary>
        /// Records that share a filter value are queried once, because duplicates are dropped by
        /// filter. Each result is then applied to every parent or sub-item whose filter IsEqualTo
        /// the query's filter. Queries go out 50 per batch call, e.g. 120 distinct queries make 3
        /// calls of 50, 50 and 20 with progress 33, 66 and 100.
        /// </summary>
        protected virtual void ExecuteFindQueriesAndUpdateImportItems(ref List<QuaberiaSageIntacctQueueItem> queue)
        {
            var findQueries = GetAllFindQueriesFromQueue(queue).GetDistinctQueryFunctionsByFilter();

            var batchSize = 50;

            var inCount = findQueries.Count;
            var inCounter = 0;
            var outCounter = 0;
            var batches = (int)Math.Ceiling((double)inCount / batchSize);

            while (outCounter < batches)
            {
                // Skip and Take walk the distinct list in slices of batchSize; inCounter advances
                // in finally so a failed batch does not repeat.
                var batch = findQueries.Skip(inCounter)?.Take(batchSize)?.ToList();

                try
                {
                    var response = Client.ExecuteBatch(batch.Select(qf => (IFunction)qf).ToList());
                    
                    for (var i = 0; i < batch.Count; i++)
                    {
                        var qf = batch[i];
                        // Results are matched to queries by position, so the batch order must
                        // match the order of the results.
                        var result = response.Results[i];
                        
                        // Check if it has actually found any match or the query failed
                        if (result.Count > 0 || result.Status != "success")
                        {
                            var success = result.Status == "success";
                            var error = result != null && result.Errors != null && result.Errors.Any();

                            foreach (var queueItem in queue)
                            {
                                if (queueItem.ImportItem.FindQuery.Filter.IsEqualTo(qf.Filter))
                                {
                                    if (success)
                                    {
                                        // Prefers the result key; otherwise reads the id field
                                        // from the first returned row.
                                        var singleKey = result.Key ?? result.Data[0].GetString(queueItem.ImportItem.IdFieldName);

                                        queueItem.ImportItem.InternalId = singleKey;
                                        queueItem.ImportItem.Exists = true;
                                        queueItem.ImportItem.Xml.Element(queueItem.ImportItem.IdFieldName).Value = singleKey;
                                    }
                                    else if (error)
                                    {
                                        // Lookup errors are non-breaking (false), so the record is
                                        // still imported as a create and only gets warnings.
                                        queueItem.Errors.AddRange(result.Errors.Select(m => new QuaberiaSageIntacctImportItemError(m, false)));
                                    }
                                    else
                                    {
                                        queueItem.Errors.Add(new QuaberiaSageIntacctImportItemError($"The query to find the {queueItem.ImportItem.FriendlyTypeName} was unsuccessful and no errors were returned by the Sage Intacct API.", false));
                                    }
                                    // This continue moves on to the next queue item, so later
                                    // queue items with the same filter are also updated. When the
                                    // filter matches the parent, that item's sub-items are not checked.
                                    continue;
                                }

                                // A sub-item match writes the key into the sub-item, but any error
                                // is recorded on its parent queue item, with a message naming the
                                // parent's type.
                                foreach (var subImportItem in queueItem.SubImportItems)
                                {
                                    if (subImportItem.FindQuery.Filter.IsEqualTo(qf.Filter))
                                    {
                                        if (success)
                                        {
                                            var singleKey = result.Key ?? result.Data[0].GetString(subImportItem.IdFieldName);

                                            subImportItem.InternalId = singleKey;
                                            subImportItem.Exists = true;
                                            subImportItem.Xml.Element(subImportItem.IdFieldName).Value = singleKey;
                                        }
                                        else if (error)
                                        {
                                            queueItem.Errors.AddRange(result.Errors.Select(m => new QuaberiaSageIntacctImportItemError(m, false)));
                                        }
                                        else
                                        {
                                            queueItem.Errors.Add(new QuaberiaSageIntacctImportItemError($"The query to find the {queueItem.ImportItem.FriendlyTypeName} was unsuccessful and no errors were returned by the Sage Intacct API.", false));
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A failed call marks every item whose parent or sub-item filter matches any
                    // query in the batch. The errors are non-breaking, and this overload also logs
                    // each exception message as a warning.
                    var errorMsgs = new List<string> { $"An unexpected error occurred whilst looking up corresponding records for batch {outCounter + 1} in Sage Intacct." };

                    HandleBatchException(ex, errorMsgs);

                    foreach (var qf in batch)
                    {
                        foreach (var queueItem in queue)
                        {
                            if (queueItem.ImportItem.FindQuery.Filter.IsEqualTo(qf.Filter))
                            {
                                queueItem.Errors.AddRange(errorMsgs.Select(m => new QuaberiaSageIntacctImportItemError(m, false)));
                            }

                            foreach (var subImportItem in queueItem.SubImportItems)
                            {
                                if (subImportItem.FindQuery.Filter.IsEqualTo(qf.Filter))
                                {
                                    queueItem.Errors.AddRange(errorMsgs.Select(m => new QuaberiaSageIntacctImportItemError(m, false)));
                                }
                            }
                        }
                    }
                }
                finally
                {
                    // Runs whether the batch succeeded or threw, so the loop always ends after the
                    // computed number of batches.
                    inCounter += batchSize;
                    Parent.Progress.Update((int)((float)++outCounter/(float)batches * 100));
                }
            }
        }

        /// <summary>
        /// Collects queries only for items not already matched and with a non-null filter,
        /// including sub-items, in queue order.
        /// </summary>
        protected List<QueryFunction> GetAllFindQueriesFromQueue(List<QuaberiaSageIntacctQueueItem> queue)
        {
            var findQueries = new List<QueryFunction>();

            foreach (var queueItem in queue)
            {
                if (!queueItem.ImportItem.Exists && queueItem.ImportItem.FindQuery.Filter != null)
                {
                    findQueries.Add(queueItem.ImportItem.FindQuery);
                }

                foreach (var subImportItem in queueItem.SubImportItems)
                {
                    if (!subImportItem.Exists && subImportItem.FindQuery.Filter != null)
                    {
                        findQueries.Add(subImportItem.FindQuery);
                    }
                }
            }

            return findQueries;
        }

        #endregion

        /// <summary>
        /// Hook run for each valid queue item just before its create or update function is
        /// generated.
        /// </summary>
        protected virtual void ValidateAndPrepareImportQueueItem(QuaberiaSageIntacctQueueItem importQueueItem)
        {
        }

        #region Import

        /// <summary>
        /// Hook run after the parent function is set, only when the item is still valid and has a
        /// sub-import with ShouldImport.
        /// </summary>
        protected virtual void GenerateAndSetSubImportItemFunctions(List<QuaberiaSageIntacctImportItem> subImportItems)
        {
        }

        protected void PreImport(QuaberiaSageIntacctImportItem importItem)
        {
        }

        /// <summary>
        /// Sends the functions of one batch in a single call and reads the results by position. For
        /// each result, parents are searched for an equal function, and the search stops at the
        /// first parent match. Sub-items are checked on every queue item visited, so a deduplicated
        /// sub-import result reaches each sub-item sharing that function. On success the key is
        /// written to the item and its XML, and a truth record is inserted.
        /// </summary>
        protected virtual void ImportBatch(List<QuaberiaSageIntacctImportItem> batch, List<QuaberiaSageIntacctQueueItem> importQueue)
        {
            foreach (var importItem in batch)
            {
                PreImport(importItem);
            }

            var response = Client.ExecuteBatch(batch.Select(i => i.Function).ToList());

            for (var i = 0; i < batch.Count; i++)
            {
                var importItem = batch[i];
                var resultItem = response.Results[i];
                var success = resultItem.Status == "success";
                var error = resultItem != null && resultItem.Errors != null && resultItem.Errors.Any();

                foreach (var queueItem in importQueue)
                {
                    if (queueItem.ImportItem.Function.IsEqualTo(importItem.Function))
                    {
                        if (success)
                        {
                            // Null-conditional access means a missing id element in the first row
                            // gives a null key, not an exception.
                            var key = resultItem.Key ?? resultItem.Data[0].Element(queueItem.ImportItem.IdFieldName)?.Value;
                            queueItem.ImportItem.InternalId = key;
                            queueItem.ImportItem.Xml.Element(queueItem.ImportItem.IdFieldName).Value = key;

                            // Storing the internal and external id pair lets a later run find this
                            // record through RecordExistsWithExternalId and GetInternalId.
                            InsertTruthRecord(queueItem.ImportItem);
                        }
                        else if (error)
                        {
                            // Parent import failures are always breaking, so the record ends in
                            // the fail file.
                            queueItem.Errors.AddRange(resultItem.Errors.Select(m => new QuaberiaSageIntacctImportItemError(m, true)));
                        }
                        else
                        {
                            queueItem.Errors.Add(new QuaberiaSageIntacctImportItemError($"The {queueItem.ImportItem.FriendlyTypeName} ({queueItem.ImportItem.FriendlyIdentifier}) import was unsuccessful and no errors were returned by the Sage Intacct API.", true));
                        }

                        break;
                    }

                    foreach (var subImportItem in queueItem.SubImportItems)
                    {
                        if (subImportItem.Function.IsEqualTo(importItem.Function))
                        {
                            if (success)
                            {
                                var key = resultItem.Key ?? resultItem.Data[0].Element(subImportItem.IdFieldName)?.Value;
                                subImportItem.InternalId = key;
                                subImportItem.Xml.Element(subImportItem.IdFieldName).Value = key;

                                InsertTruthRecord(subImportItem);
                            }
                            else if (error)
                            {
                                // Sub-import API errors follow the sub-item's
                                // ShouldBreakOnFailure. The no-detail case below is always
                                // breaking.
                                queueItem.Errors.AddRange(resultItem.Errors.Select(m => new QuaberiaSageIntacctImportItemError(m, subImportItem.ShouldBreakOnFailure)));
                            }
                            else
                            {
                                queueItem.Errors.Add(new QuaberiaSageIntacctImportItemError($"The {subImportItem.FriendlyTypeName} ({subImportItem.FriendlyIdentifier}) import was unsuccessful and no errors were returned by the Sage Intacct API.", true));
                            }
                        }
                    }

                    PostImport(importItem);
                }
            }
        }

        protected virtual void HandleSubImportItems(QuaberiaSageIntacctQueueItem importQueueItem)
        {
        }

        protected virtual void PostImport(QuaberiaSageIntacctImportItem importItem)
        {
        }

        /// <summary>
        /// Used by the lookup phase: logs each exception message as a warning and appends it to the
        /// caller's message list.
        /// </summary>
        protected void HandleBatchException(Exception ex, List<string> errorMsgs)
        {
            var exceptionErrors = GetBatchErrorMsgs(ex);

            foreach (var exceptionError in exceptionErrors)
            {
                Parent.Log.Warning(exceptionError);
            }

            errorMsgs.AddRange(exceptionErrors);
        }

        /// <summary>
        /// Used by the import phase: adds the shared message list, the batch header plus exception
        /// messages, to every queue item whose parent or sub-item function is in the failed batch.
        /// Parent errors are breaking; sub-item errors follow ShouldBreakOnFailure.
        /// </summary>
        protected void HandleBatchException(List<QuaberiaSageIntacctQueueItem> importQueue, List<QuaberiaSageIntacctImportItem> batch, Exception ex, List<string> errorMsgs)
        {
            errorMsgs.AddRange(GetBatchErrorMsgs(ex));

            foreach (var importItem in batch)
            {
                foreach (var queueItem in importQueue)
                {
                    // This overload compares functions with IsEqualTo, as ImportBatch does.
                    // A parent match stops the search into that queue item's sub-items.
                    if (queueItem.ImportItem.Function.IsEqualTo(importItem.Function))
                    {
                        queueItem.Errors.AddRange(errorMsgs.Select(m => new QuaberiaSageIntacctImportItemError(m, true)));
                    }
                    else
                    {
                        foreach (var subImportItem in queueItem.SubImportItems)
                        {
                            if (subImportItem.Function.IsEqualTo(importItem.Function))
                            {
                                queueItem.Errors.AddRange(errorMsgs.Select(m => new QuaberiaSageIntacctImportItemError(m, subImportItem.ShouldBreakOnFailure)));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// An Intacct ResultException gives its own error list. Any other exception is unwrapped to
        /// its innermost inner exception, and only that message is reported; e.g. an outer
        /// exception wrapping one that wraps a third yields just the third's message.
        /// </summary>
        private List<string> GetBatchErrorMsgs(Exception ex)
        {
            var messages = new List<string>();

            if (ex is Intacct.SDK.Exceptions.ResultException rex)
            {
                messages.AddRange(rex.Errors);
            }
            else
            {
                while (ex.InnerException != null)
                {
                    ex = ex.InnerException;
                }

                var message = ex.Message;

                messages.Add(message);
            }

            return messages;
        }

        #endregion

        #region Cleanup

        /// <summary>
        /// Logs at error level with the type and identifier as prefix, and also appends the message
        /// to the record XML.
        /// </summary>
        protected void HandleError(QuaberiaSageIntacctQueueItem queueItem, string message)
        {
            LogErrorToDatabase($"There was an error processing the {queueItem.ImportItem.FriendlyTypeName} {queueItem.ImportItem.FriendlyIdentifier}", message);
            LogErrorToRecord(queueItem.ImportItem.Xml, message);
        }

        protected void LogErrorToDatabase(string prefix, string message)
        {
            Parent.Log.Error($"{prefix}: {message}");
        }

        /// <summary>
        /// Appends an ERROR element under a single ERRORS element, which is created on first use
        /// and placed before the record's first child. First() requires the record to have at least
        /// one child element.
        /// </summary>
        protected void LogErrorToRecord(XElement record, string message)
        {
            var errorElement = new XElement("ERROR") { Value = message };
            var errorsElement = record.Element("ERRORS");

            if (errorsElement == null)
            {
                errorsElement = new XElement("ERRORS");
                record.Elements().First().AddBeforeSelf(errorsElement);
            }

            errorsElement.Add(errorElement);
        }

        /// <summary>
        /// Same prefix and record annotation as HandleError, but logged at warning level; used for
        /// non-breaking errors.
        /// </summary>
        protected void HandleWarning(QuaberiaSageIntacctQueueItem queueItem, string message)
        {
            LogWarningToDatabase($"There was an error processing the {queueItem.ImportItem.FriendlyTypeName} {queueItem.ImportItem.FriendlyIdentifier}", message);
            LogErrorToRecord(queueItem.ImportItem.Xml, message);
        }

        protected void LogWarningToDatabase(string prefix, string message)
        {
            Parent.Log.Warning($"{prefix}: {message}");
        }

        #endregion

        /// <summary>
        /// Groups sub-imports by truth record type so each type is sent in its own batches.
        /// </summary>
        protected List<IGrouping<string, QuaberiaSageIntacctImportItem>> GroupSubImportItemsByTruthRecordTypeName(List<QuaberiaSageIntacctImportItem> subImportItems)
        {
            var grouped = subImportItems.GroupBy(sii => sii.TruthRecordTypeName);

            return grouped == null ? null : grouped.ToList();
        }

        #region Truth Functions

        /// <summary>
        /// Truth-store calls are scoped by type name, external id and Parent.Id, so matches are per
        /// configured parent.
        /// </summary>
        protected virtual bool RecordExistsWithExternalId(QuaberiaSageIntacctImportItem importItem)
        {
            return RunTime.Truth.RecordExistsWithExternalId(importItem.TruthRecordTypeName, importItem.ExternalId, Parent.Id);
        }

        protected virtual string GetInternalId(QuaberiaSageIntacctImportItem importItem)
        {
            return RunTime.Truth.GetInternalId(importItem.TruthRecordTypeName, importItem.ExternalId, Parent.Id);
        }

        /// <summary>
        /// Called only after a successful import, with the key just written into the item.
        /// </summary>
        protected virtual void InsertTruthRecord(QuaberiaSageIntacctImportItem importItem)
        {
            RunTime.Truth.InsertRecord(importItem.TruthRecordTypeName, importItem.InternalId, importItem.ExternalId, Parent.Id);
        }

        #endregion

        #region File Settings
        
        /// <summary>
        /// ComponentModel attributes group and label the settings for property-editor display; the
        /// defaults come from the constructor.
        /// </summary>
        [Category("File Settings")]
        [DisplayName("Fail File")]
        [Description("The file to write failed records to.")]
        public QuaberiaObject FailFile { get; set; }

        [Category("File Settings")]
        [DisplayName("Input File")]
        [Description("The file containing the records you wish to process.")]
        public QuaberiaObject InputFile { get; set; }

        [Category("File Settings")]
        [DisplayName("Success File")]
        [Description("The file to write successful records to.")]
        public QuaberiaObject SuccessFile { get; set; }

        #endregion

        #region Import Settings

        /// <summary>
        /// Read only by CheckIfRecordExistsAndUpdateImportItem when its checkPreventReprocessing
        /// argument is true, which is the default.
        /// </summary>
        [Category("Import Settings")]
        [DisplayName("Prevent Reprocessing")]
        [Description("Prevent the same record being processed more than once.")]
        public bool PreventReprocessing { get; set; }

        #endregion

        /// <summary>
        /// Runs the whole pipeline described above. Both output files are saved even when the run
        /// is cancelled.
        /// </summary>
        protected override QuaberiaObject RunSageIntacctInternal()
        {
            var errorPath = (string)FailFile;
            var filePath = (string)InputFile;
            var successPath = (string)SuccessFile;

            Failed = InitializeXDocument();
            Successful = InitializeXDocument();

            var inputXml = XDocument.Load(filePath);
            // Selects the row elements under the root, e.g. Root "ROOT" and Row "ITEM" select
            // every ROOT/ITEM element.
            var records = inputXml.XPathSelectElements($"{Root}/{Row}")?.ToList();

            var inCounter = 0;

            // InCount counts all rows read, even if cancellation later stops the loop early.
            InCount = records.Count();
            var inCount = records.Count;

            var batchSize = 50;

            var importQueue = new List<QuaberiaSageIntacctQueueItem>(); // holds all items and the preValidation results
            var importQueueValid = new List<QuaberiaSageIntacctQueueItem>(); // holds only the queue items that passed preValidation

            for (var i = 0; i < inCount; i++)
            {
                // Cancelling stops pre-processing. The items queued so far skip the lookup and
                // import phases but still pass through cleanup into the output files.
                if (Parent.Progress.Cancelled)
                {
                    break;
                }

                var record = records[i];

                // Runs before the import item reads the id field from the record.
                record.CheckElement(IdFieldName, null);

                var queueItem = new QuaberiaSageIntacctQueueItem();

                // Index is 1-based. ShouldBreakOnFailure is set for every parent, while sub-items
                // can differ.
                var importItem = new QuaberiaSageIntacctImportItem
                {
                    IdFieldName = IdFieldName,
                    Index = i + 1,
                    InternalId = record.GetString(IdFieldName),
                    ExternalId = record.GetString("EXTERNALID"),
                    FriendlyTypeName = FriendlyTypeName,
                    TruthRecordTypeName = TruthRecordTypeName,
                    Xml = record,
                    ObjectName = ObjectName,
                    FindQueryFilterField = FindQueryFilterFieldName,
                    ShouldImport = true,
                    ShouldBreakOnFailure = true
                };

                importItem.FriendlyIdentifier = GetFriendlyIdentifier(importItem);

                Parent.Log.Debug($"Starting the pre-processing routine for {importItem.FriendlyTypeName} {importItem.FriendlyIdentifier}...");

                Parent.Log.Debug("Starting the pre-validation routine...");

                var preValidationResult = PreValidate(ref importItem);

                // Errors are added only when validation reports failure, and IsValid is checked
                // before each later stage so these errors stop them.
                if (!preValidationResult.Item1)
                {
                    queueItem.Errors.AddRange(preValidationResult.Item2);
                }

                Parent.Log.Debug($"Finished the pre-validation routine. The result was {(preValidationResult.Item1 ? "successful" : "unsuccessful")}.");

                queueItem.ImportItem = importItem;

                if (queueItem.IsValid)
                {
                    /**
                     * Now that we have validated the item we are importing
                     * We will now generate an import item for each of it's 'sub' relations
                     * So we can search if they already exist before making the import call
                    */

                    // Get the sub imports
                    queueItem.SubImportItems = GenerateSubImports(queueItem);

                    if (queueItem.SubImportItems.Any(sii => sii.ShouldImport))
                    {
                        Parent.Log.Debug("Starting the pre-validation routine for the 'sub' imports...");

                        // Validate the sub import items
                        var subImportItemsValidationResult = PreValidateSubImportItems(ref queueItem);

                        queueItem.Errors.AddRange(subImportItemsValidationResult.Item2);

                        Parent.Log.Debug($"Finished the pre-validation routine for the 'sub' imports. The result was {(subImportItemsValidationResult.Item1 ? "successful" : "unsuccessful")}.");
                    }

                    if (queueItem.IsValid) // and validated successfully
                    {
                        Parent.Log.Debug("Starting the matching routine...");

                        // Check each item to see if it exists in the DB already
                        var checkIfRecordExistsAndUpdateImportItemResult = CheckIfRecordExistsAndUpdateImportItem(importItem, GenerateFindQueryFilter);

                        if (!checkIfRecordExistsAndUpdateImportItemResult.Item1)
                        {
                            // The only failure here is the Prevent Reprocessing message, added as
                            // a breaking error.
                            queueItem.Errors.Add(new QuaberiaSageIntacctImportItemError(checkIfRecordExistsAndUpdateImportItemResult.Item2, true));
                        }

                        Parent.Log.Debug($"Finished the matching routine. The result was {(checkIfRecordExistsAndUpdateImportItemResult.Item1 ? "successful" : "unsuccessful")}. {(importItem.Exists ? $"A matching {importItem.FriendlyTypeName} was found, the identifier is '{importItem.InternalId}'." : "No match found.")}");

                        if (queueItem.IsValid && queueItem.SubImportItems.Any())
                        {
                            Parent.Log.Debug("Starting the matching routine for 'sub' imports...");

                            // Check each sub import item to see if it exists in the DB already
                            var subImportsExistAndUpdateImportItemsResult = SubImportItemsExist(ref queueItem);

                            queueItem.Errors.AddRange(subImportsExistAndUpdateImportItemsResult.Item2);

                            Parent.Log.Debug($"Finished the matching routine for 'sub' imports. The result was {(subImportsExistAndUpdateImportItemsResult.Item1 ? "successful" : "unsuccessful")}.");
                        }
                    }
                }

                // Add the item to the queue
                importQueue.Add(queueItem);

                // Add the item to the valid queue
                if (queueItem.IsValid)
                {
                    importQueueValid.Add(queueItem);
                }

                Parent.Log.Debug("Finished the pre-processing routine.");

                // Progress per record, e.g. 4 records report 25, 50, 75 and 100.
                Parent.Progress.Update((int)((float)++inCounter / (float)inCount * 100));
            }

            if (!Parent.Progress.Cancelled)
            {
                Parent.Progress.Update(0);

                // Find and set any imports that already exist
                if (importQueue.Where(qi => qi.ImportItem.FindQuery != null).Any() || importQueue.SelectMany(qi => qi.SubImportItems).Where(sqi => sqi.FindQuery != null).Any())
                {
                    // Items later given errors during lookup stay in importQueueValid. The
                    // RemoveAll calls below only drop those with breaking errors.
                    ExecuteFindQueriesAndUpdateImportItems(ref importQueue);

                    Parent.Progress.Update(0);
                }

                // Finally we need to generate the import function for each import item
                foreach (var queueItem in importQueueValid)
                {
                    ValidateAndPrepareImportQueueItem(queueItem);

                    // Exists comes from matching: an internal id, a truth-store hit or a
                    // find-query hit gives an update, otherwise a create.
                    queueItem.ImportItem.Function = queueItem.ImportItem.Exists ? GenerateImportItemUpdateFunction(queueItem.ImportItem) : GenerateImportItemCreateFunction(queueItem.ImportItem);

                    if (queueItem.IsValid && queueItem.SubImportItems.Any(sii => sii.ShouldImport))
                    {
                        GenerateAndSetSubImportItemFunctions(queueItem.SubImportItems);
                    }
                }

                // FORGET ANY QUEUE ITEMS THAT FAILED VALIDATION SO IT DOESN'T WASTE OUR TIME
                // Parents with breaking errors are removed first, so neither they nor their
                // children are imported.
                importQueueValid.RemoveAll(importQueueItem => importQueueItem.Errors.Any(e => e.BreakOnFailure));

                // Now do the import and also import any sub import items
                var importItems = importQueueValid.SelectMany(iqi => iqi.SubImportItems).Where(sii => sii.ShouldImport)?.ToList();

                if (importItems.Any())
                {
                    var groupedByTypeItems = GroupSubImportItemsByTruthRecordTypeName(importItems);
                    
                    foreach (var groupedByTypeItem in groupedByTypeItems)
                    {
                        // Identical functions within a type are sent once; ImportBatch then writes
                        // the key to every sub-item that shares that function.
                        var distinctItemsFromGroupedItem = groupedByTypeItem.ToList().GetDistinctImportItemsByFunction();

                        var subInCounter = 0;
                        var subInCount = distinctItemsFromGroupedItem.Count;
                        var subOutCounter = 0;
                        // Batch count rounds up, e.g. 51 distinct sub-imports give 2 batches of 50
                        // and 1.
                        var subBatches = (int)Math.Ceiling((double)subInCount / batchSize);

                        while (subOutCounter < subBatches)
                        {
                            if (Parent.Progress.Cancelled)
                            {
                                break;
                            }

                            var subBatch = distinctItemsFromGroupedItem.Skip(subInCounter)?.Take(batchSize)?.ToList();

                            try
                            {
                                ImportBatch(subBatch, importQueueValid);
                            }
                            catch (Exception ex)
                            {
                                var errorMsgs = new List<string> { $"An unexpected error occurred whilst importing batch #{subOutCounter + 1}." };

                                HandleBatchException(importQueueValid, subBatch, ex, errorMsgs);
                            }
                            finally
                            {
                                subInCounter += batchSize;
                                Parent.Progress.Update((int)((float)++subOutCounter/(float)subBatches * 100));
                            }
                        }
                    }
                }

                if (!Parent.Progress.Cancelled)
                {
                    Parent.Progress.Update(0);

                    // If there are any 'child' records then we need to limit the children of any parents that didn't pass validation
                    // As we are batching and the subimports are in their own batch we need to apply this limitation before importing
                    if (importQueueValid.SelectMany(iqi => iqi.SubImportItems).Any())
                    {
                        // Sub-import failures marked breaking are removed here, so the parent
                        // import never runs for a parent whose needed child failed.
                        importQueueValid.RemoveAll(importQueueItem => importQueueItem.Errors.Any(e => e.BreakOnFailure));

                        foreach (var queueItem in importQueueValid)
                        {
                            // Runs after the sub-import keys have been written back, so a subclass
                            // can use them before the parent batch is sent.
                            HandleSubImportItems(queueItem);
                        }
                    }

                    // Do the Import!
                    var queueInCount = importQueueValid.Count;
                    var queueInCounter = 0;
                    var queueOutCounter = 0;
                    var queueBatches = (int)Math.Ceiling((double)queueInCount / batchSize);

                    while (queueOutCounter < queueBatches)
                    {
                        if (Parent.Progress.Cancelled)
                        {
                            break;
                        }

                        // Parent batches are built from the queue items left after the removals,
                        // 50 at a time.
                        var batch = importQueueValid.Skip(queueInCounter)?.Take(batchSize)?.Select(iqi => iqi.ImportItem)?.ToList();

                        try
                        {
                            ImportBatch(batch, importQueueValid);
                        }
                        catch (Exception ex)
                        {
                            var errorMsgs = new List<string> { $"An unexpected error occurred whilst importing batch #{queueOutCounter + 1}." };

                            HandleBatchException(importQueueValid, batch, ex, errorMsgs);
                        }
                        finally
                        {
                            queueInCounter += batchSize;
                            Parent.Progress.Update((int)((float)++queueOutCounter/(float)queueBatches * 100));
                        }
                    }
                }
            }

            // Cleanup
            Parent.Progress.Update(0);

            // Walks the full queue, including items that failed pre-validation, so every input
            // record lands in exactly one output file.
            for (var i = 0; i < importQueue.Count; i++)
            {
                var importQueueItem = importQueue[i];

                // Non-breaking errors are logged as warnings and written into the record, and the
                // record can still go to the success file.
                if (importQueueItem.Errors.Any(e => !e.BreakOnFailure))
                {
                    foreach (var error in importQueueItem.Errors.Where(e => !e.BreakOnFailure))
                    {
                        HandleWarning(importQueueItem, error.Message);
                    }
                }

                if (importQueueItem.Errors.Any(e => e.BreakOnFailure))
                {
                    foreach (var error in importQueueItem.Errors.Where(e => e.BreakOnFailure))
                    {
                        HandleError(importQueueItem, error.Message);
                    }

                    // Xml still belongs to the input document, so LINQ to XML adds a copy to the
                    // fail document.
                    Failed.Root.Add(importQueueItem.ImportItem.Xml);
                    ErrorCount++;
                }
                else
                {
                    Successful.Root.Add(importQueueItem.ImportItem.Xml);
                    OutCount++;
                    // Uses i before increment, e.g. 4 items report 0, 25, 50 and 75.
                    Parent.Progress.Update((int)((float)i / (float)importQueue.Count * 100));
                }
            }

            Failed.Save(errorPath);
            Successful.Save(successPath);

            // Cancellation takes precedence over an empty input; otherwise the run is marked as a
            // success with or without data.
            LastResult = Parent.Progress.Cancelled ? ResultCode.Cancelled : InCount == 0 ? ResultCode.SuccessNoData : ResultCode.Success;

            return SuccessFile.ToTaskReturnFile();
        }
    }
}
