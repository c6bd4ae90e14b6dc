/*
 * Runs a SOQL query against Salesforce's REST query endpoint and saves the XML results to the
 * output file, following every further page and merging the pages into that one file. The saved
 * CreatedSince and ModifiedSince values go into the query as @CreatedDate and @LastModifiedDate.
 * While pages stream past, the running maxima of the record dates are tracked, and they are stored
 * back only after a successful, uncancelled run. Pages after the first are fetched recursively
 * into temp files, which are collected in _resultPages, merged, and deleted in the finally block.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using File = System.IO.File;
using System.Net;
using System.Web;
using System.Xml;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Editors;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Core.Progress;
using Quaberia.Core.TypeConverters;
using Quaberia.Documents.XML;
using Quaberia.Internet.Http;
using Quaberia.SAAS.SalesForce.Objects;

namespace Quaberia.SAAS.SalesForce {
    /// <summary>
    /// Salesforce Query Task
    /// </summary>
    [Serializable]
    [TaskAttribute("Salesforce Query", "Workflow")]
    [HelpLinkAttribute("salesforce/query-records.html")]
    [AllowedLicensedComponent("Quaberia.Dashboards.Salesforce.dll")]
    public class SalesforceQuery : SalesforceOAuthBase {

        /// <summary>
        /// Temp files for every page after the first, plus a copy of the first page once a merge is
        /// needed; each is deleted in the finally block of RunInternal.
        /// </summary>
        private List<QuaberiaObject> _resultPages;
        /// <summary>
        /// Running maxima of CreatedDate and LastModifiedDate, kept in UTC. They are written back
        /// to the public properties only when the run succeeds and was not cancelled, so a failed
        /// or cancelled run leaves the saved high-water marks unchanged.
        /// </summary>
        private DateTime _workingCreatedSince;
        private DateTime _workingModifiedSince;

        /// <summary>
        /// Gets or sets the SOQL query to run
        /// </summary>
        [CategoryAttribute("Salesforce Settings")]
        [DisplayName("Query")]
        [DescriptionAttribute("Enter the SOQL query you wish to run (e.g. SELECT Id, Name FROM Accounts).")]
        public QuaberiaObject Query { get; set; }

        /// <summary>
        /// Substituted into the query as a UTC timestamp, and moved forward only when a run
        /// succeeds.
        /// </summary>
        [CategoryAttribute("Salesforce Settings")]
        [DisplayName("Date Created")]
        [DescriptionAttribute("The highest CreatedDate seen so far. Can be referenced in the query using @CreatedDate, to filter for new records.")]
        public DateTime CreatedSince { get; set; }

        /// <summary>
        /// Works like CreatedSince, but for LastModifiedDate values.
        /// </summary>
        [CategoryAttribute("Salesforce Settings")]
        [DisplayName("Date Modified")]
        [DescriptionAttribute("The highest LastModifiedDate seen so far. Can be referenced in the query using @LastModifiedDate, to filter for modified records.")]
        public DateTime ModifiedSince { get; set; }

        /// <summary>
        /// When true, only date fields at depth 2 count, meaning fields that sit directly on a
        /// top-level record; dates inside nested child records are skipped.
        /// </summary>
        [CategoryAttribute("Salesforce Settings")]
        [DisplayName("Ignore Child Record Dates")]
        [DescriptionAttribute("Set to true to only consider the CreatedDate and LastModifiedDate at the parent record level when updating the values in the 'Date Created' and 'Date Modified' settings.")]
        public bool IgnoreChildRecordDates { get; set; }

        /// <summary>
        /// Gets or sets the output file to save the results in
        /// </summary>
        [CategoryAttribute("File Settings")]
        [DisplayName("Output File")]
        [DescriptionAttribute("Enter a filename or variable to output the resulting query to (e.g. c:\\contacts.xml).")]
        public QuaberiaObject OutputFile { get; set; }

        /// <summary>
        /// Initializes a new instance of the SalesforceQuery class
        /// </summary>
        public SalesforceQuery() : base() {
            this.Name = "Salesforce Query";
            this.Query = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            this.CreatedSince = DateTime.Today;
            this.ModifiedSince = DateTime.Today;
            this.IgnoreChildRecordDates = true;
            // With these defaults, a first run filters from midnight of the local current day and
            // writes to salesforce_query_output.xml.
            this.OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, string.Format("salesforce_{0}_output.xml", "query"));
        }

        /// <summary>
        /// The returned object is always empty; the outcome of the run is reported through
        /// LastResult, and the data is left in OutputFile.
        /// </summary>
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input) {
            progress.Update(0);

            QuaberiaObject result = new QuaberiaObject();

            this._resultPages = new List<QuaberiaObject>();

            try {
                if (this.Connect()) {
                    // Get the query to run
                    string query = QuaberiaObjectHelper.GetObjectValue(this.Query, true, true, false);
                    // The placeholders are replaced before URL encoding, so the timestamps get
                    // encoded along with the rest of the query.
                    query = this.SetQueryParameter(query, "@CreatedDate", this.CreatedSince);
                    query = this.SetQueryParameter(query, "@LastModifiedDate", this.ModifiedSince);

                    string queryUrl = this._connection.InstanceUrl + "/services/data/v" + this._connection.ApiVersion + "/query.xml?q=" + HttpUtility.UrlEncode(query);

                    // Seeding the running maxima with the saved marks means the stored values can
                    // only stay the same or move forward.
                    this._workingCreatedSince = this.CreatedSince.ToUniversalTime();
                    this._workingModifiedSince = this.ModifiedSince.ToUniversalTime();

                    // The first page, or an error body, is written straight into OutputFile.
                    var queryResult = this.RunQuery(queryUrl, this.OutputFile);

                    if(queryResult.Success()) {
                        // Reads the first page and then recursively fetches and reads each further
                        // page, adding them to _resultPages.
                        this.ProcessQueryResponse(this.OutputFile);

                        // A non-empty list means at least one extra page was downloaded.
                        if (this._resultPages.Count > 0) {
                            // If these are not the only results, an XMLMergeTask is performed to combine the individual pages with the first response
                            QuaberiaObject firstResponse = new QuaberiaObject() {
                                Type = QuaberiaObjectType.FileValue,
                                Value = Path.GetTempFileName(),
                                UseEncryption = this.OutputFile.UseEncryption
                            };

                            // OutputFile is also the merge target, so the first page has to be
                            // copied out before the merge overwrites it.
                            File.Copy((string)this.OutputFile, (string)firstResponse, true);

                            // The first page goes first in the input list. Being in the list also
                            // gets the copy deleted in the finally block.
                            this._resultPages.Insert(0, firstResponse);

                            // The merge keeps list order: the first page, then the other pages in
                            // the order they were fetched.
                            XmlMergeTask task = new XmlMergeTask() {
                                InputFiles = (QuaberiaObject)this._resultPages,
                                OutputFile = this.OutputFile,
                                Parent = this.Parent,
                                DebugLoggingEnabled = this.DebugLoggingEnabled
                            };

                            task.Run(new NullProgress(), log);

                            this.LastResult = task.LastResult;

                        } else {
                            // Set the value of the task to the response
                            this.LastResult = queryResult;
                        }
                    } else {
                        // There may have been an error running the query, and if so we need to report it
                        this.LastResult = queryResult;

                        try {
                            // Reads the response body that RunQuery wrote to OutputFile when the
                            // request failed.
                            using (Stream previousPageStream = this.OutputFile.OpenRead("Enter a filename or variable to output the resulting query to (e.g. c:\\contacts.xml).")) {

                                XmlDocument previousPage = new XmlDocument();
                                previousPage.Load(previousPageStream);

                                // The path is evaluated from the document node, so it matches an
                                // Error element under a root element named Errors.
                                XmlNode errorNode = previousPage.SelectSingleNode("Errors/Error");

                                if(errorNode != null) {
                                    // If the query failed, the Error node will exist containing the SFDC details of what went wrong
                                    string errorCode = errorNode.SelectSingleNode("errorCode").InnerText;
                                    string message = errorNode.SelectSingleNode("message").InnerText;

                                    // The message is logged as errorCode: message.
                                    this.Parent.Log.Error(string.Format("{0}: {1}", errorCode, message));
                                }
                            }

                        } catch {
                            // Ignore any errors reading the Error node. It's more important to know the query failed.
                        }
                    }
                    
                } else {
                    // The connection could not be opened.
                    this.LastResult = ResultCode.Fail;
                }

            } catch (Exception ex) {
                log.Error(ex);
                this.ErrorCount++;
                // Because LastResult is Fail, the finally block leaves the saved dates unchanged.
                this.LastResult = ResultCode.Fail;

            } finally {
                // A page that could not be fetched leaves the output short, so the run fails.
                if(this.ErrorCount > 0 && this.LastResult.Success()) {
                    // ProcessQueryResponse adds to ErrorCount when a next page cannot be located
                    // or downloaded; the merged output is then incomplete even if the merge itself
                    // succeeded.
                    this.LastResult = ResultCode.Fail;
                }

                // Whatever happens, ensure we and any temporary result files are deleted
                if(this.LastResult.Success() && !progress.Cancelled) {
                    // The maxima are kept in UTC and converted back to local time for the
                    // properties.
                    this.CreatedSince = this._workingCreatedSince.ToLocalTime();
                    this.ModifiedSince = this._workingModifiedSince.ToLocalTime();
                }

                // OutputFile itself is never in the list, so only the temp files are removed; a
                // failed delete is only logged at debug level.
                foreach (var pageFile in this._resultPages) {
                    string file = (string)pageFile;

                    try {
                        File.Delete(file);

                    } catch(Exception e) {
                        log.Debug(string.Format("Failed to delete temporary file {0}: {1}", file, e.Message), LogLevelEnum.Task);
                    }
                }
            }

            progress.Complete();

            return result;
        }

        /// <summary>
        /// Replaces every case-sensitive occurrence of the placeholder with the value converted to
        /// UTC, formatted with millisecond precision and a literal Z suffix; a query without the
        /// placeholder is returned unchanged.
        /// </summary>
        public string SetQueryParameter(string query, string parameterName, DateTime parameterValue) {
            return query.Contains(parameterName) ? query.Replace(parameterName, parameterValue.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ss.fffZ", System.Globalization.CultureInfo.InvariantCulture)) : query;
        }

        /// <summary>
        /// Issues a GET with an OAuth bearer header from the current connection and writes the
        /// response body to outputFile; the HttpTask result is returned as is.
        /// </summary>
        private ResultCode RunQuery(string url, QuaberiaObject outputFile) {
            HttpTask task = new HttpTask() { Parent = this.Parent };

            task.Url = (QuaberiaObject)url;
            task.OutputFile = outputFile;
            task.Method = HttpMethod.GET;
            task.HeaderValues.Add(new Variable("Authorization", (QuaberiaObject)("OAuth " + this._connection.AccessToken), false));
            task.DebugLoggingEnabled = this.DebugLoggingEnabled;

            task.Run(new NullProgress(), this.Parent.Log);

            return task.LastResult;
        }

        /// <summary>
        /// Streams the page with an XmlReader rather than loading a DOM. Each further page adds one
        /// level of recursion, because the next page is processed from inside this call.
        /// </summary>
        private void ProcessQueryResponse(QuaberiaObject previousPage) {
            bool? done = null;
            string nextUrl = null;

            using (Stream previousPageStream = previousPage.OpenRead()) {
                using (XmlReader xmlReader = XmlReader.Create(previousPageStream)) {
                    // Moves the reader onto the first node so that the loop can begin.
                    xmlReader.Read();

                    while (!xmlReader.EOF) {
                        // End elements, text and whitespace are skipped one node at a time.
                        if (!xmlReader.IsStartElement()) {
                            xmlReader.Read();

                        } else if (xmlReader.LocalName == "done" && xmlReader.Depth == 1) {
                            // The ReadElementContentAs calls consume the whole element, so no
                            // extra Read is needed in these branches.
                            done = xmlReader.ReadElementContentAsBoolean();

                        } else if (xmlReader.LocalName == "nextRecordsUrl" && xmlReader.Depth == 1) {
                            nextUrl = string.Format("{0}{1}.xml", this._connection.InstanceUrl, xmlReader.ReadElementString());

                        } else if (xmlReader.LocalName == "totalSize" && xmlReader.Depth == 1 && this.InCount == 0) {
                            // The InCount == 0 guard means that only the first page's totalSize is
                            // used; later pages repeat the same total.
                            this.InCount = xmlReader.ReadElementContentAsInt();

                        } else if (xmlReader.LocalName == "records" && xmlReader.Depth == 1) {
                            this.OutCount++;
                            // A plain Read steps into the record, so its fields are visited on the
                            // following iterations.
                            xmlReader.Read();

                        } else if (xmlReader.LocalName == "CreatedDate"
                                    && (xmlReader.Depth == 2 || !this.IgnoreChildRecordDates)) {

                            // A field directly under a top-level record is at depth 2, since the
                            // root is depth 0 and records is depth 1.
                            DateTime thisCreatedDate = xmlReader.ReadElementContentAsDateTime();

                            if(thisCreatedDate > this._workingCreatedSince) {
                                this._workingCreatedSince = thisCreatedDate;
                            }

                        } else if (xmlReader.LocalName == "LastModifiedDate"
                                    && (xmlReader.Depth == 2 || !this.IgnoreChildRecordDates)) {

                            DateTime thisModifiedDate = xmlReader.ReadElementContentAsDateTime();

                            if(thisModifiedDate > this._workingModifiedSince) {
                                this._workingModifiedSince = thisModifiedDate;
                            }

                        } else {
                            xmlReader.Read();
                        }
                    }
                }
            }

            if (this.InCount > 0) {
                // For example, after 2000 of 5000 records the progress shows (2000 / 5000) * 100 =
                // 40.
                this.Parent.Progress.Update((int)(((float)this.OutCount / (float)this.InCount) * 100));
            }

            // Check the done flag to see if we need to get another page
            if (!done.HasValue) {
                // A missing done flag is logged only at debug level and does not count as an
                // error.
                this.Parent.Log.Debug("The 'done' node was not found in the response from Salesforce. Unable to download any additional pages of results (if any).", LogLevelEnum.Task);

            } else if (!done.Value) {
                if (nextUrl == null) {
                    this.Parent.Log.Error("The 'nextRecordsUrl' node was not found in the response from Salesforce. Unable to download the additional pages of results.");
                    // Counting this as an error makes the finally block in RunInternal fail the
                    // run.
                    this.ErrorCount++;

                } else {
                    // Get the next page
                    // If the user has cancelled the task, no further pages are fetched
                    if (!this.Parent.Progress.Cancelled) {
                        // Each further page gets its own temp file, which uses the same encryption
                        // setting as OutputFile.
                        string nextPagePath = Path.GetTempFileName();

                        QuaberiaObject nextPage = new QuaberiaObject() {
                            Type = QuaberiaObjectType.FileValue,
                            Value = nextPagePath,
                            UseEncryption = this.OutputFile.UseEncryption
                        };

                        if (this.RunQuery(nextUrl, nextPage).Success()) {
                            // The page is added before it is processed, so it is merged and
                            // deleted even if a later page fails.
                            this._resultPages.Add(nextPage);
                            // Cancellation is checked through Parent.Progress before each fetch,
                            // so a cancel stops the chain at the next page.
                            this.ProcessQueryResponse(nextPage);

                        } else {
                            this.Parent.Log.Error("Failed to download the next page of results.");
                            this.ErrorCount++;
                        }
                    }
                }
            }
        }
    }
}
