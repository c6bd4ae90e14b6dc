/*
 * Imports records from an input file into Peoplevox page by page, then writes the records that
 * failed and the records that succeeded to two separate output files. RunPeoplevoxInternal reads
 * all the input first and, when retry is on, appends records merged from earlier retry files. It
 * then validates each record and buffers the valid ones until a page is full, sends each page
 * through the subclass's Import, and maps the per-line statuses back onto the records. Records
 * that upload go through ImportSubClasses, which can upload their child items in their own pages.
 * Every failure goes through HandleFailedRecord, and the base counters InCount, OutCount and
 * ErrorCount drive the progress value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using Quaberia.Common.Serialization;
using Quaberia.Core;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Core.Progress;
using Quaberia.Core.Helpers;
using Quaberia.Documents.Csv;
using Quaberia.Documents.XML;
using Quaberia.Filesystem;
using Quaberia.SAAS.Peoplevox.Helpers;
using Quaberia.SAAS.Peoplevox.Objects;
using Quaberia.SAAS.Peoplevox.PVXService;

namespace Quaberia.SAAS.Peoplevox
{
    /// <summary>
    /// PVXObject is the record type. ListOfPVXObject is the list type used to serialize the input,
    /// success, fail and retry files.
    /// </summary>
    public abstract class PeoplevoxBaseImport<PVXObject, ListOfPVXObject> : PeoplevoxBase
        where PVXObject : BaseObject, new() 
        where ListOfPVXObject : List<PVXObject>, new()
    {
        /// <summary>
        /// Set once by the constructor; it names the default files and every retry file as
        /// retry_{_template}_{id}.xml.
        /// </summary>
        private string _template;
        private int _pageSize;

        /// <summary>
        /// Returns false with err holding one or more messages; each message is logged and may
        /// produce a retry file, and the record is counted as failed.
        /// </summary>
        protected abstract Boolean Valid(PVXObject record, out List<String> err);
        /// <summary>
        /// The id appears in log messages and names the per-record retry file. Two records with the
        /// same id share one retry file, and only the first is written because existing files are
        /// kept.
        /// </summary>
        protected abstract String GetInternalId(PVXObject record);
        protected abstract String HelpLink();
        /// <summary>
        /// Receives one page of records and an identifier such as page_3. A thrown exception fails
        /// the whole page, and the returned response is read line by line.
        /// </summary>
        protected abstract IntegrationResponse Import(List<PVXObject> records, String identifier);

        [Category("File Settings")]
        [DisplayName("Fail File")]
        [Description("The file to write failed records to")]
        public QuaberiaObject FailFile { get; set; }

        [Category("File Settings")]
        [DisplayName("Input File")]
        [Description("The file containing records to import")]
        public QuaberiaObject InputFile { get; set; }

        [Category("File Settings")]
        [DisplayName("Success File")]
        [Description("The file to write successful records to")]
        public QuaberiaObject SuccessFile { get; set; }

        [Category("Import Settings")]
        [DisplayName("Items Per Page")]
        [Description("Specify the amount of items to import/export per page.")]
        public Int32 PageSize 
        {
            get 
            {
                return _pageSize;
            }
            set 
            {
                // Values outside 1..1000 are ignored and the previous value stays, so setting 0 or
                // 2000 leaves the constructor's 100 in place.
                if (value > 0 && value <= 1000)
                    _pageSize = value;
            }
        }

        /// <summary>
        /// Only applies to records with a non-empty ExternalId, which are looked up through
        /// RunTime.Truth before upload.
        /// </summary>
        [Category("Import Settings")]
        [DisplayName("Prevent Reprocessing")]
        [Description("Enable this setting to prevent Quaberia processing records that have already been imported.")]
        public Boolean PreventReprocessing { get; set; }

        [Category("Import Settings")]
        [DisplayName("Timeout (In Minutes)")]
        [Description("Amount of time (in minutes) to allow Quaberia to run an operation")]
        public Int32 Timeout { get; set; }

        [Category("Import Settings")]
        [DisplayName("Validate Templates")]
        [Description("Optionally validate the templates in Peoplevox by comparing them with the objects configured in Quaberia.")]
        public Boolean ValidateTemplate { get; set; }

        [Category("Retry Settings")]
        [DisplayName("Retry")]
        [Description("Optionally import failed records. ")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public RetrySettings RetrySettings { get; set; }

        /// <summary>
        /// Shared by every upload in a run: TemplateName and CsvData are overwritten before each
        /// main-page Import and before each child-page SaveData call, so it only holds the last
        /// page prepared.
        /// </summary>
        protected SaveRequest SaveRequest = new();
        protected Boolean _validCsv = true;

        public PeoplevoxBaseImport(String template)
        {
            _template = template;
            // Default file names embed the template, for example
            // peoplevox_import_{template}_fail.xml.
            FailFile = new QuaberiaObject(QuaberiaObjectType.FileValue, String.Format("peoplevox_import_{0}_fail.xml", template));
            InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, String.Format("peoplevox_import_{0}.xml", template));
            // Assigned through the setter, so it passes the 1..1000 range check.
            PageSize = 100;
            PreventReprocessing = false;
            RetrySettings = new RetrySettings();
            SuccessFile = new QuaberiaObject(QuaberiaObjectType.FileValue, String.Format("peoplevox_import_{0}_success.xml", template));
            Timeout = 10;
            ValidateTemplate = false;
        }

        /// <summary>
        /// Hook for subclasses with child templates; returning false only logs msg as a warning and
        /// the import continues.
        /// </summary>
        protected virtual Boolean ValidateSubClassTemplate(out String msg)
        {
            msg = String.Empty;
            return true;
        }

        protected override void RunPeoplevoxInternal()
        {
            // All three streams stay open for the whole run, but the output files are written only
            // after the loop ends.
            using var inputStream = InputFile.OpenRead("Input File");
            using var successOutputStream = SuccessFile.OpenWrite("Success File", false, null, true);
            using var failedOutputStream = FailFile.OpenWrite("Fail File", false, null, true);

            var failed = new ListOfPVXObject();
            // The whole input is deserialized into memory before any record is processed.
            var records = inputStream.Deserialize<ListOfPVXObject>();
            var successful = new ListOfPVXObject();

            // TimeSpan(hours, minutes, seconds), so a Timeout of 10 gives a ten-minute operation
            // timeout on the client.
            PeoplevoxConnection.Client.InnerChannel.OperationTimeout = new TimeSpan(0, Timeout, 0);

            Int32 recordsProcessed = 0;
            ListOfPVXObject retryRecords = new ListOfPVXObject();
            String workingRetryFolder = String.Empty;
            String tempFile = String.Empty;
            
            String msg = String.Empty;
            // A template mismatch is only logged as a warning; it never stops the import.
            if (ValidateTemplate && !PeoplevoxApiHelper.ValidateTemplate<PVXObject>(PeoplevoxConnection, Template(), HelpLink(), out msg))
                Log.Warning(msg);

            if (ValidateTemplate && !ValidateSubClassTemplate(out msg))
                Log.Warning(msg);

            if (RetrySettings.RetryEnabled)
            {
                // Matches the file names that LogRetryError writes for this template.
                String filter = String.Format("retry_{0}_*.xml", _template);
                workingRetryFolder = RetrySettings.Folder;

                DirectoryInfo di = new DirectoryInfo(workingRetryFolder);
                List<FileSystemInfo> files = di.GetFileSystemInfos(filter).ToList();

                if (files != null && files.Count > 0)
                {
                    // All retry files are merged into one temporary XML file and deserialized
                    // together; the finally block deletes the temp file even if the merge or the
                    // read throws.
                    tempFile = Path.GetTempFileName();
                    try
                    {
                        new XmlMergeTask() { InputFiles = new QuaberiaObject(QuaberiaObjectType.ListValue, files.Select(file => file.FullName).ToList()), OutputFile = tempFile }.Run(new NullProgress(), Log, new QuaberiaObject());
                        retryRecords = SerializeHelper.Deserialize<ListOfPVXObject>(tempFile);
                    }
                    finally
                    {
                        File.Delete(tempFile);
                    }

                    //Logging
                    foreach (PVXObject record in retryRecords)
                        Log.Debug(String.Format("Retrying record '{0}'...", GetInternalId(record)));

                    // Retry records go after the input records, so they count in InCount and go
                    // through the same validation and paging. retryRecords is kept so
                    // HandleSuccessfulRecord can recognise them and delete their retry files.
                    records.AddRange(retryRecords);

                    //Archiving
                    if (RetrySettings.Archive)
                    {
                        // With ArchiveDays 7, every matching file created at or before seven days
                        // ago is deleted. Their records were already merged into this run, so they
                        // are retried once more now and later only if they fail again with a retry
                        // error.
                        var filesToDelete = files.Where(rfsi => rfsi.CreationTime <= DateTime.Now.AddDays(RetrySettings.ArchiveDays * -1)).ToList();

                        if (filesToDelete != null && filesToDelete.Count > 0)
                        {
                            new DeleteFile() { InputFile = new QuaberiaObject(QuaberiaObjectType.ListValue, filesToDelete.Select(file => file.FullName).ToList()) }.Run(new NullProgress(), Log, null);
                            foreach (FileSystemInfo file in filesToDelete)
                                files.Remove(file);
                        }
                    }
                }
            }
            
            // total also covers the merged retry records, and the flush test and progress use it.
            base.InCount = records.Count;
            float total = records.Count;

            var uploadRecords = new List<PVXObject>();

            Int32 postNumber = 0;
            foreach (var record in records.ToList())
            {
                try
                {
                    // Cancelling stops the loop at once. Records still in uploadRecords are
                    // neither sent nor written to either output file.
                    if (Progress.Cancelled)
                        break;

                    recordsProcessed++;

                    List<String> errors;

                    if (Valid(record, out errors))
                    {
                        // Throwing sends the record to the catch below, which fails it through
                        // HandleFailedRecord like any other error.
                        if (PreventReprocessing && !String.IsNullOrEmpty(record.ExternalId) && RunTime.Truth.RecordExistsWithExternalId(record, record.ExternalId))
                            throw new Exception($"The record with external id {record.ExternalId} has already been processed.");
                        else
                        {
                            // Each record is converted to CSV and checked on its own before
                            // buffering, so one bad record fails alone instead of spoiling a page.
                            var csv = _serializeHelper.DeserializeRecordsToCsv(new[] { record });

                            if (_serializeHelper.ValidateCSV(csv))
                                uploadRecords.Add(record);
                            else
                                throw new Exception($"The record '{GetInternalId(record)}' did not pass CSV validation. Please check your data and retry the import.");
                        }
                    }
                    else
                    {
                        // Every validation message is logged and checked for retry. The record is
                        // added to failed directly because it cannot be there yet at this point.
                        for (Int32 i = 0; i < errors.Count; i++)
                        {
                            LogRetryError(record, workingRetryFolder, errors[i]);
                            LogError(record, errors[i]);
                        }

                        failed.Add(record);
                        base.ErrorCount++;
                    }
                }
                catch (Exception ex)
                {
                    HandleFailedRecord(record, failed, ex.Message, workingRetryFolder);
                }

                // The && binds before the ||: flush on a full page, or at the last record when
                // anything is buffered. With PageSize 100 and 250 valid records, pages of 100, 100
                // and 50 are sent. If the last record is invalid, the earlier buffered ones are
                // still flushed because recordsProcessed equals total.
                if (uploadRecords.Count == PageSize || recordsProcessed == total && uploadRecords.Count > 0)
                {
                    IntegrationResponse response = null;
                    // Counted before the upload, so identifiers run page_1, page_2 and so on, even
                    // when an upload throws.
                    postNumber++;
                    try
                    {
                        SaveRequest.TemplateName = Template();
                        SaveRequest.CsvData = _serializeHelper.DeserializeRecordsToCsv(uploadRecords);
                        response = Import(uploadRecords, $"page_{postNumber}");
                    }
                    catch (Exception ex)
                    {
                        // An exception fails every record on the page; response stays null, so no
                        // status handling follows.
                        HandleFailedRecords(uploadRecords, failed, ex.Message, workingRetryFolder);
                    }

                    if (response != null)
                    {
                        var uploadedRecords = new List<PVXObject>();
                        if (response.Statuses != null && response.Statuses.Any())
                        {
                            for (int i = 0; i < uploadRecords.Count; i++)
                            {
                                var uploadRecord = uploadRecords[i];

                                // LineNo is 1-based and matches the buffer order, so a status with
                                // LineNo 3 belongs to uploadRecords[2].
                                var status = response.Statuses.FirstOrDefault(s => s.LineNo == (i + 1));

                                if (status != null)
                                {
                                    if (status.Status != IntegrationResponseStatuses.Success)
                                    {
                                        var msg2 = $"Quaberia has received the following response from the Peoplevox API: {status.Details}";
                                        HandleFailedRecord(uploadRecord, failed, msg2, workingRetryFolder);
                                    }
                                    else
                                        uploadedRecords.Add(uploadRecord);
                                }
                                else
                                {
                                    // A line with no status is treated as a success.
                                    Parent.Log.Debug($"Quaberia did not receive a status from the Peoplevox API for the record at line {i + 1} on page {postNumber} during the upload of {Template()}");

                                    //just assume it was successful if the status isn't returned for the record
                                    uploadedRecords.Add(uploadRecord);
                                }
                            }
                        }
                        else if (response.ResponseId == 0)
                            uploadedRecords.AddRange(uploadRecords);
                        else
                        {
                            var msg2 = $"Quaberia has received the following response from the Peoplevox API: {response.Detail}";
                            HandleFailedRecords(uploadRecords, failed, msg2, workingRetryFolder);
                        }

                        // Only the records that uploaded go on to the child step, which is where
                        // they are added to successful and counted in OutCount.
                        ImportSubClasses(uploadedRecords, postNumber, successful, failed, retryRecords, workingRetryFolder);
                    }

                    // Cleared after every flush, whether the page succeeded, failed or threw.
                    uploadRecords.Clear();
                }

                // Float division: with 30 successes and 10 errors out of 200 records this gives
                // 20. An empty input never enters the loop, so a zero total is never divided by.
                Int32 progress = Convert.ToInt32(((base.OutCount + base.ErrorCount) / total) * 100);
                base.Progress.Update(progress);
            }

            // Failures are written first and successes second, once for the whole run.
            failedOutputStream.Serialize(failed);
            successOutputStream.Serialize(successful);
        }

        /// <summary>
        /// Default with no child items: every uploaded record is marked successful. Subclasses can
        /// call the generic overload instead to upload children.
        /// </summary>
        protected virtual void ImportSubClasses(List<PVXObject> records, Int32 pageNumber, ListOfPVXObject successful, ListOfPVXObject failed, ListOfPVXObject retry, String workingRetryFolder)
        {
            foreach (PVXObject record in records)
                HandleSuccessfulRecord(record, successful, retry, workingRetryFolder);
        }

        /// <summary>
        /// Uploads the child items of the given records under their own template and fails a parent
        /// if any of its children fails. pageNumber is the parent page and is used only in
        /// identifiers and log messages.
        /// </summary>
        protected void ImportSubClasses<TSubClass>(List<PVXObject> records, Int32 pageNumber, Func<PVXObject, List<TSubClass>> getSubClassItems, String template, ListOfPVXObject successful, ListOfPVXObject failed, ListOfPVXObject retry, String workingRetryFolder)
            where TSubClass : BaseObject, new()
        {
            var subClassRecords = new List<SubClassUploadInfo<TSubClass>>();

            //1. Split up the subclasses into single records
            foreach (var record in records)
            {
                var subClasses = getSubClassItems(record);

                // A record without children needs no further upload and succeeds at once.
                if (subClasses != null && subClasses.Count() > 0)
                    subClassRecords.AddRange(subClasses.Select(s => new SubClassUploadInfo<TSubClass>() { Record = record, SubClass = s, Success = false }));
                else
                    HandleSuccessfulRecord(record, successful, retry, workingRetryFolder);
            }

            //2. Split up those subclasses into pages
            Int32 index = 0;
            Int32 pageIndex = 0;
            while (index < subClassRecords.Count)
            {
                // Children are paged across parent boundaries, so one parent's children can land
                // on two pages. With PageSize 100 and 250 children on parent page 4, the
                // identifiers are page_4-1, page_4-2 and page_4-3.
                var pageItems = subClassRecords.Skip(index).Take(PageSize);
                pageIndex++;

                IntegrationResponse response = null;

                try
                {
                    SaveRequest.TemplateName = template;
                    SaveRequest.CsvData = _serializeHelper.DeserializeRecordsToCsv(pageItems.Select(s => s.SubClass).ToList());
                    // Child pages go straight to SaveData rather than through Import.
                    response = PeoplevoxConnection.Client.SaveData(PeoplevoxConnection.Credentials, SaveRequest, $"page_{pageNumber}-{pageIndex}");
                }
                catch (Exception ex)
                {
                    // An exception marks every child on the page failed and stores the message on
                    // each one.
                    Parent.Log.Error($"An error occurred while uploading page {(pageNumber)}-{pageIndex} of {template} to Peoplevox, affecting {pageItems.Count()} records", ex);

                    foreach (var pageItem in pageItems)
                    {
                        pageItem.SubClass.Errors.Add(ex.Message);
                        pageItem.Success = false;
                    }
                }

                if (response != null)
                {
                    if (response.Statuses != null && response.Statuses.Any())
                    {
                        for (int i = 0; i < pageItems.Count(); i++)
                        {
                            var pageItem = pageItems.ElementAt(i);

                            // The same 1-based LineNo mapping as in the main loop, applied within
                            // this child page.
                            var status = response.Statuses.FirstOrDefault(s => s.LineNo == (i + 1));

                            if (status != null)
                            {
                                if (status.Status != IntegrationResponseStatuses.Success)
                                {
                                    var msg = $"Quaberia has received the following response from the Peoplevox API: {status.Details}";
                                    pageItem.SubClass.Errors.Add(msg);
                                    pageItem.Success = false;
                                }
                                else
                                    pageItem.Success = true;
                            }
                            else
                            {
                                Parent.Log.Debug($"Quaberia did not receive a status from the Peoplevox API for the record at line {i + 1} on page {pageNumber}-{pageIndex} during the upload of {template}");

                                //just assume it was successful if the status isn't returned for the record
                                pageItem.Success = true;
                            }
                        }
                    }
                    else if (response.ResponseId == 0)
                    {
                        foreach (var pageItem in pageItems)
                        {
                            pageItem.Success = true;
                        }
                    }
                    else
                    {
                        foreach (var pageItem in pageItems)
                        {
                            var msg = $"The Peoplevox API has given Quaberia the following response: {response.Detail}";
                            pageItem.SubClass.Errors.Add(msg);
                            pageItem.Success = false;
                        }
                    }
                }

                // Advances by the actual page size, so the last, shorter page still ends the loop.
                index += pageItems.Count();
            }

            //3. Group the subclass results together by record, and handle failures if there are any
            foreach (var group in subClassRecords.GroupBy(s => s.Record))
            {
                // A parent succeeds only if all of its children succeeded; otherwise it fails once
                // with a combined message.
                if (group.All(s => s.Success))
                    HandleSuccessfulRecord(group.Key, successful, retry, workingRetryFolder);
                else
                {
                    var failureCount = group.Count(s => !s.Success);
                    // Duplicate messages are collapsed. Two children failing with the same message
                    // give "2 {template} failed to upload to Peoplevox:" followed by that message
                    // once on an indented new line.
                    var failureMessages = group.SelectMany(s => s.SubClass.Errors).Distinct();
                    String msg;

                    if (failureMessages.Count() > 0)
                    {
                        var prefix = Environment.NewLine + "    ";
                        msg = $"{failureCount} {template} failed to upload to Peoplevox:{prefix}{String.Join(prefix, failureMessages)}";
                    }
                    else
                        msg = $"{failureCount} {template} failed to upload to Peoplevox";

                    HandleFailedRecord(group.Key, failed, msg, workingRetryFolder);
                }
            }
        }

        /// <summary>
        /// Links one child item to its parent record and holds that child's upload outcome until
        /// the results are grouped.
        /// </summary>
        private class SubClassUploadInfo<TSubClass> where TSubClass : BaseObject, new()
        {
            public PVXObject Record { get; set; }
            public TSubClass SubClass { get; set; }
            public Boolean Success { get; set; }
        }

        private void HandleSuccessfulRecord(PVXObject record, ListOfPVXObject successful, ListOfPVXObject retry, String workingRetryFolder)
        {
            var id = GetInternalId(record);
            // A retry record that now succeeds has its retry file deleted, so it is not merged
            // into later runs.
            if (RetrySettings.RetryEnabled && retry is not null && retry.Count > 0 && retry.Contains(record))
            {
                Log.Debug($"The record '{id}' has now been imported successfully because of the retry logic.");

                var retryFilePath = Path.Combine(workingRetryFolder, $"retry_{_template}_{id}.xml");

                if (File.Exists(retryFilePath))
                    File.Delete(retryFilePath);
            }

            successful.Add(record);
            base.OutCount++;

            // Stores the record with its internal and external ids, which is what the
            // PreventReprocessing lookup checks in later runs.
            RunTime.Truth.InsertRecord(record, id, record.ExternalId);
        }

        /// <summary>
        /// The error is always added to the record and logged, but the record is added and counted
        /// only once. A record that fails twice gets two messages while ErrorCount rises by one.
        /// </summary>
        private void HandleFailedRecord(PVXObject record, ListOfPVXObject failed, String error, String workingRetryFolder)
        {
            LogRetryError(record, workingRetryFolder, error);
            LogError(record, error);

            if (!failed.Contains(record))
            {
                failed.Add(record);
                base.ErrorCount++;
            }
        }

        private void HandleFailedRecords(List<PVXObject> records, ListOfPVXObject failed, String error, String workingRetryFolder)
        {
            foreach (PVXObject record in records)
                HandleFailedRecord(record, failed, error, workingRetryFolder);
        }


        /// <summary>
        /// Writes a retry file only when retry is on and RetrySettings.IsRetryError accepts the
        /// message. When retry is off, workingRetryFolder is empty but never used.
        /// </summary>
        private void LogRetryError(PVXObject record, String workingRetryFolder, String error)
        {
            //Retry logic
            if (RetrySettings.RetryEnabled)
            {
                if (RetrySettings.IsRetryError(error))
                {
                    // The file holds a one-record list, so the merge step at the next run can read
                    // it like any other list file.
                    var retryFilePath = Path.Combine(workingRetryFolder, $"retry_{_template}_{GetInternalId(record)}.xml");

                    //only write the file if it doesn't already exist
                    if (!File.Exists(retryFilePath))
                    {
                        var retry = new ListOfPVXObject();
                        retry.Add(record);
                        SerializeHelper.Serialize(retryFilePath, retry);
                    }
                }
            }
        }

        private void LogError(PVXObject record, String msg)
        {
            // The message is kept on the record itself as well as in the log.
            record.Errors.Add(msg);
            Log.Error(msg);
        }
    }
}
