using Intacct.SDK.Functions.Common;
using Intacct.SDK.Functions.Common.NewQuery;
using Intacct.SDK.Functions.Common.NewQuery.QueryFilter;
using Intacct.SDK.Functions.Common.NewQuery.QuerySelect;
using Intacct.SDK.Xml;
using Intacct.SDK.Xml.Response;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using Quaberia.Common.Encryption;
using Quaberia.Core.Extensions;
using Quaberia.Core.Objects;
using RunTime = Quaberia.Core.RunTime;
using Quaberia.ERP.SageIntacct.Editors;
using Quaberia.ERP.SageIntacct.Enums;
using Quaberia.ERP.SageIntacct.Extensions;
using Quaberia.ERP.SageIntacct.Model;


namespace Quaberia.ERP.SageIntacct.Tasks
{
    public abstract class SageIntacctBaseExportTask : SageIntacctBaseTask
    {
        #region Task Properties

        /// <summary>
        /// Gets or sets a value indicating whether the export fields should be gathered from
        /// Intacct this session
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Force Lookup")]
        [Description("Use this setting to force the export task to lookup the fields related to the " +
            "object. When set to false, the fields will be retrieved once a day to limit the " +
            "number of API calls used.")]
        public bool ForceLookup { get; set; } = false;

        /// <summary>
        /// Gets or sets the QuaberiaObject that the results will be written to
        /// </summary>
        [Category("File Settings")]
        [DisplayName("Output File")]
        [Description("The file to save the exported records to.")]
        public QuaberiaObject OutputFile { get; set; }

        /// <summary>
        /// Gets or sets a DateTime to determine when the earliest record was created
        /// </summary>
        [Category("Date Settings")]
        [DisplayName("Created Since")]
        [Description("In conjunction with export type when it is set to 'New', records created " +
            "beyond this date will be exported.")]
        public DateTime CreatedSince { get; set; } = DateTime.Now.AddDays(-1);

        /// <summary>
        /// Gets or sets the <see cref="ExportType"/>
        /// </summary>
        [Category("Date Settings")]
        [DisplayName("Export Type")]
        [Description("Use this setting to export either new, modified or all records.")]
        public ExportType ExportType { get; set; } = ExportType.Modified;

        /// <summary>
        /// Gets or sets a DateTime to determine when the earliest record was modified
        /// </summary>
        [Category("Date Settings")]
        [DisplayName("Modified Since")]
        [Description("In conjunction with export type when it is set to 'Modified', records " +
            "modified beyond this date will be exported.")]
        public DateTime ModifiedSince { get; set; } = DateTime.Now.AddDays(-1);

        /// <summary>
        /// Gets or sets a value indicating whether the export should be detailed
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Export Detailed")]
        [Description("Optionally limit the data returned by disabling this setting.")]
        public bool ExportDetailed { get; set; } = true;

        /// <summary>
        /// Gets or sets the <see cref="QuaberiaSageIntacctFilter"/>
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Filter")]
        [Description("Optionally apply your own custom filter to the export.")]
        [Editor(typeof(QuaberiaSageIntacctFilterEditor), typeof(UITypeEditor))]
        public QuaberiaSageIntacctFilter QuaberiaSageIntacctFilter { get; set; } =
            new QuaberiaSageIntacctFilter();

        /// <summary>
        /// Gets or sets the page size for the query
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Page Size")]
        [Description("The number of records to return per page.")]
        public int PageSize { get; set; } = 100;

        /// <summary>
        /// Gets or sets the <see cref="QuaberiaSageIntacctLookupSettings"/>
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Relationship Fields")]
        [Description("You can use this setting to add fields from other objects to your export " +
            "data.\n\nUpon opening the form the first time, the relationships from the current " +
            "task will be gathered and you can pick and choose the fields you require.")]
        [Editor(typeof(QuaberiaSaIntacctRelationshipFieldsEditor), typeof(UITypeEditor))]
        public QuaberiaSageIntacctLookupSettings LookupSettings { get; set; } =
            new QuaberiaSageIntacctLookupSettings();

        #endregion Task Properties

        #region Task Methods

        /// <summary>
        /// Initializes a new instance of the <see cref="SageIntacctBaseExportTask"/> class
        /// </summary>
        public SageIntacctBaseExportTask(string fileType) : base()
        {
            OutputFile = new QuaberiaObject(
                QuaberiaObjectType.FileValue, $"sage_intacct_export_{fileType}.xml"
            );
        }

        /// <summary>
        /// Gets or sets the XDocument that the exported records are written to
        /// </summary>
        protected XDocument OutputXDocument { get; set; }

