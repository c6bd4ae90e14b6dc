/*
 * Exports records from a Workbooks API endpoint into an XML file, paging through results sorted by
 * id and serializing each record as a WorkbooksRecord under a root element opened for the
 * endpoint. Settings are first checked and copied into private fields (limit, columns, filter
 * arrays), then the relationship settings are cloned and pruned of invalid entries. For each
 * exported record, every remaining relationship is queried using lookup values taken from that
 * record, and the results are attached, recursing into nested relationships. The newest created_at
 * and updated_at values seen are held as working watermarks and written back to FilterSettings
 * only after an uncancelled run with no new record errors, so the next incremental export starts
 * from them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Objects;
using Quaberia.SAAS.Workbooks.Enums;
using Quaberia.SAAS.Workbooks.Extensions;
using Quaberia.SAAS.Workbooks.Objects;
using Quaberia.SAAS.Workbooks.TypeConverters;

namespace Quaberia.SAAS.Workbooks.Tasks
{
    [Task("Export Records", "Workflow")]
    [HelpLink("workbooks/export-records.html")]
    public class WorkbooksExportTask : WorkbooksBaseTask
    {
        #region Fields

        /// <summary>
        /// Column names copied from Columns by IsValid; when null or empty, no column selection is
        /// sent and the API returns its default columns.
        /// </summary>
        private List<string> _columns;
        /// <summary>
        /// Filter field names, comparisons and values are built together from FilterSettings in
        /// IsValid. They are sent as three index-aligned arrays, and only when all three are
        /// non-empty.
        /// </summary>
        private List<string> _fields;
        private List<string> _comparisons;
        private List<string> _values;
        /// <summary>
        /// Running maxima of the local created/updated times seen in this run, seeded from
        /// FilterSettings and only raised, never lowered.
        /// </summary>
        private DateTime _workingCreatedSince;
        private DateTime _workingUpdatedSince;
        /// <summary>
        /// Page size. IsValid sets it from a static Limit, and RunWorkbooksInternal falls back to
        /// 100 when it still has no value. It is also reused as the page size for relationship
        /// lookups.
        /// </summary>
        private int? _limit;
        /// <summary>
        /// Validated clones of Relationships, built by BuildRelationships. Invalid entries are
        /// removed from this list, never from the user's Relationships setting.
        /// </summary>
        private List<RelationshipSetting> _relationships;

        #endregion Fields

        #region Properties

        [Category("Export Settings")]
        [DisplayName("Columns")]
        [Description("Optionally filter the columns returned from the Workbooks API. For API reference, login to Workbooks and navigate to Configuration -> Automation -> API Reference")]
        public QuaberiaObject Columns { get; set; } = new QuaberiaObject(QuaberiaObjectType.ListValue);

        [Category("Export Settings")]
        [DisplayName("Endpoint")]
        [Description("The name of the endpoint you would like to retrieve data from. For example, 'crm/organisations', to get Workbooks organisations.")]
        public QuaberiaObject Endpoint { get; set; } = new QuaberiaObject(value: "crm/organisations");

        [Category("Export Settings")]
        [DisplayName("Filters")]
        [Description("Optionally filter the records returned from the Workbooks API.")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public FilterSettings FilterSettings { get; set; } = new FilterSettings();

        /// <summary>
        /// Must be a static text value that parses as an integer, or IsValid reports an error and
        /// nothing is exported.
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Limit")]
        [Description("Limit the number of records returned per page.")]
        public QuaberiaObject Limit { get; set; } = new QuaberiaObject(value: 100);

        [Category("Export Settings")]
        [DisplayName("Relationships")]
        [Description("Optionally export related records using relationships.")]
        [TypeConverter(typeof(RelationshipSettingListConverter))]
        public List<RelationshipSetting> Relationships { get; set; } = new List<RelationshipSetting>();

        [Category("File Settings")]
        [DisplayName("Output File")]
        [Description("The file to save the exported records to.")]
        public QuaberiaObject OutputFile { get; set; } = new QuaberiaObject(type: QuaberiaObjectType.FileValue, value: "workbooks_export.xml");

        #endregion Properties

        #region Constructors

        public WorkbooksExportTask()
            : base()
        {
            Name = "Export Records";
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Opens the output XML, validates settings, then pages through the endpoint. Each page
        /// request carries _start, which advances by the page size, and pageCount is recomputed
        /// from the total the API reports, so the loop stops once every page has been read or the
        /// run is cancelled. Whatever happens, the root element is closed and the output file is
        /// returned.
        /// </summary>
        protected override QuaberiaObject RunWorkbooksInternal()
        {
            // Working watermarks start from the persisted values and only move forward as records
            // are read. They are copied back at 215 only when validation passed and the run was
            // neither cancelled nor hit record errors.
            _workingCreatedSince = FilterSettings.CreatedSince;
            _workingUpdatedSince = FilterSettings.UpdatedSince;

            // The file is opened and the root element written before validation, so a run that
            // fails validation still produces an XML file with an empty root element.
            using (var stream = OutputFile.OpenWrite(OutputFile))
            {
                using (var writer = XmlWriter.Create(stream, XmlWriterSettings))
                {
                    WriteStartElement(writer, Endpoint);

                    List<string> errors;

                    if (IsValid(out errors))
                    {
                        // Relationships are pruned before any record is read, because
                        // GetRelationships iterates _relationships for each record.
                        BuildRelationships();

                        var serializer = new XmlSerializer(typeof(WorkbooksRecord));
                        // Snapshot of the error count, so that only errors raised during this run
                        // decide whether the watermarks are saved.
                        var errorsBefore = ErrorCount;
                        // Only fills in a default when nothing is stored; an integer stored
                        // earlier by IsValid on this instance is kept.
                        if (!_limit.HasValue)
                        {
                            _limit = 100;
                        }
                        int start = 0;
                        int limit = _limit.Value;
                        int total = 0;
                        // pageCount starts at 1 so the first request is always made; that
                        // response's total then sets the real number of pages.
                        for (int i = 1, pageCount = 1; i <= pageCount && !Progress.Cancelled; i++)
                        {
                            // Sorting by id ascending and advancing _start by the page size keeps
                            // pages from overlapping while the offset moves through the result
                            // set.
                            var request = new Dictionary<string, object>
                            {
                                { "_start", start },
                                { "_sort", "id" },
                                { "_dir", "ASC" },
                                { "_limit", _limit.Value.ToString() }
                            };
                            if (_columns != null && _columns.Any())
                            {
                                request.Add("_select_columns[]", _columns.ToArray());
                            }
                            if (_fields != null && _fields.Any()
                                && _comparisons != null && _comparisons.Any()
                                && _values != null && _values.Any())
                            {
                                request.Add("_ff[]", _fields.ToArray());
                                request.Add("_ft[]", _comparisons.ToArray());
                                request.Add("_fc[]", _values.ToArray());
                            }
                            // Asks the API for datetimes in a "yyyy-MM-dd HH:mm:ss" shape, which
                            // DateTime.TryParse reads for the watermark checks below.
                            request.Add("_json_output_datetime_format", "%Y-%m-%d %H:%M:%S");
                            var response = WorkbooksAPI.get(Endpoint, request, null);
                            var responseData = response.getResponse();

                            if (responseData.ContainsKey("response")
                                && responseData["response"] is Dictionary<string, object>)
                            {
                                var responseFields = (Dictionary<string, object>)responseData["response"];
                                if (responseFields.ContainsKey("total")
                                    && Int32.TryParse(responseFields["total"].ToString(), out total))
                                {
                                    InCount = total;
                                    // Rounds up to whole pages, e.g. total 250 with limit 100
                                    // gives 250 % 100 = 50, so 2 + 1 = 3 pages, while total 200
                                    // gives exactly 2. A total of 0 gives 0 pages, so the loop
                                    // ends after the first request.
                                    pageCount = InCount % limit == 0 ? InCount / limit : (InCount / limit) + 1;
                                }
                                else
                                {
                                    // Without a usable total, only this one page is read, and
                                    // InCount is set to the page size as an estimate.
                                    InCount = limit;
                                    pageCount = 1;
                                }

                            }
                            else
                            {
                                InCount = limit;
                                pageCount = 1;
                            }

                            // Every page is read here, even when the response had no parsable
                            // total.
                            var data = response.getData();
                            for (int j = 0; j < data.Count(); j++)
                            {
                                var record = data[j];
                                // Cancellation stops the rest of this page; the outer loop
                                // condition then stops further pages as well.
                                if (Progress.Cancelled)
                                {
                                    break;
                                }

                                try
                                {
                                    var recordFields = record as Dictionary<string, object>;
                                    if (recordFields != null)
                                    {
                                        // Uses the explicit conversion from a field dictionary to
                                        // WorkbooksRecord. Relationships are fetched before
                                        // serializing so that the related records are written
                                        // inside this record's XML.
                                        var wRecord = (WorkbooksRecord)recordFields;
                                        if (_relationships != null && _relationships.Any())
                                        {
                                            GetRelationships(wRecord);
                                        }

                                        serializer.Serialize(writer, wRecord);

                                        DateTime createdAt;
                                        if (recordFields.ContainsKey("created_at")
                                            && DateTime.TryParse(recordFields["created_at"].ToString(), out createdAt)
                                            && createdAt.ToLocalTime() > _workingCreatedSince)
                                        {
                                            _workingCreatedSince = createdAt.ToLocalTime();
                                        }

                                        DateTime updatedAt;
                                        if (recordFields.ContainsKey("updated_at")
                                            && DateTime.TryParse(recordFields["updated_at"].ToString(), out updatedAt)
                                            && updatedAt.ToLocalTime() > _workingUpdatedSince)
                                        {
                                            _workingUpdatedSince = updatedAt.ToLocalTime();
                                        }

                                        // Counted only for dictionary records that serialized
                                        // without throwing; other items in data are skipped
                                        // silently.
                                        OutCount++;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // A failure on one record is logged and counted, and the loop
                                    // moves on to the next record. Any counted error stops the
                                    // watermarks from being saved at the end.
                                    Log.Error(ex);
                                    ErrorCount++;
                                }
                            }

                            if (pageCount > 0)
                            {
                                // Percentage of pages done, e.g. page 2 of 4 gives 2 / 4 * 100 =
                                // 50. It is skipped when pageCount is 0, which also avoids
                                // dividing by zero.
                                Progress.Update((int)((float)i / (float)pageCount * 100f));
                            }
                            // Moves the offset by one page whether or not the page returned a full
                            // set of records.
                            start += _limit.Value;
                        }

                        if (!Progress.Cancelled && ErrorCount == errorsBefore)
                        {
                            FilterSettings.CreatedSince = _workingCreatedSince;
                            FilterSettings.UpdatedSince = _workingUpdatedSince;
                        }
                    }
                    else
                    {
                        if (errors.Count == 1)
                        {
                            Log.Error("The task settings did not pass validation: " + errors[0]);
                        }
                        else
                        {
                            Log.Error("The task settings did not pass validation:\n\n" + string.Join("\n", errors));
                        }
                    }

                    // A cancelled run reports Cancelled even if records were written; otherwise
                    // the result is Success only when at least one record was exported, so a run
                    // that fails validation ends as Fail.
                    LastResult = Progress.Cancelled ? ResultCode.Cancelled : OutCount > 0 ? ResultCode.Success : ResultCode.Fail;

                    // XmlWriter.WriteEndDocument closes every element still open, including the
                    // root written by WriteStartElement.
                    writer.WriteEndDocument();
                }
            }

            return OutputFile.ToTaskReturnFile();
        }

        /// <summary>
        /// Replaces _relationships with clones of the configured relationships, then removes
        /// invalid ones and validates their nested children. It only runs when Relationships is
        /// non-empty.
        /// </summary>
        private void BuildRelationships()
        {
            if (Relationships.Any())
            {
                _relationships = Relationships.Select(r => r.Clone()).ToList();
                for (int i = 0; i < _relationships.Count; i++)
                {
                    var relationship = _relationships[i];
                    if (!IsValidRelationship(relationship, i))
                    {
                        // IsValidRelationship removed this entry, so the next one has shifted into
                        // slot i. Stepping back means it is checked next, e.g. in [A, B, C] with B
                        // invalid, i goes from 1 back to 0 and then to 1, where C now sits.
                        i--;
                    }
                    else if (relationship.Relationships.Any())
                    {
                        BuildChildRelationships(relationship.Relationships, i);
                    }
                }
            }
        }

        /// <summary>
        /// Validates nested relationships by iterating a cloned list and removing invalid entries
        /// from the list passed in. Because the loop walks the copy, removals do not shift its
        /// index. Warnings for children name the top-level parentIndex when an endpoint is missing.
        /// </summary>
        private void BuildChildRelationships(List<RelationshipSetting> childRelationships, int parentIndex)
        {
            var clonedChildRelationships = childRelationships.Select(r => r.Clone()).ToList();
            for (int i = 0; i < clonedChildRelationships.Count; i++)
            {
                var relationship = clonedChildRelationships[i];
                if (IsValidRelationship(relationship, parentIndex, childRelationships) && relationship.Relationships.Any())
                {
                    BuildChildRelationships(relationship.Relationships, parentIndex);
                }
            }
        }

        /// <summary>
        /// Queries each top-level relationship in list order for one record, appending the results
        /// to record.Relationships.Relationships.
        /// </summary>
        private void GetRelationships(WorkbooksRecord record)
        {
            for (int i = 0; i < _relationships.Count; i++)
            {
                GetRelationship(record, _relationships[i], i);
            }
        }

        /// <summary>
        /// Fetches the related records for one relationship setting by filtering its endpoint with
        /// lookup values drawn from the given record, paging as the main export does. Each related
        /// record becomes a WorkbooksRelationship, which can itself be passed back in as the record
        /// for nested relationships. Failures are logged as warnings or errors and never thrown
        /// back to the caller.
        /// </summary>
        private void GetRelationship(WorkbooksRecord record, RelationshipSetting relationshipSetting, int index)
        {
            // A lookup whose value comes from a record field can only be resolved when that field
            // is present on the record. Otherwise the whole relationship is skipped for this
            // record, with a warning.
            if (relationshipSetting.LookupFields.Any(l => l.ValueType == LookupValueType.Field)
                && relationshipSetting.LookupFields.Where(l => l.ValueType == LookupValueType.Field).Any(l => !record.Fields.Contains(l.Value)))
            {
                var invalidLookupFields = relationshipSetting.LookupFields.Where(l => l.ValueType == LookupValueType.Field)
                    .Where(l => !record.Fields.Contains(l.Name))
                    .ToList();
                // Joins all but the last missing lookup with commas and adds the last one with
                // "and". For three lookups X, Y and Z this gives "X, Y and Z were not present",
                // and for a single lookup X it gives "X is not present".
                string fields = string.Join(", ", invalidLookupFields.Where(l => l != invalidLookupFields.Last())) ?? "";
                if (invalidLookupFields.Count > 1)
                {
                    fields += string.Format(" and {0} were not present in the Workbooks data.", invalidLookupFields.Last());
                }
                else
                {
                    fields += " is not present in the Workbooks data.";
                }
                Log.Warning(string.Format("The relationship to '{0}' was skipped because {1}", relationshipSetting.Endpoint, fields));
                return;
            }

            int start = 0;
            int limit = _limit.Value;
            int total = 0;
            int pageCount = 1;
            try
            {
                for (int i = 1; i <= pageCount && !Progress.Cancelled; i++)
                {
                    // Each lookup field supplies one entry to each of the three filter arrays: its
                    // name, its operator translated for the API, and its value resolved against
                    // the current record.
                    var request = new Dictionary<string, object>
                        {
                            { "_start", start },
                            { "_sort", "id" },
                            { "_dir", "ASC" },
                            { "_limit", limit.ToString() },
                            { "_ff[]", relationshipSetting.LookupFields.Select(l => l.Name).ToArray() },
                            { "_ft[]", relationshipSetting.LookupFields.Select(l => l.Operator.GetComparisonOperator()).ToArray() },
                            { "_fc[]", relationshipSetting.LookupFields.Select(l => l.GetLookupValue(record)).ToArray() },
                            { "_json_output_datetime_format", "%Y-%m-%d %H:%M:%S" }
                        };
                    var response = WorkbooksAPI.get(relationshipSetting.Endpoint, request, null);
                    var responseData = response.getResponse();
                    // The nested response is unwrapped here and replaces responseData for the
                    // success, total and error checks that follow.
                    if (responseData.ContainsKey("response") && responseData["response"] is Dictionary<string, object>)
                    {
                        responseData = (Dictionary<string, object>)responseData["response"];
                        bool success;
                        if (responseData.ContainsKey("success") 
                            && Boolean.TryParse(responseData["success"].ToString(), out success))
                        {
                            if (success)
                            {
                                if (responseData.ContainsKey("total")
                                    && responseData.ContainsKey("data")
                                    && Int32.TryParse(responseData["total"].ToString(), out total))
                                {
                                    // Same rounding up to whole pages as the main export, e.g. 5
                                    // related records with limit 2 give 3 pages.
                                    pageCount = total % limit == 0 ? total / limit : (total / limit) + 1;
                                }
                                else
                                {
                                    // Without both a total and data, only one page is read.
                                    pageCount = 1;
                                }

                                if (responseData.ContainsKey("data"))
                                {
                                    var data = response.getData();
                                    for (int j = 0; j < data.Count(); j++)
                                    {
                                        var relatedRecord = data[j];
                                        if (Progress.Cancelled)
                                        {
                                            break;
                                        }

                                        var relatedRecordFields = relatedRecord as Dictionary<string, object>;
                                        if (relatedRecordFields != null)
                                        {
                                            var wRelationship = new WorkbooksRelationship
                                            {
                                                Endpoint = relationshipSetting.Endpoint,
                                                Fields = ((WorkbooksRecord)relatedRecordFields).Fields
                                            };
                                            // Nested relationships are fetched for each related
                                            // record before it is attached, so the XML tree
                                            // follows the relationship nesting.
                                            if (relationshipSetting.Relationships.Any())
                                            {
                                                for (int k = 0; k < relationshipSetting.Relationships.Count; k++)
                                                {
                                                    GetRelationship(wRelationship, relationshipSetting.Relationships[k], k);
                                                }
                                            }

                                            record.Relationships.Relationships.Add(wRelationship);
                                        }
                                    }

                                    // The offset only advances when a data key was present.
                                    // Without one, pageCount is 1 and the loop ends anyway.
                                    start += _limit.Value;
                                }
                            }
                            else if (success == false 
                                && (responseData.ContainsKey("errors") && responseData["errors"] is Dictionary<string, object> 
                                || responseData.ContainsKey("failures") && responseData["failures"] is Dictionary<string, object>))
                            {
                                // For an unsuccessful response whose errors or failures are a
                                // dictionary, a nested dictionary is logged one entry at a time
                                // with its parent key, and any other value is logged whole. When
                                // both keys exist, errors takes precedence.
                                var errors = new Dictionary<string, object>();
                                if (responseData.ContainsKey("errors"))
                                {
                                    errors = (Dictionary<string, object>)responseData["errors"];
                                }
                                else if (responseData.ContainsKey("failures")) 
                                {
                                    errors = (Dictionary<string, object>)responseData["failures"];
                                }

                                foreach (var error in errors)
                                {
                                    if (error.Value is Dictionary<string, object>)
                                    {
                                        var key = error.Key;
                                        var dict = error.Value as Dictionary<string, object>;
                                        foreach (var kvp in dict)
                                        {
                                            Log.Warning(string.Format("The relationship to '{0}' was not exported: {1} - {2}", relationshipSetting.Endpoint, key, kvp));
                                        }
                                    }
                                    else
                                    {
                                        Log.Warning(string.Format("The relationship to '{0}' was not exported: {1}", relationshipSetting.Endpoint, error.Value));
                                    }
                                }
                            }
                            else if (success == false
                                && (
                                        (responseData.ContainsKey("errors") && responseData["errors"] is object[]) 
                                        || (responseData.ContainsKey("failures") && responseData["failures"] is object[])
                                   )
                            ) 
                            {
                                // Handles the case where the errors or failures arrive as an
                                // array, logging one warning per element and again preferring
                                // errors.
                                object[] errors = new object[0];
                                if (responseData.ContainsKey("errors"))
                                {
                                    errors = (object[])responseData["errors"];
                                }
                                else
                                {
                                    errors = (object[])responseData["failures"];
                                }

                                foreach (var error in errors)
                                {
                                    Log.Warning(string.Format("The relationship to '{0}' was not exported: {1}", relationshipSetting.Endpoint, error));
                                }
                            }
                            else
                            {
                                // Reached when success is false but neither error shape matched,
                                // so there is nothing structured to report.
                                Log.Warning(string.Format("The relationship to '{0}' was not exported because Quaberia was unable to parse the response from Workbooks.", relationshipSetting.Endpoint));
                            }
                        }
                        else
                        {
                            Log.Warning(string.Format("The relationship to '{0}' was not exported because Quaberia was unable to parse the response from Workbooks.", relationshipSetting.Endpoint));
                        }
                    }
                    else
                    {
                        Log.Warning(string.Format("The relationship to '{0}' was not exported because Quaberia was unable to parse the response from Workbooks.", relationshipSetting.Endpoint));
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, including a failed cast or request, ends this relationship for
                // the current record only. The caller then goes on with the remaining
                // relationships and still serializes the record.
                Log.Error(string.Format("The relationship to '{0}' failed: {1}", relationshipSetting.Endpoint, ex.Message));
            }
        }

        /// <summary>
        /// Collects every settings problem rather than stopping at the first one, and stores the
        /// parsed limit, columns and filter arrays in fields as it goes. The caller proceeds only
        /// when the returned list is empty.
        /// </summary>
        private bool IsValid(out List<string> errorMsgs)
        {
            errorMsgs = new List<string>();

            if (!Endpoint.HasValue)
            {
                errorMsgs.Add("The 'Endpoint' property must be provided.");
            }

            if (Limit.HasValue)
            {
                if (Limit.Type == QuaberiaObjectType.StaticValue)
                {
                    int limit;
                    // Relies on QuaberiaObject's conversion to string; text such as "abc" fails
                    // and adds an error instead of setting _limit.
                    if (Int32.TryParse(Limit, out limit))
                    {
                        _limit = limit;
                    }
                    else
                    {
                        errorMsgs.Add("The 'Limit' is not a valid integer.");
                    }
                }
                else
                {
                    // A Limit of any type other than a static value is rejected even if it would
                    // hold a number.
                    errorMsgs.Add("The 'Limit' property must be set to a 'Text or script' value.");
                }
            }

            if (Columns.HasValue)
            {
                if (Columns.Type == QuaberiaObjectType.ListValue)
                {
                    // Uses QuaberiaObject's conversion to a list of strings.
                    _columns = Columns;
                }
                else
                {
                    errorMsgs.Add("The 'Columns' property must be set to a 'List' value.");
                }
            }

            // Filter arrays are built when explicit filters exist or when the export type is
            // anything other than All, so a non-All export type alone can still add filters from
            // FilterSettings.
            if (FilterSettings.Filters.Any() || FilterSettings.ExportType != ExportType.All)
            {
                _fields = FilterSettings.GetFields();
                _comparisons = FilterSettings.GetComparisons();
                _values = FilterSettings.GetValues();

                if (FilterSettings.ExportType != ExportType.All)
                {
                    _workingCreatedSince = FilterSettings.CreatedSince;
                    _workingUpdatedSince = FilterSettings.UpdatedSince;
                }
            }

            return errorMsgs.Count == 0;
        }

        /// <summary>
        /// Checks that a relationship has an endpoint and at least one lookup, and that every
        /// lookup has a name. A failing relationship is removed from the given list, or from
        /// _relationships when no list is passed, and false is returned.
        /// </summary>
        private bool IsValidRelationship(RelationshipSetting relationship, int index, List<RelationshipSetting> relationships = null)
        {
            // Warnings name the endpoint when there is one and otherwise the index, e.g. "The
            // relationship at index 2 is not valid".
            string location = string.IsNullOrEmpty(relationship.Endpoint)
                ? string.Format("at index {0}", index)
                : string.Format("to '{0}'", relationship.Endpoint);

            // Both problems are reported before returning, so a relationship with no endpoint and
            // no lookups logs two warnings.
            if (string.IsNullOrEmpty(relationship.Endpoint) || relationship.LookupFields.Count == 0)
            {
                if (string.IsNullOrEmpty(relationship.Endpoint))
                {
                    Log.Warning("The relationship " + location + " is not valid so has been removed from the request. Please make sure you provide an endpoint for each relationship.");
                }

                if (relationship.LookupFields.Count == 0)
                {
                    Log.Warning("The relationship " + location + " is not valid so has been removed from the request. Please make sure you provide at least one lookup field.");
                }

                if (relationships == null)
                {
                    _relationships.Remove(relationship);
                }
                else
                {
                    relationships.Remove(relationship);
                }

                return false;
            }

            // The first lookup with an empty name removes the relationship and stops the check;
            // later lookups are not examined.
            for (int i = 0; i < relationship.LookupFields.Count; i++)
            {
                if (string.IsNullOrEmpty(relationship.LookupFields[i].Name))
                {
                    if (relationships == null)
                    {
                        _relationships.Remove(relationship);
                    }
                    else
                    {
                        relationships.Remove(relationship);
                    }

                    Log.Warning("The relationship " + location + " is not valid so has been removed from the request. Please make sure you provide a from value for each lookup.");
                    return false;
                }
            }

            return true;
        }

        #endregion Methods
    }
}
