/*
 * Submits an XML file of AmazonEnvelope Message elements to Amazon's Feeds API, then splits that
 * file into success and fail copies using the processing report. RunAmazonSellerCentralInternal
 * requires a single enabled region, builds the shared _client for it and calls UploadFeed.
 * UploadFeed counts the messages and calls SubmitFeed, which creates a feed document, uploads the
 * file and creates the feed. UploadFeed then polls the feed until it reaches a final state,
 * downloads the report and passes it to ProcessFeedSubmissionResult. Any failure on that path goes
 * to WriteFailedRecords, which puts the whole input in the fail file and an envelope with no
 * messages in the success file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Xml.Linq;
using System.Xml.XPath;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.TypeConverters;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.AmazonSellerCentral.Api;
using Quaberia.Ecommerce.AmazonSellerCentral.Model.Feeds_2021_06_30;
using Quaberia.Ecommerce.AmazonSellerCentral.Objects;
using Quaberia.Ecommerce.AmazonSpApi.Objects;

namespace Quaberia.Ecommerce.AmazonSellerCentral.Tasks
{
    [Serializable]
    [Task("Import Feed", "Workflow")]
    [HelpLink("amazon-seller-central/import-feed.html")]
    public class ImportFeed : BaseAmazonSellerCentralTask
    {
        [Category("File Settings")]
        [DisplayName("Input File")]
        [Description("The file containing the records you wish to process.")]
        public QuaberiaObject InputFile { get; set; }

        [Category("File Settings")]
        [DisplayName("Success File")]
        [Description("The file to write successful records to.")]
        public QuaberiaObject SuccessFile { get; set; }

        [Category("File Settings")]
        [DisplayName("Fail File")]
        [Description("The file to write failed records to.")]
        public QuaberiaObject FailFile { get; set; }

        /// <summary>
        /// The enum member's name is sent as the feed type string, so member names must match
        /// Amazon's feed type identifiers exactly.
        /// </summary>
        [Category("Import Settings")]
        [DisplayName("Feed Type")]
        [Description("The type of feed to submit to Amazon.")]
        public XmlFeedTypeEnum FeedType { get; set; }

        /// <summary>
        /// Keys are de-duplicated in SubmitFeed: the first option with a given key wins, and each
        /// later duplicate only logs a warning.
        /// </summary>
        [Category("Import Settings")]
        [DisplayName("Feed Options")]
        [Description("Specify any feed option names/values for your selected feed type here.")]
        [TypeConverter(typeof(VariableCollectionTypeConverter))]
        public List<Core.Objects.Variable> FeedOptions { get; set; }

        /// <summary>
        /// This is created anew on each run before UploadFeed is called; UploadFeed and SubmitFeed
        /// assume it is already set.
        /// </summary>
        private Api.AmazonSellerCentralClient _client;

        /// <summary>
        /// The wait is 10 seconds before every GetFeed call, including the first, so even a feed
        /// that finishes at once takes at least 10 seconds.
        /// </summary>
        private const int PollRateMilliseconds = 10000;

        public ImportFeed()
        {
            Name = "Import Feed";
            InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            SuccessFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "amazon_seller_central_import_feed_success.xml");
            FailFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "amazon_seller_central_import_feed_fail.xml");
            FeedType = XmlFeedTypeEnum.POST_INVENTORY_AVAILABILITY_DATA;
            FeedOptions = new List<Core.Objects.Variable>();
        }

        protected override QuaberiaObject RunAmazonSellerCentralInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            if (Connection.UseSandbox)
                throw new Exception("Sandbox calls not implemented");

            // One client is bound to one region, which is why marketplaces spread over several
            // regions are rejected before any call is made.
            var regions = Marketplaces.GetEnabledRegions();
            if (regions.Count() > 1)
                throw new Exception("All marketplaces must belong to the same region (EU, North America, or Far East). Please use multiple copies of the task if you need to import the feed into more than one region.");

            // API payloads are saved to file only when the task's debug logging is on.
            _client = new AmazonSellerCentralClient(Connection, regions.First())
            {
                SaveAPIDataToFile = DebugLoggingEnabled
            };

            UploadFeed(Marketplaces.GetEnabledMarketplaceIds(), progress, log);

            // The success file is returned as the task output on every path that gets this far,
            // including runs where the feed failed.
            return SuccessFile.ToTaskReturnFile();
        }

        private void UploadFeed(List<string> marketplaceIds, IProgress progress, ILog log)
        {
            // This is kept outside the try block so that the catch handler and the failure
            // branches can still pass it to WriteFailedRecords.
            XDocument inputXml;
            using (var inputStream = InputFile.OpenRead("Input File"))
            {
                 inputXml = XDocument.Load(inputStream);
                 // The path carries no namespace prefix, so it counts only Message elements that
                 // have no namespace and sit directly under an un-namespaced root.
                 InCount = inputXml.XPathSelectElements("/AmazonEnvelope/Message").Count();
            }

            // With no messages, Amazon is never called: both output files receive an unchanged
            // copy of the input, and the result is SuccessNoData.
            if (InCount == 0)
            {
                log.Debug("There are no Messages in the input file to send to Amazon");
                LastResult = ResultCode.SuccessNoData;
                inputXml.Save((string)SuccessFile);
                inputXml.Save((string)FailFile);
                return;
            }

            // Exceptions thrown here, including the FATAL status and failed downloads, are logged
            // and turned into a full fail file rather than propagated.
            try
            {
                CreateFeedResponse submitResult;
                // A fresh stream is opened because the first one was disposed after loading the
                // document.
                using (var inputStream = InputFile.OpenRead("Input File"))
                {
                    submitResult = SubmitFeed(inputStream, marketplaceIds);
                }

                progress.Update(20);

                // A null response or an empty FeedId counts as a failed submission and goes to the
                // else branch, with no polling.
                if (submitResult != null && !string.IsNullOrEmpty(submitResult.FeedId))
                {
                    var pollingInProgress = true;
                    var feedId = submitResult.FeedId;
                    // The status starts at IN_QUEUE, so if the task is cancelled before the first
                    // poll, the status is never DONE and the input goes to the fail file.
                    Feed.ProcessingStatusEnum processingStatus = Feed.ProcessingStatusEnum.IN_QUEUE;
                    string resultDocumentId = null;
                    log.Debug($"The feed was successfully submitted, waiting for Amazon to process the feed. FeedId = {feedId}");
                    // Polling stops at DONE or CANCELLED, on cancellation, or when a FATAL status
                    // or a null feed throws.
                    while (pollingInProgress && !progress.Cancelled)
                    {
                        System.Threading.Thread.Sleep(PollRateMilliseconds);

                        var feed = _client.Feeds.GetFeed(feedId);
                        if (feed != null)
                        {
                            processingStatus = feed.ProcessingStatus;
                            switch (processingStatus)
                            {
                                case Feed.ProcessingStatusEnum.IN_QUEUE:
                                    log.Debug("Amazon has not started processing the feed yet");
                                    break;
                                case Feed.ProcessingStatusEnum.IN_PROGRESS:
                                    log.Debug("Amazon are processing the feed");
                                    break;
                                case Feed.ProcessingStatusEnum.DONE:
                                    resultDocumentId = feed.ResultFeedDocumentId;
                                    log.Debug($"Amazon have finished processing the feed. ResultFeedDocumentId = {resultDocumentId}");
                                    pollingInProgress = false;
                                    break;
                                case Feed.ProcessingStatusEnum.CANCELLED:
                                    log.Warning("The feed was cancelled before it started processing");
                                    pollingInProgress = false;
                                    break;
                                case Feed.ProcessingStatusEnum.FATAL:
                                    throw new Exception("Amazon have aborted the feed due to a fatal error. Some, none, or all of the operations within the feed may have completed successfully.");
                                // Any other status keeps the loop polling.
                                default:
                                    break;
                            }
                        }
                        else throw new Exception("An unexpected error occurred. The GetFeed call did not return a recognisable response.");
                    }
                    progress.Update(80);

                    // The report is downloaded only for a DONE feed on a task that was not
                    // cancelled. A CANCELLED feed or a cancelled task falls through to writing
                    // failed records.
                    if (processingStatus == Feed.ProcessingStatusEnum.DONE && !progress.Cancelled)
                    {
                        log.Debug($"Requesting the feed processing report URL");
                        // The returned document supplies the download URL and, optionally, the
                        // compression applied to the report.
                        var feedDocument = _client.Feeds.GetFeedDocument(resultDocumentId);
                        progress.Update(90);

                        log.Debug($"Downloading the feed processing report");
                        using (var stream = new System.IO.MemoryStream())
                        {
                            using (var httpClient = new HttpClient())
                            {
                                var result = httpClient.GetAsync(feedDocument.Url).Result;
                                if (result.IsSuccessStatusCode)
                                {
                                    // A null compression algorithm means the report is copied as
                                    // it is; only GZIP is decompressed.
                                    if (feedDocument.CompressionAlgorithm != null && feedDocument.CompressionAlgorithm == FeedDocument.CompressionAlgorithmEnum.GZIP)
                                    {
                                        using (var gzipStream = new System.IO.Compression.GZipStream(result.Content.ReadAsStreamAsync().Result, System.IO.Compression.CompressionMode.Decompress))
                                            gzipStream.CopyTo(stream);
                                    }
                                    else
                                    {
                                        result.Content.CopyToAsync(stream).Wait();
                                    }
                                }
                                else
                                {
                                    // The response body is put in the message, and the surrounding
                                    // catch logs it and writes all input records as failed.
                                    throw new Exception($"An error occurred while downloading the feed processing report: {result.Content.ReadAsStringAsync().Result}");
                                }
                            }

                            // The copies leave the stream at its end, so it is rewound before
                            // XDocument.Load reads it.
                            stream.Position = 0;
                            log.Debug($"Processing the result of the feed.");
                            ProcessFeedSubmissionResult(stream);
                        }

                        // Success is set even when ProcessFeedSubmissionResult moves some messages
                        // to the fail file; those are reflected only in ErrorCount.
                        LastResult = ResultCode.Success;
                    }
                    else
                    {
                        // A cancelled run logs no error but still writes every input record to the
                        // fail file.
                        if (!progress.Cancelled)
                            log.Error($"The feed submission has failed, with status '{processingStatus}'");
                        WriteFailedRecords(inputXml);
                    }
                }
                else
                {
                    log.Error("An unexpected error occurred when submitting the feed");
                    WriteFailedRecords(inputXml);
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
                WriteFailedRecords(inputXml);
            }
        }

        /// <summary>
        /// Follows the Feeds API's three steps in order: create a document to get an upload URL,
        /// PUT the file there, then create the feed that points at that document id.
        /// </summary>
        private CreateFeedResponse SubmitFeed(System.IO.Stream inputStream, List<string> marketplaceIds)
        {
            // The charset is taken from Encoding.UTF8.WebName, giving utf-8, and the same value is
            // set on the upload below so that the two declarations agree.
            var createFeedDocumentResponse = _client.Feeds.CreateFeedDocument(new CreateFeedDocumentSpecification { ContentType = $"application/xml; charset={Encoding.UTF8.WebName}" });
            // The null-conditional operator covers a null response as well as an empty id or URL,
            // and any of these stops the submission before upload.
            if (string.IsNullOrEmpty(createFeedDocumentResponse?.FeedDocumentId) || string.IsNullOrEmpty(createFeedDocumentResponse?.Url))
                throw new Exception("Amazon did not return a FeedDocumentId or Url when creating the feed document");

            using (var httpClient = new HttpClient())
            {
                // The input stream is sent unbuffered as the request body, so it must be
                // positioned at its start, which the freshly opened stream in UploadFeed is.
                var result = httpClient.PutAsync(createFeedDocumentResponse.Url, new StreamContent(inputStream) { Headers = { ContentType = new MediaTypeHeaderValue("application/xml") { CharSet = Encoding.UTF8.WebName } } }).Result;
                if (!result.IsSuccessStatusCode)
                    throw new Exception($"Failed to upload the feed data to Amazon: {result.Content.ReadAsStringAsync().Result}");
            }

            //Create feed options
            var validFeedOptions = new Dictionary<string, string>();
            // The warning goes to Parent.Log, not to the log passed into UploadFeed. For example,
            // two options keyed X with values 1 and 2 send only 1.
            foreach (var feedOption in FeedOptions)
            {
                if (!validFeedOptions.ContainsKey(feedOption.Key))
                {
                    validFeedOptions.Add(feedOption.Key, QuaberiaObjectHelper.GetObjectValue(feedOption.Value, true, true, false));
                }
                else
                {
                    Parent.Log.Warning($"There is more than one feed option with the key '{feedOption.Key}', only the first one will be used.");
                }
            }

            var request = new CreateFeedSpecification
            {
                FeedType = FeedType.ToString(),
                MarketplaceIds = marketplaceIds,
                InputFeedDocumentId = createFeedDocumentResponse.FeedDocumentId,
                FeedOptions = validFeedOptions
            };

            // The response is returned unchecked; UploadFeed treats a null response or a missing
            // FeedId as a failed submission.
            return _client.Feeds.CreateFeed(request);
        }

        private void ProcessFeedSubmissionResult(System.IO.Stream resultStream)
        {
            // The report is expected to list Result elements under
            // /AmazonEnvelope/Message/ProcessingReport, each carrying the MessageID of an input
            // message.
            var feedResponse = XDocument.Load(resultStream);

            XDocument successFile, failFile;

            //Use separate streams for the input to avoid exceptions in Quaberia with open/locked files as we want them next anyway
            using (var successInputStream = InputFile.OpenRead("Input File"))
            {
                successFile = XDocument.Load(successInputStream);
            }
            using (var failInputStream = InputFile.OpenRead("Input File"))
            {
                failFile = XDocument.Load(failInputStream);
            }

            // Both output files are opened before either document is written, and they stay open
            // until both have been saved.
            using (var successOutputStream = SuccessFile.OpenWrite("Success File", false, null, true))
            using (var failOutputStream = FailFile.OpenWrite("Fail File", false, null, true))
            {
                //Write SuccessFile
                var messages = successFile.XPathSelectElements("/AmazonEnvelope/Message");
                // The loop uses an index because messages is a lazy query that is evaluated again
                // on every Count and ElementAt call. After a Remove, the same index points at the
                // next message, so i advances only when a message stays. For example, with A, B
                // and C where B has an error: A stays and i becomes 1, B is removed and i stays 1,
                // and ElementAt(1) is then C.
                var i = 0;
                while (i < messages.Count())
                {
                    var message = messages.ElementAt(i);
                    // Every Message must have a MessageID child; otherwise Value is read on null
                    // and throws.
                    var messageId = message.Element("MessageID").Value;
                    // The id is inserted without quotes, so XPath reads it as a number and
                    // compares numerically. For example, a Message with id 7 picks every report
                    // Result whose MessageID equals 7.
                    var results = feedResponse.XPathSelectElements($"/AmazonEnvelope/Message/ProcessingReport/Result[MessageID = {messageId}]");
                    if (results.Count() > 0)
                    {
                        //Check for a FatalError result
                        var fatalError = results.FirstOrDefault(x => x.Element("ResultCode").Value == "Error");
                        // A single Result with ResultCode Error drops the message from the success
                        // file. Messages with only other codes stay there with all their results
                        // attached. Each Result must have a ResultCode child.
                        if (fatalError != null)
                        {
                            //Remove the Message from the input feed
                            message.Remove();
                        }
                        else
                        {
                            //Add the result to the message
                            message.Add(results);
                            OutCount++;
                            i++;
                        }
                    }
                    else
                    {
                        // A message the report does not mention is counted as successful and left
                        // in the success file unchanged.
                        OutCount++;
                        i++;
                    }
                }
                successFile.Save(successOutputStream);

                //Write FailFile
                messages = failFile.XPathSelectElements("/AmazonEnvelope/Message");
                // Uses the same lazy-query index loop as above, with the opposite rule: a message
                // stays only if it has a Result coded Error.
                i = 0;
                while (i < messages.Count())
                {
                    var message = messages.ElementAt(i);
                    var messageId = message.Element("MessageID").Value;
                    var results = feedResponse.XPathSelectElements($"/AmazonEnvelope/Message/ProcessingReport/Result[MessageID = {messageId}]");
                    if (results.Count() > 0)
                    {
                        //Remove messages that don't contain a FatalError result
                        var fatalError = results.FirstOrDefault(x => x.Element("ResultCode").Value == "Error");
                        if (fatalError == null)
                        {
                            //Remove the Message
                            message.Remove();
                        }
                        else
                        {
                            //Add the fatal error result to the message
                            message.Add(results);
                            // ErrorCount counts failed messages, not Result elements, so a message
                            // with two Error results adds one.
                            ErrorCount++;
                            i++;
                        }
                    }
                    else
                    {
                        //Remove messages that don't contain a result
                        message.Remove();
                    }
                }
                failFile.Save(failOutputStream);
            }
        }

        /// <summary>
        /// This changes inputXml: the full input goes to the fail file first, and only then are the
        /// messages removed to produce the empty success file. Reversing the two saves would empty
        /// both files.
        /// </summary>
        private void WriteFailedRecords(XDocument inputXml)
        {
            using (var successStream = SuccessFile.OpenWrite("Success File", false, null, true))
            using (var errorStream = FailFile.OpenWrite("Fail File", false, null, true))
            {
                //Write the failed records to the error file
                inputXml.Save(errorStream);

                //Write a blank success file
                inputXml.XPathSelectElements("/AmazonEnvelope/Message").Remove();
                // The saved success file keeps the envelope and any non-Message elements, but has
                // no Message elements.
                inputXml.Save(successStream);

                // Fail is set on every path that writes all input records to the fail file,
                // including a feed that was cancelled.
                LastResult = ResultCode.Fail;
            }
        }
    }
}