        /// <summary>
        /// Gets the name of the field holding the created date of a record
        /// </summary>
        protected virtual string CreatedDateFieldName => "WHENCREATED";

        /// <summary>
        /// Gets or sets a DateTime that stores the max created date as records are processed
        /// </summary>
        protected DateTime WorkingCreatedSince { get; set; }

        /// <summary>
        /// Gets or sets a DateTime that stores the max modified date as records are processed
        /// </summary>
        protected DateTime WorkingModifiedSince { get; set; }

        /// <summary>
        /// Converts the filter parameters to a readable filter abstract for the
        /// current task type
        /// </summary>
        protected virtual IFilter GenerateDateFilter()
        {
            IFilter dateFilter = null;
            if (ExportType == ExportType.New)
            {
                dateFilter = new Filter(CreatedDateFieldName).SetGreaterThanOrEqualTo(
                    CreatedSince.ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture) ?? "");
            }
            else if (ExportType == ExportType.Modified)
            {
                dateFilter = new Filter("WHENMODIFIED").SetGreaterThanOrEqualTo(
                    ModifiedSince.ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture) ?? "");
            }

            return dateFilter;
        }

        /// <summary>
        /// Handles the date check for assigning the max working date values
        /// </summary>
        protected virtual void HandleWorkingDates(XElement record)
        {
            // Dates are read as day/month with detailed output and as month/day with query output.
            // A mismatch throws FormatException or swaps day and month, and the caller logs the
            // throw as a serialization failure.
            var culture = ExportDetailed ? CultureInfo.GetCultureInfo("en-GB") :
                CultureInfo.GetCultureInfo("en-US");

            //set WorkingCreatedSince;
            var whenCreatedStr = record.XPathSelectElement(CreatedDateFieldName).Value;
            // Throws if the record has no created-date element, because Value is read from a null
            // result.
            var whenCreatedDT = DateTime.Parse(whenCreatedStr, culture);
            // The latest value wins. Equal values also assign, which leaves the result unchanged.
            if (whenCreatedDT >= WorkingCreatedSince)
            {
                WorkingCreatedSince = whenCreatedDT;
            }

            //set WorkingModifiedSince;
            var whenModifiedStr = record.XPathSelectElement("WHENMODIFIED").Value;
            var whenModifiedDT = DateTime.Parse(whenModifiedStr, culture);
            if (whenModifiedDT >= WorkingModifiedSince)
            {
                WorkingModifiedSince = whenModifiedDT;
            }
        }

        /// <summary>
        /// Gets or sets a QuaberiaSageIntacctLookup containing the Sage Intacct fields and
        /// additional technical metadata.
        /// </summary>
        protected XDocument LookupXDocument { get; set; }

        /// <summary>
        /// Determines whether the lookup should be executed.
        /// </summary>
        protected virtual void HandleLookup()
        {
            // The field list is fetched at most once per calendar day unless ForceLookup is set.
            // The cached copy is kept encrypted in the lookup settings.
            if (ForceLookup || DateTime.Now.Date > LookupSettings.Lookup.LastLookupDate.Date)
            {
                ExecuteLookup();
            }
            else
            {
                try
                {
                    var xmlStr = EncryptionHelper.Decrypt(LookupSettings.Lookup.Xml);
                    LookupXDocument = XDocument.Parse(xmlStr);
                }
                catch
                {
                    // A cached copy that cannot be decrypted or parsed is treated as missing, and
                    // the lookup runs again.
                    ExecuteLookup();
                }
            }
        }

        /// <summary>
        /// Executes the lookup call to Sage Intacct.
        /// </summary>
        protected virtual void ExecuteLookup()
        {
            var lookupCommand = new Lookup("") { Object = ObjectName };
            var lookupResponse = Client!.Execute(lookupCommand);
            // The date is stamped before the result is checked, so a failed read here still counts
            // as today's lookup.
            LookupSettings.Lookup.LastLookupDate = DateTime.Now.Date;

            var lookupResult = lookupResponse.Results![0];
            LookupXDocument =
                new XDocument(new object[] { lookupResult.Data! });

            // Remove fields from the lookup
            foreach (var fieldName in LookupSettings.FieldsToExclude)
            {
                // Only the ID element is removed, so the Field element stays in the document but
                // no longer matches //Field/ID in GenerateSelectFields. The name is inserted into
                // the XPath unescaped, so a quote in it breaks the expression.
                var searchString = $"//Field[ID = '{fieldName}']/ID";
                var lookupItem = LookupXDocument.XPathSelectElement(searchString);
                lookupItem?.Remove();
            }

            // Written back on every lookup, so fields excluded after a failed query stay out of
            // later runs.
            LookupSettings.Lookup.Xml =
                EncryptionHelper.Encrypt(LookupXDocument.ToString());
        }

        /// <summary>
        /// Gets an array of select queries
        /// </summary>
        /// <returns>An array of select queries</returns>
        protected virtual ISelect[] GenerateSelectQuery(List<string> selectFields)
        {
            var selectBuilder = new SelectBuilder();
            return selectBuilder.Fields(selectFields.ToArray()).GetFields();
        }

        /// <summary>
        /// Gets a list of select fields
        /// </summary>
        /// <returns>A select object to search</returns>
        protected virtual List<string> GenerateSelectFields()
        {
            var fields = LookupXDocument!.XPathSelectElements("//Field/ID").Select(e => e.Value)
                .ToList();

            if (LookupSettings.RelationshipFields.Any())
                fields.AddRange(LookupSettings.RelationshipFields);

            return fields;
        }

        /// <summary>
        /// Gets a series of filter expressions based upon the original 
        /// <see cref="QuaberiaSageIntacctFilter"/>, the <see cref="ExportType"/> and
        /// the working dates.
        /// </summary>
        /// <returns>A query abstract</returns>
        protected virtual IFilter GenerateFilter()
        {
            // With ExportType All, no date filter is used. No custom items means no filter, one
            // item is used as it stands, and several items are combined by the filter's own
            // operator.
            if (ExportType == ExportType.All && QuaberiaSageIntacctFilter.FilterItems.Count == 0)
                return null;

            if (ExportType == ExportType.All && QuaberiaSageIntacctFilter.FilterItems.Count == 1)
                return QuaberiaSageIntacctFilter.FilterItems[0].ConvertToFilter();

            if (ExportType == ExportType.All && QuaberiaSageIntacctFilter.FilterItems.Count > 0)
                return QuaberiaSageIntacctFilter.ConvertToAbstractOperator();

            // The date bound comes from the working dates, not the settings, and GenerateFilter
            // runs before any record is read. At this point that is the setting converted to UTC.
            IFilter dateFilter = null;
            if (ExportType == ExportType.New)
            {
                dateFilter = new Filter(CreatedDateFieldName).SetGreaterThanOrEqualTo(
                    WorkingCreatedSince.ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture) ?? "");
            }
            else if (ExportType == ExportType.Modified)
            {
                dateFilter = new Filter("WHENMODIFIED").SetGreaterThanOrEqualTo(
                    WorkingModifiedSince.ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture) ?? "");
            }

            if (QuaberiaSageIntacctFilter.FilterItems.Count == 0)
                return dateFilter;

            var filters = new List<IFilter>(
                QuaberiaSageIntacctFilter.FilterItems.Select(f => f.ConvertToFilter()));

            // With Or, the custom items are ORed together and then ANDed with the date filter, so
            // the date bound always applies.
            if (QuaberiaSageIntacctFilter.Operator == OperatorType.Or)
            {
                var orFilter = new OrOperator(filters);
                return new AndOperator(new List<IFilter> { dateFilter, orFilter });
            }

            // With And, the date filter is put first among the ANDed items.
            filters.Insert(0, dateFilter);
            return new AndOperator(filters);
        }

        /// <summary>
        /// Executes a detailed call after a query or read by query returns keys to the records
        /// </summary>
        /// <param name="result">The query or read by query result</param>
        /// <returns>A detailed list of XElements</returns>
        protected virtual List<XElement> ExecuteDetailed(Result result)
        {
            // RECORDNO must be present and an integer in every query row. Otherwise the
            // null-forgiving Value throws and the whole page fails.
            var readCommand = new Read(null!)
            {
                ObjectName = ObjectName,
                Keys = result.Data!.Select(datum => datum.GetInt("RECORDNO")!.Value).ToList()
            };
            var readResult = Client!.Execute(readCommand);
            return readResult.Results![0].Data!;
        }

        /// <summary>
        /// Executes a query to Sage Intacct
        /// </summary>
        /// <param name="query">A QueryFunction</param>
        /// <returns>A result object</returns>
        protected virtual Result ExecuteQuery(QueryFunction query)
        {
            var response = Client!.Execute(query);
            return response.Results![0];
        }

        /// <summary>
        /// Gets a query command to execute against Sage Intacct
        /// </summary>
        /// <param name="select">An object containing the fields to select</param>
        /// <param name="filter">An object containing the filters to apply</param>
        /// <returns>A QueryFunction</returns>
        protected virtual QueryFunction GenerateQuery(
            ISelect[] select, IFilter filter, int? offset = null)
        {
            var query = new QueryFunction(null!)
            {
                FromObject = ObjectName,
                SelectFields = select,
                Filter = filter,
                PageSize = PageSize,
                Offset = offset ?? null
            };
            return query;
        }

        /// <summary>
        /// Allows you to change the record prior to export
        /// </summary>
        /// <param name="record">The XML to modify</param>
        protected virtual void ProcessRecord(XElement record)
        {
        }

        /// <summary>
        /// Adds the relationship fields of the original record to the record
        /// </summary>
        /// <param name="record">The XML to modify</param>
        protected virtual void HandleRelationshipFields(
            XElement record, List<XElement> originalData, int index)
        {
            foreach (var field in LookupSettings.RelationshipFields)
            {
                try
                {
                    // originalData and the detailed records are paired by index, which assumes the
                    // read returns records in the same order and number as the query page. An
                    // index out of range is caught and logged.
                    var element = originalData[index].Element(field);
                    if (element != null)
                    {
                        // Appends after the last child. This throws if the record has no child
                        // elements.
                        record.Elements().Last().AddAfterSelf(element);
                    }
                }
                catch
                {
                    Parent.Log.Warning(
                        $"Unable to add the relationship field {field} to {FriendlyTypeName}"
                        + $" {record.Element("RECORDID") ?? record.Element("RECORDNO")}.");
                }
            }
        }

        /// <summary>
        /// Allows you to mark what fields are custom fields. This will allow the truth
        /// record tasks to handle them.
        /// </summary>
        /// <param name="record">The XML to modify</param>
        protected virtual void HandleCustomFieldAssignment(XElement record)
        {
            // loop all elements and set custom attribute
            foreach (var element in record.Elements())
            {
                var lookup = LookupXDocument!.XPathSelectElement(
                    $"//Field[ID = '{element.Name}']");
                if (lookup is null)
                    continue;

                // ISCUSTOM is only set when the lookup field says true. A missing or false value
                // leaves the element unmarked.
                if (lookup.GetBool("ISCUSTOM") is not null)
                {
                    if (lookup.GetBool("ISCUSTOM")!.Value)
                    {
                        element.Add(IsCustomXAttribute);
                    }
                }
            }
        }


        /// <summary>
        /// An Xml attribute to identify whether a field is a Custom field or not.
        /// </summary>
        protected XAttribute IsCustomXAttribute => new XAttribute("ISCUSTOM", true);

        protected string GetFieldNameFromErrorMsg(string errorMsg)
        {
            string result = "";

            // Assuming the error message format is "The provided field is not supported for querying entity {object} => {filedname} [Support ID: {id}]"
            string fieldIndicator = "=&gt; ";
            string supportIDIndicator = "[";

            // Check if the message contains the expected indicators
            if (errorMsg.Contains("The provided field is not supported for querying entity") &&
                errorMsg.Contains(fieldIndicator) &&
                errorMsg.Contains(supportIDIndicator))
            {
                // Find the position after "=> "
                int fieldStartPos = errorMsg.IndexOf(fieldIndicator) + fieldIndicator.Length;

                // Extract the substring after "=> "
                string fieldString = errorMsg.Substring(fieldStartPos);

                // Find the position right before " [Support ID"
                result = fieldString.Substring(0, fieldString.IndexOf(supportIDIndicator) - 1);
            }

            return result;
        }

        /// <summary>
        /// Task overridden run function
        /// </summary>
        protected override QuaberiaObject RunSageIntacctInternal()
        {
            Parent.Progress.Update(0);
            var outFilePath = (string)OutputFile;

            // The working dates start in UTC here, are raised as records are read, and become the
            // next run's CreatedSince and ModifiedSince.
            WorkingCreatedSince = TimeZoneInfo.ConvertTimeToUtc(CreatedSince, TimeZoneInfo.Local);
            WorkingModifiedSince = TimeZoneInfo.ConvertTimeToUtc(ModifiedSince, TimeZoneInfo.Local);

            OutputXDocument = InitializeXDocument();

            using FileStream stream = new FileStream(outFilePath, FileMode.Create, FileAccess.Write);

            HandleLookup();
            var selectFields = GenerateSelectFields();
            var selectQuery = GenerateSelectQuery(selectFields);
            var filter = GenerateFilter();

            // query count
            var queryCountCommand = GenerateQuery(selectQuery, filter);
            Result? countResult = null;
            try
            {
                countResult = ExecuteQuery(queryCountCommand);
            }
            catch (AggregateException ex)
            {
                // The SDK wraps failures in AggregateException. Only unsupported-field errors are
                // recovered from.
                if (ex.InnerException is not null)
                {
                    if (ex.InnerException is Intacct.SDK.Exceptions.ResultException resultEx)
                    {
                        // Every unsupported field reported is dropped and remembered for future
                        // lookups, then the query is retried once. A second failure propagates.
                        for (int i = 0; i < resultEx.Errors.Count; i++)
                        {
                            var error = resultEx.Errors[i];
                            if (error.Contains("The provided field is not supported for querying entity") &&
                                error.Contains("=&gt;") &&
                                error.Contains("[Support ID:"))
                            {
                                string fieldName = GetFieldNameFromErrorMsg(error);

                                //add the errored fields to the list to disable.
                                LookupSettings.FieldsToExclude.Add(fieldName);

                                // remove field and try again.
                                selectFields.Remove(fieldName);
                            }
                        }
                        selectQuery = null;
                        selectQuery = GenerateSelectQuery(selectFields);
                        queryCountCommand = GenerateQuery(selectQuery, filter);
                        countResult = ExecuteQuery(queryCountCommand);
                    }
                    else
                    {
                        throw;
                    }
                }
                else
                {
                    throw;
                }
            }
            catch
            {
                throw;
            }
            

            // read by query
            var counter = 0;
            int limit;
            
            // The first query result doubles as the first page: TotalCount sets the loop limit,
            // and its Data is processed before any further page is fetched.
            InCount = limit = countResult.TotalCount;
            while (counter < limit)
            {
                if (Parent.Progress.Cancelled)
                    break;

                // Kept apart from records, because detailed reads replace records while
                // relationship fields come only from the query rows.
                var originalRecords = countResult.Data!;
                var records = countResult.Data!;
                if (ExportDetailed)
                {
                    records = ExecuteDetailed(countResult);
                }

                for (var i = 0; i < records.Count; i++)
                {
                    var record = records[i];

                    if (Parent.Progress.Cancelled)
                        break;

                    try
                    {
                        // handle relationship fields
                        if (ExportDetailed)
                        {
                            if (LookupSettings.RelationshipFields.Any())
                            {
                                HandleRelationshipFields(record, originalRecords, i);
                            }
                        }
                        
                        // handle external ids
                        var recordId = record.GetString(IdFieldName);
                        // The external id is added only when the truth store already links this
                        // internal id for this task's parent.
                        if (!string.IsNullOrEmpty(recordId) && RunTime.Truth.RecordExistsWithInternalId(
                            TruthRecordTypeName, recordId, Parent.Id))
                        {
                            record.CheckElement(
                                "EXTERNALID",
                                RunTime.Truth.GetExternalId(
                                    TruthRecordTypeName, recordId, Parent.Id), true);
                        }

                        // handle custom fields
                        HandleCustomFieldAssignment(record);

                        // do whatever taks wants to do
                        ProcessRecord(record);
                        // Runs after ProcessRecord, so an override must keep the date fields. A
                        // parse failure drops the record through the catch below.
                        HandleWorkingDates(record);
                        OutputXDocument.Root!.Add(record);
                        OutCount++;
                    }
                    catch (Exception ex)
                    {
                        Parent.Log.Warning(
                            $"The {FriendlyTypeName} could not be serialized.", ex);
                    }
                    finally
                    {
                        // Progress is a percentage of TotalCount. Example: record 25 of 200 gives
                        // (25 / 200) * 100 = 12.5, which is truncated to 12.
                        Parent.Progress.Update(
                            (int)(((float)++counter / (float)limit) * 100f));
                    }
                }

                // rebuild query
                queryCountCommand = GenerateQuery(selectQuery, filter, counter);
                countResult = ExecuteQuery(queryCountCommand);
                if (countResult.Data == null || countResult.Data.Count == 0)
                    break;
            }
            
            // Saved only after all pages, so a cancelled run still writes the records gathered so
            // far. The file is created at the start and stays empty if a query throws.
            OutputXDocument.Save(stream);

            // increment created since and modified since to prevent duplication
            CreatedSince = WorkingCreatedSince.AddSeconds(1).ToLocalTime();
            ModifiedSince = WorkingModifiedSince.AddSeconds(1).ToLocalTime();

            LastResult = Parent.Progress.Cancelled
                ? ResultCode.Cancelled
                : OutCount == 0 ? ResultCode.SuccessNoData : ResultCode.Success;

            return OutputFile.ToTaskReturnFile();
        }

        #endregion Task Methods
    }
}
