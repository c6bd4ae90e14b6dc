/*
 * Exports the records of one Zoho CRM module to an XML file, page by page, and can add related
 * records to each record before it is written. RunZohoInternal calls GetPage for pages of 100
 * until it gets a short page, a nodata reply, an error or a cancellation. For each record it
 * corrects the row number, attaches records from GetRelatedRecords and GetSingleRelatedRecords,
 * tracks the newest Modified Time, and streams the record to the writer. A per-run cache keyed by
 * module and ID is created at the start of the run and cleared in finally, so a repeated foreign
 * ID is fetched once. A successful, uncancelled run moves DownloadFrom forward so the next
 * incremental run starts after the newest record seen.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Editors;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Core.TypeConverters;
using Quaberia.CRM.ZohoCRM.Objects;

namespace Quaberia.CRM.ZohoCrm
{
    [Serializable]
    [Task("Export Records", "Workflow")]
    [HelpLink("zoho-crm/export-records.html")]
    public class DownloadRecords : ZohoBase
    {
        /// <summary>
        /// Page size for both the main export and the ID batches in GetSingleRelatedRecords. Row
        /// renumbering and the loop's stop test also use it, so a page with fewer records than this
        /// is treated as the last one.
        /// </summary>
        private const Int32 RecordsPerPage = 100;

        /// <summary>
        /// Maps a module and record ID to the record element already fetched. It exists only while
        /// RunZohoInternal runs, which creates it before the loop and nulls it in finally, so
        /// GetSingleRelatedRecords can only be used during a run.
        /// </summary>
        private Dictionary<Tuple<RecordType, String>, XElement> _singleRelatedRecordCache;

        [Category("Zoho CRM Settings")]
        [DisplayName("Output File")]
        [Description("The XML file to output the exported records to")]
        public QuaberiaObject OutputFile { get; set; }

        [Category("Zoho CRM Settings")]
        [DisplayName("Export All")]
        [Description("Set to true to export all records, or false to only export those created or modified since the date in the 'Export From' setting")]
        public Boolean DownloadAll { get; set; }

        /// <summary>
        /// GetPage sends this as the lastModifiedTime filter when DownloadAll is false, and each
        /// successful run rewrites it. It is stored via ToLocalTime at the end of a run and
        /// converted to UTC for requests.
        /// </summary>
        [Category("Zoho CRM Settings")]
        [DisplayName("Export From")]
        [Description("The date to export new and modified records from. This will update automatically when the task runs")]
        public DateTime DownloadFrom { get; set; }

        [Category("Zoho CRM Settings")]
        [DisplayName("Module Name")]
        [Description("Select the module to export records from")]
        public RecordType type { get; set; }

        [Category("Zoho CRM Settings")]
        [DisplayName("Filter")]
        [Description("Specify criteria to filter the exported records e.g. ((Last Name:Smith)AND(Company:Quaberia))OR(Lead Status:Contacted)")]
        public QuaberiaObject Filter { get; set; }

        [Category("Zoho CRM Settings")]
        [DisplayName("Multiple Related Records")]
        [Description("Export related records from other modules which contain a lookup field for the type of records you are exporting. Enter the Zoho module names you want to export from.")]
        [Editor("System.Windows.Forms.Design.StringCollectionEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(UITypeEditor))]
        [TypeConverter(typeof(ListConverter<String>))]
        public List<String> RelatedRecordsType { get; set; }

        [Category("Zoho CRM Settings")]
        [DisplayName("Single Related Records")]
        [Description("Exporting a related record from other modules where the foreign ID is present in the data returned. Enter the Zoho module name and XPath to retrieve the foreign ID from the exported records.")]
        [Editor(typeof(CustomCollectionEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(ListConverter<SingleRelatedRecord>))]
        public List<SingleRelatedRecord> SingleRelatedRecords { get; set; }

        /// <summary>
        /// The defaults give an incremental Accounts export into zoho_export_record.xml, from a
        /// fixed early start point, with no filter and no related records.
        /// </summary>
        public DownloadRecords()
        {
            this.Name = "Export Records";
            this.OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "zoho_export_record.xml");
            this.DownloadAll = false;
            this.DownloadFrom = new DateTime(2000, 1, 1);
            this.type = RecordType.Accounts;
            this.Filter = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            this.RelatedRecordsType = new List<String>();
            this.SingleRelatedRecords = new List<SingleRelatedRecord>();
        }

        protected override QuaberiaObject RunZohoInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            // The high-water mark starts at the current DownloadFrom in UTC. If no record has a
            // later Modified Time, the next start point only moves by the one second added at the
            // end.
            DateTime lastModified = this.DownloadFrom.ToUniversalTime();

            try
            {
                this._singleRelatedRecordCache = new Dictionary<Tuple<RecordType, String>, XElement>();

                String message;

                // CloseOutput makes the writer close the stream, and both are disposed even when
                // an exception escapes the loop. Each record is written as soon as it is complete,
                // so the full export is never held in memory.
                using (Stream outputStream = this.OutputFile.OpenWrite("Output File", false, null, true))
                using (XmlWriter writer = XmlWriter.Create(outputStream, new XmlWriterSettings { Indent = true, CloseOutput = true }))
                {
                    writer.WriteStartDocument();
                    // The root element is named after the module, e.g. Accounts, and every
                    // exported record element is written inside it.
                    writer.WriteStartElement(this.type.ToString());

                    Boolean keepLooping = true;
                    Boolean cancelled = false;
                    Int32 pageNo = 0;
                    Int32 itemsPerPage = DownloadRecords.RecordsPerPage;
                    // itemsPerPage starts at the page size so the first request always happens.
                    // After that a page of fewer than 100 records, e.g. 37, ends the loop. A
                    // nodata reply (which sets it to 0), an error or a cancellation also ends it.
                    while (keepLooping && itemsPerPage >= DownloadRecords.RecordsPerPage)
                    {
                        // pageNo is incremented after the call, so inside the loop it is one more
                        // than the page just fetched: 1 for the first page, 2 for the second.
                        XDocument result = GetPage(pageNo++);

                        if (CheckResponse(result, out message))
                        {
                            // Records sit under result, then under an element named after the
                            // module. Elsewhere each record's first child element is read as its
                            // ID.
                            IEnumerable<XElement> records = result.Root.Element("result").Element(this.type.ToString()).Elements();
                            itemsPerPage = records.Count();
                            foreach (XElement element in records)
                            {
                                if (pageNo > 1)
                                {
                                    // If this isn't the first page the row no will be wrong so fix it
                                    XAttribute noAttr = element.Attribute("no");
                                    if (noAttr != null && Int32.TryParse(noAttr.Value, out Int32 no))
                                    {
                                        // Shifts the row number by the rows on earlier pages. For
                                        // example, row 5 read while pageNo is 2 becomes 5 + (2 -
                                        // 1) × 100 = 105, so numbers keep counting up across the
                                        // whole file.
                                        no += ((pageNo - 1) * DownloadRecords.RecordsPerPage);
                                        noAttr.SetValue(no);
                                    }
                                }

                                if (this.RelatedRecordsType != null && this.RelatedRecordsType.Count > 0)
                                {
                                    // Download related records
                                    String parentId = ((XElement)element.FirstNode).Value;
                                    // The record's first child supplies the parent ID. One
                                    // getRelatedRecords request is made per record for each listed
                                    // module name.
                                    foreach (String relatedType in this.RelatedRecordsType)
                                    {
                                        List<XElement> relatedRecords = this.GetRelatedRecords(parentId, relatedType);
                                        // GetRelatedRecords returns an empty list for a nodata
                                        // reply and throws on other errors, so a wrapper named
                                        // after the module is added even when it holds no records.
                                        if (relatedRecords != null)
                                        {
                                            XElement relatedRecordsElement = new XElement(relatedType);
                                            relatedRecordsElement.Add(relatedRecords);
                                            element.Add(relatedRecordsElement);
                                        }
                                    }
                                }
                                if (this.SingleRelatedRecords != null && this.SingleRelatedRecords.Count > 0)
                                {
                                    // Download single linked records
                                    foreach (SingleRelatedRecord singleRecord in this.SingleRelatedRecords)
                                    {
                                        // Find the foreign ids in the current element
                                        IEnumerable<XElement> foreignElements = element.XPathSelectElements(singleRecord.XPath);
                                        // Each matched element's text is taken as a foreign ID, in
                                        // document order, so index i of foreignIds lines up with
                                        // index i of foreignElements.
                                        IEnumerable<String> foreignIds = foreignElements.Select(e => e.Value);

                                        // Download the single linked records for the foreign ids
                                        List<XElement> singleRelatedRecords = this.GetSingleRelatedRecords(singleRecord.ModuleName, foreignIds);
                                        // The wrapper name is the module name with one trailing s
                                        // dropped, e.g. Contacts gives Contact.
                                        String singularOfType = this.GetSingularFromType(singleRecord.ModuleName.ToString());

                                        // With several matches, each fetched record is paired to
                                        // its slot by comparing its first child's value with the
                                        // foreign ID. For example, with IDs A, B, C and no record
                                        // returned for B, only A's and C's parents get wrappers.
                                        if (foreignElements.Count() > 1)
                                        {
                                            // Multiple records, need to match them up so that a null record doesn't place the related rows in the wrong position                                        
                                            for (Int32 i = 0; i < foreignElements.Count(); i++)
                                            {
                                                String foreignId = foreignIds.ElementAt(i);
                                                XElement singleRecordResult = singleRelatedRecords.FirstOrDefault(e => ((XElement)e.FirstNode).Value == foreignId);
                                                if (singleRecordResult != null)
                                                {
                                                    XElement singleRecordWrapper = new XElement(singularOfType);
                                                    singleRecordWrapper.Add(singleRecordResult.Elements());
                                                    // The wrapper is added to the parent of the element
                                                    // that held the foreign ID, so it sits beside that
                                                    // field.
                                                    foreignElements.ElementAt(i).Parent.Add(singleRecordWrapper);
                                                }
                                            }
                                        }
                                        else if (foreignElements.Count() == 1)
                                        {
                                            // Single record                                        
                                            XElement singleRecordWrapper = new XElement(singularOfType);
                                            // With a single match, the child elements of every
                                            // fetched record are copied into one wrapper without
                                            // comparing IDs. An empty result still adds an empty
                                            // wrapper; zero matches add nothing.
                                            singleRecordWrapper.Add(singleRelatedRecords.Elements());
                                            foreignElements.First().Parent.Add(singleRecordWrapper);
                                        }
                                    }
                                }

                                // Only a direct FL child whose val is Modified Time is read. A
                                // record without one, or with a value that does not parse, leaves
                                // the high-water mark unchanged.
                                XElement modifiedTime = element.XPathSelectElement("FL[@val='Modified Time']");
                                if (modifiedTime != null)
                                {
                                    if (DateTime.TryParse(modifiedTime.Value, out DateTime parsedModifiedTime))
                                    {
                                        // Keeps the latest time seen across all pages. For
                                        // example, records modified at 09:00 and 11:30 leave
                                        // lastModified at 11:30.
                                        if (parsedModifiedTime > lastModified)
                                        {
                                            lastModified = parsedModifiedTime;
                                        }
                                    }
                                }

                                // Write the completed record to the file
                                element.WriteTo(writer);
                            }
                            // OutCount grows by this page's record count, and that same count is
                            // what the loop condition tests.
                            this.OutCount += itemsPerPage;
                            this.LastResult = ResultCode.Success;
                        }
                        else if (NoData(result))
                        {
                            // A nodata reply counts as success and drops itemsPerPage below the
                            // page size, so the loop stops after this pass.
                            itemsPerPage = 0;
                            this.LastResult = ResultCode.Success;
                        }
                        else
                        {
                            log.Error(message);
                            this.LastResult = ResultCode.Fail;
                            keepLooping = false;
                        }
                        // Cancellation is checked only after a page has been written. A cancelled
                        // run keeps the pages already in the file but skips the DownloadFrom
                        // update below.
                        if (this.Parent.Progress.Cancelled)
                        {
                            // check to see if connector cancelled
                            keepLooping = false;
                            cancelled = true;
                        }
                    }

                    // DownloadFrom moves forward only if the last page processed succeeded and the
                    // run was not cancelled. A failed run leaves it as it was, so the same range
                    // is requested again next time.
                    if (this.LastResult == ResultCode.Success && !cancelled)
                    {
                        // Add 1 second to the last modified time so we don't redownload the last one on the next execution (Zoho CRM's date time comparer is inclusive)
                        this.DownloadFrom = lastModified.ToLocalTime().AddSeconds(1);

                        // If the whole run exported no records, the result becomes SuccessNoData.
                        // The debug message depends on whether the export was full or incremental.
                        if (this.OutCount == 0)
                        {
                            if (DownloadAll)
                            {
                                log.Debug("Zoho CRM returned no results", LogLevelEnum.Task);
                            }
                            else
                            {
                                log.Debug("No " + this.type.ToString().ToLower() + " have been created or modified since this task last ran", LogLevelEnum.Task);
                            }
                            this.LastResult = ResultCode.SuccessNoData;
                        }
                    }

                    writer.Flush();
                }
            }
            finally
            {
                // Clearing the cache in finally, even after an exception, means each run starts
                // with no cached related records.
                this._singleRelatedRecordCache = null;
            }

            // InCount is set to OutCount because every record read is also written. The returned
            // object refers to the output file.
            this.InCount = this.OutCount;
            return this.OutputFile.ToTaskReturnFile();
        }

        private XDocument GetPage(Int32 page)
        {
            this.Parent.Log.Debug($"Downloading page {page + 1} of the results.", LogLevelEnum.Task);

            // Indices are 1-based and inclusive: page 0 requests records 1 to 100, and page 2
            // requests 201 to 300.
            Int32 fromIndex = (page * DownloadRecords.RecordsPerPage) + 1;
            Int32 toIndex = (page + 1) * DownloadRecords.RecordsPerPage;

            // A non-empty filter switches the endpoint from getRecords to searchRecords and is
            // appended unchanged as the criteria parameter.
            String criteriaString = (String)this.Filter;

            String url = $"https://crm.zoho.com/crm/private/xml/{this.type}/{(String.IsNullOrEmpty(criteriaString) ? "get" : "search")}Records?newFormat=1&authtoken={this._connection.AuthToken}&scope=crmapi&version=2&fromIndex={fromIndex}&toIndex={toIndex}";
            if (!String.IsNullOrEmpty(criteriaString))
            {
                url += $"&criteria={criteriaString}";
            }
            if (!this.DownloadAll)
            {
                // Incremental runs send DownloadFrom in UTC, in the yyyy-MM-dd HH:mm:ss form
                // produced by FormatDateTime.
                url += $"&lastModifiedTime={ZohoBase.FormatDateTime(this.DownloadFrom.ToUniversalTime())}";
            }

            String result = ZohoBase.Get(url);
            // The reply is parsed without being checked here; RunZohoInternal interprets it with
            // CheckResponse and NoData.
            return XDocument.Parse(result);
        }

        private List<XElement> GetRelatedRecords(String parentId, String relatedModule)
        {
            this.Parent.Log.Debug($"Downloading the related {relatedModule} for {GetSingularFromType(this.type.ToString())} with ID {parentId}.", LogLevelEnum.Task);

            String url = $"https://crm.zoho.com/crm/private/xml/{relatedModule}/getRelatedRecords?newFormat=1&authtoken={this._connection.AuthToken}&scope=crmapi&version=2&id={parentId}&parentModule={this.type}";
            String result = ZohoBase.Get(url);
            XDocument doc = XDocument.Parse(result);

            if (CheckResponse(doc, out String message))
            {
                // Related records sit under result, then under an element named after the related
                // module rather than the parent module.
                return doc.Root.Element("result").Element(relatedModule).Elements().ToList();
            }
            else if (NoData(doc))
            {
                // Return an empty list so we don't break future calls to elements.
                return new List<XElement>();
            }
            else
            {
                // Any other failure throws. That ends the whole export, and ZohoBase.RunInternal
                // catches it and marks the task failed, rather than skipping just this record.
                throw new Exception($"Failed to get related {relatedModule} records: {message}");
            }
        }

        private List<XElement> GetSingleRelatedRecords(RecordType type, IEnumerable<String> ids)
        {
            List<XElement> records = new List<XElement>();

            // Take out any cached records
            List<String> IdsNotCached = ids.Distinct().ToList();            
            // Distinct has already collapsed duplicate IDs. The index only advances when an ID
            // stays in the list, because RemoveAt shifts the next ID into slot i. For example,
            // with A cached and B not, A is removed at index 0 and B is then checked at index 0.
            for (Int32 i = 0; i < IdsNotCached.Count; )
            {
                Tuple<RecordType, String> cacheKey = new Tuple<RecordType, String>(type, IdsNotCached[i]);
                if (this._singleRelatedRecordCache.ContainsKey(cacheKey))
                {
                    // Already cached, move it to the result and remove from the list
                    records.Add(this._singleRelatedRecordCache[cacheKey]);
                    IdsNotCached.RemoveAt(i);
                    continue;
                }

                // Not in the cache, will download it later
                i++;
            }

            // Check there are some that weren't in the cache
            if (IdsNotCached.Count > 0)
            {
                // Paginate it to lower the amount of requests
                for (Int32 i = 0; i < IdsNotCached.Count; i += DownloadRecords.RecordsPerPage)
                {
                    // Uncached IDs are sent in batches of up to 100, joined with semicolons. For
                    // example, 250 IDs give three requests of 100, 100 and 50.
                    IEnumerable<String> records100 = IdsNotCached.Skip(i).Take(DownloadRecords.RecordsPerPage);
                    String idsString = String.Join(";", records100);

                    // When the batch has more than one ID, the log uses the plural module name and
                    // the word IDs.
                    this.Parent.Log.Debug($"Downloading the {(records100.Count() > 1 ? type.ToString() : GetSingularFromType(type.ToString()))} with {(records100.Count() > 1 ? "IDs" : "ID")} {idsString}.", LogLevelEnum.Task);

                    String url = $"https://crm.zoho.com/crm/private/xml/{type.ToString()}/getRecordById?newFormat=1&authtoken={this._connection.AuthToken}&scope=crmapi&version=2&idlist={idsString}";
                    String result = ZohoBase.Get(url);
                    XDocument doc = XDocument.Parse(result);

                    if (CheckResponse(doc, out String message))
                    {
                        foreach (XElement element in doc.Root.Element("result").Element(type.ToString()).Elements())
                        {
                            String id = ((XElement)element.FirstNode).Value;
                            Tuple<RecordType, String> cacheKey = new Tuple<RecordType, String>(type, id);
                            // Each returned record is cached under its first child's value, so
                            // later records pointing to the same ID reuse this element without
                            // another request.
                            _singleRelatedRecordCache.Add(cacheKey, element);
                            records.Add(element);
                        }
                    }
                    else if (!NoData(doc))
                    {
                        // A nodata batch is skipped, so its IDs are simply missing from the
                        // result. Any other failure throws and ends the export.
                        throw new Exception($"Failed to get the single related {type.ToString()} records: {message}");

                    }
                }
            }

            // The list holds cached records first, then downloaded ones in reply order, not in the
            // order of ids. This is why the caller matches records by ID when there are several.
            return records;
        }

        private String GetSingularFromType(String type)
        {
            if (!String.IsNullOrEmpty(type))
            {
                if (type.ToLower().EndsWith("s"))
                {
                    // Only one trailing s or S is removed, e.g. Leads gives Lead. Names not ending
                    // in s, and null or empty input, come back unchanged.
                    return type.Substring(0, type.Length - 1);
                }
            }
            return type;
        }

        private bool NoData(XDocument result)
        {
            // Callers test this only after CheckResponse returns false, so they can tell an empty
            // reply from a real error.
            return result.Root.Element("nodata") != null;
        }

        public override void Upgrade(Version serializedVersion)
        {
            // When ShouldUpgrade reports an upgrade is due for this version, DownloadFrom is taken
            // from LastRan. The version passed to the base is then raised to this version, so the
            // base applies only the upgrades that come after it.
            Version downloadFromVersion = new Version("2.9.0");
            if (this.ShouldUpgrade(serializedVersion, downloadFromVersion))
            {
                this.DownloadFrom = this.LastRan;
                serializedVersion = downloadFromVersion;
            }
            base.Upgrade(serializedVersion);
        }
    }
}
