/*
 * Imports a list of file records into Salesforce as ContentVersion records, then attaches each
 * file to other records through ContentDocumentLink records. RunInternal reads the input and runs
 * the steps in a fixed order: pre-validation, a Title lookup for existing documents, batched
 * ContentVersion inserts, linked-entity lookups, a search for existing links, and batched link
 * inserts or updates. The first three steps move failing files from the working list to the failed
 * list, so later steps only see files that are still viable. The link steps record their errors on
 * the files or links instead. The two counters track progress across all steps, with one unit per
 * file and one per file link, and both result lists are serialised even when a step throws.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Drawing.Design;
using System.ComponentModel;
using System.Xml;
using System;

using Quaberia.Common.Serialization;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Editors;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.SAAS.SalesForce.Objects;
using Quaberia.SAAS.SalesForce.Objects.ComplexObjectsV2;
using Quaberia.SAAS.SalesForce.Helpers;
using File = Quaberia.SAAS.SalesForce.Objects.File;

namespace Quaberia.SAAS.SalesForce
{
    /// <summary>
    /// Task containing code to import files to Salesforce, utilising the REST API.
    /// </summary>
    [Serializable]
    [SystemAttribute("CRM", "Salesforce")]
    [Task("Salesforce Import Files", "Workflow")]
    [HelpLink("salesforce/import-files.html")]
    public class SalesforceImportFiles : Task, ILicense
    {
        /// <summary>
        /// Upper bound for RestBatchSize; RunInternal rejects values outside 1 to this limit before
        /// opening any stream.
        /// </summary>
        private const int MaxRestBatchSize = 200;

        /// <summary>
        /// Total work units for the progress bar: one per input file plus one per file link, set
        /// once in RunInternal.
        /// </summary>
        private int _recordsToProcess = 0;
        /// <summary>
        /// Units finished so far; each step that completes or abandons a file or link adds to it
        /// and then calls UpdateProgress.
        /// </summary>
        private int _recordsProcessed = 0;

        /// <summary>
        /// Connection resolved in RunInternal through the parent's connection service; if none is
        /// selected, no files are processed.
        /// </summary>
        [DisplayName("Salesforce Connection")]
        [Description("The connection to Salesforce")]
        [Editor(typeof(ConnectionTypeEditor<SalesforceOAuthConnection>), typeof(UITypeEditor))]
        [Category("Connection Settings")]
        public ConnectionPointer<SalesforceOAuthConnection> RestConnectionPointer { get; set; }

        /// <summary>
        /// Source of the serialised file list, read under the root element name "Files"; by default
        /// it takes the previous value.
        /// </summary>
        [DisplayName("Input File")]
        [Description("The file containing the records you wish to process.")]
        [Category("File Settings")]
        public QuaberiaObject InputFile { get; set; }

        /// <summary>
        /// Receives the files that passed validation, the Title lookup and the ContentVersion
        /// insert; this file is also what RunInternal returns.
        /// </summary>
        [DisplayName("Success File")]
        [Description("The file to write successful records to.")]
        [Category("File Settings")]
        public QuaberiaObject SuccessFile { get; set; }

        /// <summary>
        /// Receives files rejected by pre-validation, by an ambiguous Title lookup, or by a failed
        /// ContentVersion insert.
        /// </summary>
        [DisplayName("Fail File")]
        [Description("The file to write failed records to.")]
        [Category("File Settings")]
        public QuaberiaObject FailFile { get; set; }

        /// <summary>
        /// Number of records sent per REST insert or update call, for both ContentVersion and
        /// ContentDocumentLink; it must be between 1 and MaxRestBatchSize.
        /// </summary>
        [DisplayName("REST Batch Size")]
        [Description("The maximum number of records to send to the REST API in a single batch.")]
        [Category("Salesforce Settings")]
        public int RestBatchSize { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public SalesforceImportFiles()
            : base()
        {
            this.Name = "Salesforce Import Files";

            this.RestConnectionPointer = new ConnectionPointer<SalesforceOAuthConnection>();

            this.InputFile = new QuaberiaObject(QuaberiaObjectType.PreviousValue);
            // The fixed pattern gives default names of "salesforce_import_files_success.xml" and
            // "salesforce_import_files_fail.xml".
            this.SuccessFile = new QuaberiaObject(QuaberiaObjectType.FileValue, string.Format("salesforce_{0}_success.xml", "import_files"));
            this.FailFile = new QuaberiaObject(QuaberiaObjectType.FileValue, string.Format("salesforce_{0}_fail.xml", "import_files"));

            // The default of 50 sits inside the accepted range of 1 to 200.
            this.RestBatchSize = 50;
        }

        /// <summary>
        /// Imports the files in the input file to Salesforce and links them to their records
        /// </summary>
        /// <param name="progress"></param>
        /// <param name="log"></param>
        /// <param name="input"></param>
        /// <returns></returns>
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            // The check runs before any stream is opened, so a bad setting fails the task without
            // reading or writing any of the three files.
            if (this.RestBatchSize < 1 || this.RestBatchSize > MaxRestBatchSize)
            {
                log.Error($"The value '{this.RestBatchSize}' in the 'REST Batch Size' setting is invalid, it must be between 1 and {MaxRestBatchSize}.");
                this.LastResult = ResultCode.Fail;
                return new QuaberiaObject();
            }

            // The streams stay open for the whole run so both result lists can be written at the
            // end, including after a caught exception.
            using (var inStream = this.InputFile.OpenRead("Input File"))
            using (var successStream = this.SuccessFile.OpenWrite("Success File", false, null, true))
            using (var failStream = this.FailFile.OpenWrite("Fail File", false, null, true))
            {
                // filesToProcess is the working set: each early step removes the files it fails,
                // and whatever is left after the ContentVersion insert counts as a success.
                List<File> filesToProcess;
                List<File> successFiles = new List<File>();
                List<File> failedFiles = new List<File>();

                try
                {
                    filesToProcess = SerializeStreamHelper.Deserialize<List<File>>(inStream, "Files");

                    // InCount counts files only, while the progress total below also counts links.
                    this.InCount = filesToProcess.Count;

                    // Example: three files with 2, 0 and 1 links give 3 + 3 = 6 units, so three
                    // processed units report 50 percent.
                    this._recordsToProcess = this.InCount + filesToProcess.Sum(l => l.FileLinks?.Count ?? 0);
                    this._recordsProcessed = 0;

                    // An empty input skips connecting entirely and still writes two empty result
                    // lists.
                    if (this.InCount > 0)
                    {
                        SalesforceOAuthConnection connection = this.RestConnectionPointer.GetConnection(this.Parent.ConnectionService);

                        if (connection != null)
                        {
                            // If Connect returns false, the task fails without sending anything,
                            // and no file reaches either result list.
                            if (connection.Connect(PersistentConnectionService.Instance, this.Parent.Log))
                            {
                                // The helpers share the one connection and description helper; the
                                // lookup helper takes the API helper, so they are built in this
                                // order.
                                ObjectDescriptionHelper objectDescriptionHelper = new ObjectDescriptionHelper(connection);
                                ValidationHelper objectValidationHelper = new ValidationHelper(objectDescriptionHelper, this.Parent.Log, false);
                                ApiHelper apiHelper = new ApiHelper(connection, null, objectDescriptionHelper, this.Parent.Log);
                                LookupHelper lookupHelper = new LookupHelper(objectDescriptionHelper, apiHelper);

                                // These three steps depend on their order. Validation fills
                                // PathOnClient and resolves FilePath. The Title lookup then fills
                                // ContentDocumentId, so a matching document gets a new version
                                // instead of a new document. Only after that are the
                                // ContentVersions inserted.
                                this.PreValidateFiles(filesToProcess, failedFiles, objectValidationHelper);

                                this.LookupContentDocumentIds(filesToProcess, failedFiles, apiHelper);

                                this.InsertContentVersions(filesToProcess, failedFiles, apiHelper);

                                // Files still in the working list have a ContentVersion, so they
                                // are recorded as successes here; later link problems are recorded
                                // on files or links rather than moving the file to the failed
                                // list.
                                successFiles.AddRange(filesToProcess);

                                // Files without links need no further work, and removing them
                                // keeps the later SelectMany calls over FileLinks from meeting a
                                // null list.
                                filesToProcess.RemoveAll(f => f.FileLinks == null || f.FileLinks.Count == 0);

                                // Link errors are cleared so the HasErrors filters in the link
                                // steps only see errors raised during this run.
                                filesToProcess.SelectMany(l => l.FileLinks).ToList().ForEach(l => l.Errors.Clear());

                                foreach (File file in filesToProcess)
                                {
                                    // The link steps read the file's ContentDocumentId through
                                    // Parent when building queries and records, so each link must
                                    // point back to its file first.
                                    file.FileLinks.ForEach(l => l.Parent = file);
                                }

                                // Next the steps resolve linked entities and find existing links
                                // for files that already had a document. Finally they insert new
                                // links and update existing ones.
                                this.LookupLinkedEntityIds(filesToProcess, lookupHelper);

                                this.LookupContentDocumentLinkIds(filesToProcess, apiHelper);

                                this.UpsertContentDocumentLinks(filesToProcess, apiHelper);

                                // The later steps check cancellation and return early; the run is
                                // then marked Cancelled rather than Success.
                                this.LastResult = this.Parent.Progress.Cancelled ? ResultCode.Cancelled : ResultCode.Success;
                            }
                            else
                            {
                                this.LastResult = ResultCode.Fail;
                            }
                        }
                        else
                        {
                            // Only the missing connection is logged; no file reaches either result
                            // list.
                            this.Parent.Log.Error("No connection has been selected within the 'Salesforce Connection' setting.");
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any exception ends processing but falls through to the serialisation below,
                    // so files already moved to a result list are still written; files still in
                    // flight appear in neither.
                    log.Error(ex);
                    this.LastResult = ResultCode.Fail;
                }

                // OutCount and ErrorCount count files, not links.
                this.OutCount = successFiles.Count;
                this.ErrorCount = failedFiles.Count;

                SerializeStreamHelper.Serialize(successStream, successFiles);
                SerializeStreamHelper.Serialize(failStream, failedFiles);
            }

            // Progress is completed only after the three streams have been closed by the using
            // blocks.
            progress.Complete();

            return this.SuccessFile.ToTaskReturnFile();
        }

        /// <summary>
        /// Validates the data provided for each file. We don't want to do this as part
        /// of the lookups because they'll heavily by-pass the try/catch on each lookup
        /// and we oftentimes need to terminate the import if particular files are
        /// incorrectly configured.
        /// </summary>
        private void PreValidateFiles(List<File> filesToProcess, List<File> failedFiles, ValidationHelper validationHelper)
        {
            // The index only advances when a file passes, because RemoveAt shifts the next file
            // into the current slot.
            int i = 0;

            while (i < filesToProcess.Count)
            {
                File file = filesToProcess[i];

                // All checks run even after the first failure, so every problem with a file is
                // logged in one pass.
                bool errorFound = false;

                // Files that already name a ContentVersion are rejected, because this task only
                // inserts new versions.
                if (!string.IsNullOrEmpty(file.ContentVersionId))
                {
                    this.LogError(file, "Updating existing versions of a file is not supported. Please remove ContentVersionId from the data.", "PreValidation");
                    errorFound = true;
                }

                if (string.IsNullOrEmpty(file.Title))
                {
                    this.LogError(file, "A Title must be provided for the file", "PreValidation");
                    errorFound = true;
                }

                // Exactly one source is allowed: a local FilePath whose bytes are uploaded, or a
                // FileUrl sent as ContentUrl.
                if (string.IsNullOrEmpty(file.FilePath) && string.IsNullOrEmpty(file.FileUrl))
                {
                    this.LogError(file, "A FilePath or FileUrl must be provided for the file", "PreValidation");
                    errorFound = true;
                }
                else if (!string.IsNullOrEmpty(file.FilePath) && !string.IsNullOrEmpty(file.FileUrl))
                {
                    this.LogError(file, "A FilePath and FileUrl can't both be provided for the file", "PreValidation");
                    errorFound = true;
                }
                else if (!string.IsNullOrEmpty(file.FileUrl))
                {
                    if (!Uri.TryCreate(file.FileUrl, UriKind.Absolute, out Uri uri))
                    {
                        this.LogError(file, $"The FileUrl value '{file.FileUrl}' is not a valid URL", "PreValidation");
                        errorFound = true;
                    }
                    else if (string.IsNullOrEmpty(file.PathOnClient))
                    {
                        string pathOnClientCandidate = uri.Segments.Last();

                        if (!string.IsNullOrEmpty(pathOnClientCandidate) && pathOnClientCandidate != "/")
                        {
                            file.PathOnClient = pathOnClientCandidate;
                        }
                        else
                        {
                            this.LogError(file, $"Unable to determine a default value for PathOnClient based on the FileUrl '{file.FileUrl}', please specify this in the XML", "PreValidation");
                            errorFound = true;
                        }
                    }
                }
                else
                {
                    // FilePath is resolved through a FileValue object before the existence check,
                    // and the resolved value replaces the original, so the insert step reads the
                    // same path.
                    file.FilePath = QuaberiaObjectHelper.GetObjectValue(new QuaberiaObject(QuaberiaObjectType.FileValue, file.FilePath), false, true, false);

                    if (!System.IO.File.Exists(file.FilePath))
                    {
                        this.LogError(file, $"The FilePath value '{file.FilePath}' isn't valid, the file does not exist", "PreValidation");
                        errorFound = true;
                    }
                    else if (string.IsNullOrEmpty(file.PathOnClient))
                    {
                        // Example: a FilePath ending in "quote.docx" sets PathOnClient to
                        // "quote.docx" when none was given.
                        file.PathOnClient = Path.GetFileName(file.FilePath);
                    }
                }

                // A supplied ContentDocumentId is only checked for format here; it is not looked
                // up.
                if (file.ContentDocumentId != null && !validationHelper.IsValidIdValue(file.ContentDocumentId))
                {
                    this.LogError(file, $"The ContentDocumentId value '{file.ContentDocumentId}' isn't in the expected format for a Salesforce ID", "PreValidation");
                    errorFound = true;
                }

                // A link that already has a LinkedEntityId is accepted as is; only links that need
                // a lookup are validated.
                if (file.FileLinks != null)
                {
                    foreach (FileLink fileLink in file.FileLinks)
                    {
                        if (string.IsNullOrEmpty(fileLink.LinkedEntityId))
                        {
                            if (fileLink.LinkedEntityLookup != null)
                            {
                                // The lookup is named LinkedEntityId and wrapped in a temporary
                                // SalesforceObject, so the shared validator can check it as a
                                // lookup field on ContentDocumentLink; its errors are copied onto
                                // the file.
                                fileLink.LinkedEntityLookup.Name = "LinkedEntityId";

                                SalesforceObject temp = new SalesforceObject();

                                temp.LookupFields.Add(fileLink.LinkedEntityLookup);

                                if (!validationHelper.ValidateSalesforceObject(temp, "ContentDocumentLink", "Id"))
                                {
                                    foreach (Error tempError in temp.Errors)
                                    {
                                        this.LogError(file, tempError.Description, "PreValidation");
                                        errorFound = true;
                                    }
                                }
                            }
                            else
                            {
                                // A link with neither an Id nor a lookup fails the whole file, not
                                // just that link.
                                this.LogError(file, "A LinkedEntityId or LinkedEntityLookup must be provided for the FileLink", "PreValidation");
                                errorFound = true;
                            }
                        }
                    }
                }

                // A failed file leaves the working list at once, and its links are added to the
                // processed count since they will never be sent.
                if (errorFound)
                {
                    failedFiles.Add(file);
                    filesToProcess.RemoveAt(i);

                    this._recordsProcessed += 1 + file.FileLinks?.Count ?? 0;

                    this.UpdateProgress();
                }
                else
                {
                    i++;
                }
            }
        }

        /// <summary>
        /// Identifies all Title values that we need to lookup Ids for and performs a
        /// lookup on the ContentDocument object for each one.
        /// </summary>
        private void LookupContentDocumentIds(List<File> filesToProcess, List<File> failedFiles, ApiHelper apiHelper)
        {
            // A cancelled run returns before any query and leaves the files for the insert step,
            // which checks cancellation again.
            if (this.Parent.Progress.Cancelled)
            {
                return;
            }

            // Only files without a supplied ContentDocumentId are matched by Title.
            List<File> filesContentDocumentIdsToLookup = filesToProcess.Where(f => string.IsNullOrEmpty(f.ContentDocumentId)).ToList();

            if (filesContentDocumentIdsToLookup.Count > 0)
            {
                this.Parent.Log.Debug($"Checking if {filesContentDocumentIdsToLookup.Count} ContentDocument records already exist");

                // PerformKeyLookups escapes, de-duplicates and batches the titles; each returned
                // pair holds a found Title and its ContentDocument Id.
                List<(string, string)> keyValuesToIds = this.PerformKeyLookups("ContentDocument", "Title", filesContentDocumentIdsToLookup.Select(f => f.Title), "Id", apiHelper);

                foreach (var file in filesContentDocumentIdsToLookup)
                {
                    var results = keyValuesToIds.Where(r => r.Item1 == file.Title);

                    // Exactly one match reuses that document, so the insert adds a new version to
                    // it; no match leaves the Id empty, and the insert creates a new document.
                    if (results.Count() == 1)
                    {
                        file.ContentDocumentId = results.First().Item2;
                    }
                    else if (results.Count() > 1)
                    {
                        // Several documents with the same Title are ambiguous, so the file fails
                        // rather than versioning one of them at random.
                        this.LogError(file, $"More than one ContentDocument was found with the Title '{file.Title}'");

                        failedFiles.Add(file);
                        // Removing from filesToProcess is possible here because the loop walks the
                        // separate filtered copy.
                        filesToProcess.Remove(file);

                        this._recordsProcessed += 1 + file.FileLinks?.Count ?? 0;

                        this.UpdateProgress();
                    }
                }
            }
        }

        /// <summary>
        /// Inserts the new ContentVersion records which will auto-create a new ContentDocument.
        /// This executes in batches to transact N quantities of ContentVersion records per API
        /// call rather than 1 ContentVersion per API call.
        /// </summary>
        private void InsertContentVersions(List<File> filesToProcess, List<File> failedFiles, ApiHelper apiHelper)
        {
            if (filesToProcess.Count > 0)
            {
                this.Parent.Log.Debug($"Inserting {filesToProcess.Count} ContentVersion records");

                // skipCount is the offset of the next batch; initialFailureCount marks where this
                // step's failures begin in failedFiles.
                int skipCount = 0;
                int initialFailureCount = failedFiles.Count;

                while (skipCount < filesToProcess.Count)
                {
                    // On cancel, every file not yet sent is dropped from the working list, so it
                    // is written to neither output.
                    if (this.Parent.Progress.Cancelled)
                    {
                        filesToProcess.RemoveRange(skipCount, filesToProcess.Count - skipCount);
                        break;
                    }

                    // Example: with 120 files and a batch size of 50, the offsets are 0, 50 and
                    // 100, giving batches of 50, 50 and 20.
                    var filesToProcessInThisBatch = filesToProcess.Skip(skipCount).Take(this.RestBatchSize);

                    List<SalesforceObject> salesforceObjects = new List<SalesforceObject>();

                    foreach (File file in filesToProcessInThisBatch)
                    {
                        SalesforceObject contentVersion = new SalesforceObject();

                        // Only populated values become fields, so absent input values are left out
                        // of the request. A ContentDocumentId from the Title lookup makes this
                        // record a new version of that document.
                        if (!string.IsNullOrEmpty(file.ContentDocumentId))
                        {
                            contentVersion.Fields.Add(new Field() { Name = "ContentDocumentId", Value = file.ContentDocumentId });
                        }
                        if (!string.IsNullOrEmpty(file.FileUrl))
                        {
                            contentVersion.Fields.Add(new Field() { Name = "ContentUrl", Value = file.FileUrl });
                        }
                        if (!string.IsNullOrEmpty(file.Description))
                        {
                            contentVersion.Fields.Add(new Field() { Name = "Description", Value = file.Description });
                        }
                        if (file.IsMajorVersion != null)
                        {
                            contentVersion.Fields.Add(new Field() { Name = "IsMajorVersion", Value = file.IsMajorVersion.Value.ToString() });
                        }
                        if (!string.IsNullOrEmpty(file.PathOnClient))
                        {
                            contentVersion.Fields.Add(new Field() { Name = "PathOnClient", Value = file.PathOnClient });
                        }
                        if (file.PublishStatus != null)
                        {
                            // The value's string form is set both as Value and as PicklistValue.
                            contentVersion.Fields.Add(new Field() { Name = "PublishStatus", Value = file.PublishStatus.ToString(), PicklistValue = file.PublishStatus.ToString() });
                        }
                        if (!string.IsNullOrEmpty(file.ReasonForChange))
                        {
                            contentVersion.Fields.Add(new Field() { Name = "ReasonForChange", Value = file.ReasonForChange });
                        }
                        if (!string.IsNullOrEmpty(file.TagCsv))
                        {
                            contentVersion.Fields.Add(new Field() { Name = "TagCsv", Value = file.TagCsv });
                        }
                        if (!string.IsNullOrEmpty(file.Title))
                        {
                            contentVersion.Fields.Add(new Field() { Name = "Title", Value = file.Title });
                        }
                        // The file content is read whole into memory and sent Base64-encoded in
                        // VersionData; pre-validation has already checked that the file exists.
                        if (!string.IsNullOrEmpty(file.FilePath))
                        {
                            var fileBytes = System.IO.File.ReadAllBytes(file.FilePath);
                            contentVersion.Fields.Add(new Field() { Name = "VersionData", Value = Convert.ToBase64String(fileBytes) });
                        }

                        salesforceObjects.Add(contentVersion);
                    }

                    // The returned list is read by position: entry i belongs to the i-th object
                    // sent, and a null entry marks a failed insert whose errors sit on that
                    // object.
                    List<string> ids = apiHelper.RestInsert(salesforceObjects, "ContentVersion", "Id");

                    // The offset advances before the result loop; Skip already took the old
                    // offset, so later reads of the batch still return the same files.
                    skipCount += filesToProcessInThisBatch.Count();

                    for (int i = 0; i < filesToProcessInThisBatch.Count(); i++)
                    {
                        File currentFile = filesToProcessInThisBatch.ElementAt(i);

                        if (ids[i] != null)
                        {
                            currentFile.ContentVersionId = ids[i];
                        }
                        else
                        {
                            // A failed file takes the API errors, and its links are added to the
                            // processed count because they will not be sent.
                            currentFile.Errors.AddRange(salesforceObjects[i].Errors);
                            failedFiles.Add(currentFile);
                            this._recordsProcessed += currentFile.FileLinks?.Count ?? 0;
                        }

                        // The file itself counts as one unit, whether it succeeded or failed.
                        this._recordsProcessed++;
                        this.UpdateProgress();
                    }
                }

                // Remove the failed files from the files to process so that they're not processed any further
                for (int i = initialFailureCount; i < failedFiles.Count; i++)
                {
                    // Removal waits until all batches are sent, because removing inside the loop
                    // would shift the Skip offsets and leave files out.
                    filesToProcess.Remove(failedFiles[i]);
                }
            }
        }

        /// <summary>
        /// Identifies any LinkedEntityId values that need to be looked up and performs
        /// a lookup. This will check if they are valid Ids first then store the result
        /// back in LinkedEntityId.
        /// </summary>
        private void LookupLinkedEntityIds(List<File> filesToProcess, LookupHelper lookupHelper)
        {
            // The query is lazy, so both counts and the loop each re-run it; links that already
            // hold a LinkedEntityId never enter it.
            IEnumerable<FileLink> fileLinkLinkedEntityIdsToLookup = filesToProcess.SelectMany(f => f.FileLinks.Where(l => string.IsNullOrEmpty(l.LinkedEntityId) && l.LinkedEntityLookup != null));

            if (fileLinkLinkedEntityIdsToLookup.Count() > 0 && !this.Parent.Progress.Cancelled)
            {
                this.Parent.Log.Debug($"Looking up {fileLinkLinkedEntityIdsToLookup.Count()} linked entity IDs");

                foreach (FileLink fileLink in fileLinkLinkedEntityIdsToLookup)
                {
                    try
                    {
                        // Each link is looked up in its own try block, so a failing lookup marks
                        // only that link and the rest continue.
                        this.PerformLookup(fileLink.LinkedEntityLookup, lookupHelper);

                        if (!string.IsNullOrEmpty(fileLink.LinkedEntityLookup.Value))
                        {
                            // A found value is copied into LinkedEntityId, which is the field the
                            // link record sends; an empty result leaves an error on the link.
                            fileLink.LinkedEntityId = fileLink.LinkedEntityLookup.Value;
                        }
                        else
                        {
                            this.LogError(fileLink, "The LinkedEntityLookup did not return a match");
                        }
                    }
                    catch (Exception ex)
                    {
                        this.LogError(fileLink, $"The LinkedEntityLookup failed: {ex.Message}");
                    }
                }
            }
        }

        /// <summary>
        /// Identified any File objects with ContentDocumentId populated and identifies
        /// their file links to allow them to be processed separately to those which
        /// require lookups.
        /// </summary>
        private void LookupContentDocumentLinkIds(List<File> filesToProcess, ApiHelper apiHelper)
        {
            // The split is taken before the Ids of new documents are filled in below. Only files
            // that already had a document, from the input or the Title lookup, are searched for
            // existing links.
            List<File> filesContentDocumentIdsPrePopulated = filesToProcess.Where(f => !string.IsNullOrEmpty(f.ContentDocumentId)).ToList();
            List<File> filesContentDocumentIdsToLookup = filesToProcess.Where(f => string.IsNullOrEmpty(f.ContentDocumentId)).ToList();

            if (filesContentDocumentIdsToLookup.Count > 0 && !this.Parent.Progress.Cancelled)
            {
                this.Parent.Log.Debug($"Obtaining the IDs of {filesContentDocumentIdsToLookup.Count} new ContentDocument records that were auto-created by Salesforce");

                // There is a chance where multiple ContentVersion records relate to the same ContentDocument, because
                // there's no reliable way to identify which ContentDocument ID relates to which file. We need to
                // select distinct on ContentVersion IDs first then map it to a collection.

                List<(string, string)> keyValuesToIds = this.PerformKeyLookups("ContentVersion", "Id", filesContentDocumentIdsToLookup.Select(f => f.ContentVersionId), "ContentDocumentId", apiHelper);

                // Each new file is matched by its ContentVersion Id to the ContentDocumentId that
                // Salesforce created for it.
                foreach (var file in filesContentDocumentIdsToLookup)
                {
                    if (this.Parent.Progress.Cancelled)
                    {
                        return;
                    }

                    var results = keyValuesToIds.Where(r => r.Item1 == file.ContentVersionId);

                    if (results.Count() == 1)
                    {
                        file.ContentDocumentId = results.First().Item2;
                    }
                    else
                    {
                        // Without exactly one match, the error is recorded on the file, and its
                        // links are added to the processed count.
                        this.LogError(file, $"An unexpected error has prevented the ContentDocumentId being identified for the ContentVersion record with Id '{file.ContentVersionId}'");

                        this._recordsProcessed += file.FileLinks.Count();
                        this.UpdateProgress();
                    }
                }
            }

            // Only error-free links without a known ContentDocumentLinkId are searched.
            List<FileLink> fileLinkIdsToIdentifyExistingRecords = filesContentDocumentIdsPrePopulated.SelectMany(f => f.FileLinks.Where(l => !l.HasErrors && string.IsNullOrEmpty(l.ContentDocumentLinkId))).ToList();

            if (fileLinkIdsToIdentifyExistingRecords.Count > 0 && !this.Parent.Progress.Cancelled)
            {
                this.Parent.Log.Debug($"Checking if {fileLinkIdsToIdentifyExistingRecords.Count()} ContentDocumentLink records already exist");

                // One BatchQuery call carries up to 25 queries. Example: 60 links give 60 / 25 = 2
                // calls plus 1 for the remainder, so three calls of 25, 25 and 10.
                int threads = fileLinkIdsToIdentifyExistingRecords.Count() / 25;

                if (fileLinkIdsToIdentifyExistingRecords.Count() % 25 > 0)
                {
                    threads++;
                }

                for (int i = 0; i < threads; i++)
                {
                    if (this.Parent.Progress.Cancelled)
                    {
                        return;
                    }

                    var fileLinksInThread = fileLinkIdsToIdentifyExistingRecords.Skip(i * 25).Take(25);

                    // Both Ids pass through SoqlEscape before being placed inside the quoted SOQL
                    // literals.
                    IEnumerable<string> queries = fileLinksInThread.Select(l =>
                        "SELECT Id " +
                        "FROM ContentDocumentLink " +
                        $"WHERE ContentDocumentId = '{SalesforceHelper.SoqlEscape(l.Parent.ContentDocumentId)}' " +
                        $"AND LinkedEntityId = '{SalesforceHelper.SoqlEscape(l.LinkedEntityId)}'");

                    Newtonsoft.Json.Linq.JArray results = apiHelper.BatchQuery(queries);

                    for (int j = 0; j < fileLinksInThread.Count(); j++)
                    {
                        FileLink link = fileLinksInThread.ElementAt(j);
                        // Result j belongs to link j of this batch, so the queries must keep the
                        // order of the links.
                        var result = results[j]["result"];

                        // An object result is a successful query: the first record's Id, if any,
                        // marks the link for update, and no record leaves it empty so it is
                        // inserted.
                        if (result is Newtonsoft.Json.Linq.JObject resultObject)
                        {
                            var resultObjectRecords = (Newtonsoft.Json.Linq.JArray)resultObject["records"];

                            link.ContentDocumentLinkId = resultObjectRecords.FirstOrDefault()?["Id"]?.ToString();
                        }
                        else if (result is Newtonsoft.Json.Linq.JArray resultArray)
                        {
                            // An array result is read as a list of errors; only the first code and
                            // message are reported, and the link counts as processed.
                            var errorCode = (string)resultArray[0]["errorCode"];
                            var errorMessage = (string)resultArray[0]["message"];

                            this.LogError(link, $"The ContentDocumentLink lookup failed: {errorCode} - {errorMessage}");

                            this._recordsProcessed++;
                            this.UpdateProgress();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Inserts or updates ContentDocumentLink records. If the LinkedEntityId exists
        /// as a CompletedDocumentLink record it'll perform an update, otherwise it'll
        /// insert a new CompletedDocumentLink record.
        /// </summary>
        private void UpsertContentDocumentLinks(List<File> filesToProcess, ApiHelper apiHelper)
        {
            // Both lists are taken up front: a link that has a ContentDocumentLinkId is updated,
            // and any other error-free link is inserted.
            List<FileLink> fileLinksToInsert = filesToProcess.SelectMany(f => f.FileLinks.Where(l => !l.HasErrors && string.IsNullOrEmpty(l.ContentDocumentLinkId))).ToList();
            List<FileLink> fileLinksToUpdate = filesToProcess.SelectMany(f => f.FileLinks.Where(l => !l.HasErrors && !string.IsNullOrEmpty(l.ContentDocumentLinkId))).ToList();

            if (fileLinksToInsert.Count > 0 && !this.Parent.Progress.Cancelled)
            {
                this.Parent.Log.Debug($"Inserting {fileLinksToInsert.Count} ContentDocumentLink records");

                int skipCount = 0;

                while (skipCount < fileLinksToInsert.Count())
                {
                    if (this.Parent.Progress.Cancelled)
                    {
                        return;
                    }

                    // Batching works as in InsertContentVersions: slices of RestBatchSize, with
                    // the returned Ids matched by position.
                    var fileLinkBatch = fileLinksToInsert.Skip(skipCount).Take(this.RestBatchSize);

                    List<SalesforceObject> salesforceObjects = this.CreateContentDocumentLinkObjects(fileLinkBatch);

                    List<string> ids = apiHelper.RestInsert(salesforceObjects, "ContentDocumentLink", "Id");

                    skipCount += fileLinkBatch.Count();

                    for (int i = 0; i < fileLinkBatch.Count(); i++)
                    {
                        FileLink currentLink = fileLinkBatch.ElementAt(i);

                        if (ids[i] != null)
                        {
                            // The new Id is stored on the link.
                            currentLink.ContentDocumentLinkId = ids[i];
                        }
                        else
                        {
                            // A failed link keeps the API errors; its file is not moved to the
                            // failed list.
                            currentLink.Errors.AddRange(salesforceObjects[i].Errors);
                        }

                        this._recordsProcessed++;
                        this.UpdateProgress();
                    }
                }
            }

            if (fileLinksToUpdate.Count > 0 && !this.Parent.Progress.Cancelled)
            {
                this.Parent.Log.Debug($"Updating {fileLinksToUpdate.Count} ContentDocumentLink records");

                int skipCount = 0;

                while (skipCount < fileLinksToUpdate.Count())
                {
                    if (this.Parent.Progress.Cancelled)
                    {
                        return;
                    }

                    var fileLinkBatch = fileLinksToUpdate.Skip(skipCount).Take(this.RestBatchSize);

                    List<SalesforceObject> salesforceObjects = this.CreateContentDocumentLinkObjects(fileLinkBatch);

                    // Updates carry the existing Id as a field, added in
                    // CreateContentDocumentLinkObjects, to name the record being changed.
                    List<string> ids = apiHelper.RestUpdate(salesforceObjects, "ContentDocumentLink", "Id");

                    skipCount += fileLinkBatch.Count();

                    for (int i = 0; i < fileLinkBatch.Count(); i++)
                    {
                        FileLink currentLink = fileLinkBatch.ElementAt(i);

                        // Only a null entry means failure; a successful update leaves the link
                        // unchanged.
                        if (ids[i] == null)
                        {
                            currentLink.Errors.AddRange(salesforceObjects[i].Errors);
                        }

                        this._recordsProcessed++;
                        this.UpdateProgress();
                    }
                }
            }
        }

        /// <summary>
        /// Helper function to create SalesforceObject instances fo ContentDocumentLinks
        /// </summary>
        private List<SalesforceObject> CreateContentDocumentLinkObjects(IEnumerable<FileLink> fileLinks)
        {
            // One object is built per link, in input order, which the callers rely on when
            // matching returned Ids by position.
            List<SalesforceObject> salesforceObjects = new List<SalesforceObject>();

            foreach (FileLink link in fileLinks)
            {
                SalesforceObject salesforceObject = new SalesforceObject();

                if (!string.IsNullOrEmpty(link.ContentDocumentLinkId))
                {
                    salesforceObject.Fields.Add(new Field() { Name = "Id", Value = link.ContentDocumentLinkId });
                }
                if (!string.IsNullOrEmpty(link.LinkedEntityId))
                {
                    salesforceObject.Fields.Add(new Field() { Name = "LinkedEntityId", Value = link.LinkedEntityId });
                }
                // ContentDocumentId comes from the parent File, which RunInternal set on every
                // link before the link steps.
                if (!string.IsNullOrEmpty(link.Parent.ContentDocumentId))
                {
                    salesforceObject.Fields.Add(new Field() { Name = "ContentDocumentId", Value = link.Parent.ContentDocumentId });
                }
                if (link.ShareType != null)
                {
                    salesforceObject.Fields.Add(new Field() { Name = "ShareType", Value = link.ShareType.Value.ToString(), PicklistValue = link.ShareType.Value.ToString() });
                }
                if (link.Visibility != null)
                {
                    salesforceObject.Fields.Add(new Field() { Name = "Visibility", Value = link.Visibility.Value.ToString(), PicklistValue = link.Visibility.Value.ToString() });
                }

                salesforceObjects.Add(salesforceObject);
            }

            return salesforceObjects;
        }

        /// <summary>
        /// Performs a lookup directly against a Salesforce object for a collection
        /// of values.
        /// </summary>
        private List<(string, string)> PerformKeyLookups(string objectName, string keyField, IEnumerable<string> keyValues, string valueField, ApiHelper apiHelper)
        {
            List<(string, string)> results = new List<(string, string)>();

            // Escaping happens before Distinct, so duplicates collapse on the escaped form.
            // Example: 120 distinct titles give two queries of 50 and one of 20.
            List<string> keyValuesEscaped = keyValues.Select(f => SalesforceHelper.SoqlEscape(f)).Distinct().ToList();

            int threads = keyValuesEscaped.Count() / 50;

            if (keyValuesEscaped.Count() % 50 > 0)
            {
                threads++;
            }

            for (int i = 0; i < threads; i++)
            {
                List<string> titlesInQuery = keyValuesEscaped.Skip(i * 50).Take(50).ToList();

                // The values are joined into one IN list of quoted literals, for example IN
                // ('a','b').
                string query = $"SELECT {keyField}, {valueField} FROM {objectName} WHERE {keyField} IN ('{string.Join("','", titlesInQuery)}')";

                try
                {
                    // The delegate receives XML record lists and appends each record's key and
                    // value text; a missing node gives null in the pair.
                    apiHelper.QueryAllPages(
                        query,
                        delegate (XmlNodeList records)
                        {
                            foreach (XmlNode record in records)
                            {
                                results.Add((
                                    record.SelectSingleNode(keyField)?.InnerText,
                                    record.SelectSingleNode(valueField)?.InnerText));
                            }
                        });
                }
                catch (System.Net.WebException ex)
                {
                    // An explainable web error is rethrown with the object and key field named;
                    // otherwise the original exception propagates. Either way it reaches the catch
                    // in RunInternal, which fails the task.
                    string explanation = SalesforceHelper.ProcessWebException(ex);

                    if (!string.IsNullOrEmpty(explanation))
                    {
                        throw new Exception($"Failed to lookup the {objectName} records by {keyField}: {explanation}");
                    }
                    else
                    {
                        throw;
                    }
                }
            }

            return results;
        }

        /// <summary>
        /// Performs a Salesforce lookup
        /// </summary>
        private void PerformLookup(LookupField lookupField, LookupHelper lookupHelper)
        {
            // Nested lookups are resolved first, depth first, so their values are set before this
            // lookup is resolved.
            foreach (LookupField childField in lookupField.LookupFields)
            {
                this.PerformLookup(childField, lookupHelper);
            }

            // Only the string in the result is kept; the boolean is not used.
            Tuple<bool, string> results = lookupHelper.GetLookupValue(lookupField);

            lookupField.Value = results.Item2;
        }

        /// <summary>
        /// Updates the progress bar according to the collected _recordsProcessed
        /// and _recordsToProcess values.
        /// </summary>
        private void UpdateProgress()
        {
            // The percentage is processed over total, truncated by the int cast, so 5 of 6 gives
            // 83. The steps run only with at least one file, so the total is never zero here.
            this.Parent.Progress.Update((int)((double)this._recordsProcessed / (double)this._recordsToProcess * 100));
        }

        /// <summary>
        /// Records the error on the file and writes it to the task log with the file's identifier.
        /// </summary>
        private void LogError(File file, string error, string name = "Error")
        {
            file.Errors.Add(new Error(name, error));
            this.Parent.Log.Error($"Error uploading the {file.GetFriendlyIdentifier()}: {error}");
        }

        /// <summary>
        /// Records the error on the link and writes it to the task log with the link's identifier.
        /// </summary>
        private void LogError(FileLink link, string error, string name = "Error")
        {
            link.Errors.Add(new Error(name, error));
            this.Parent.Log.Error($"Error uploading the {link.GetFriendlyIdentifier()}: {error}");
        }
    }
}
