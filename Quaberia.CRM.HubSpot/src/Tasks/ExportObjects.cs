using Quaberia.Core.Attributes;
using Quaberia.Core;
using Quaberia.Core.Objects;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Extensions;

using System;
using System.ComponentModel;
using Quaberia.CRM.HubSpot.Objects;
using System.Collections.Generic;
using Quaberia.CRM.HubSpot.Model;
using System.Linq;
using Quaberia.CRM.HubSpot.Api.Objects;
using System.Xml;
using Quaberia.CRM.HubSpot.Helpers;
using Quaberia.CRM.HubSpot.TypeConverters;
using Quaberia.CRM.HubSpot.Api;

namespace Quaberia.CRM.HubSpot.Tasks
{
    /// <summary>
    /// A Quaberia task that exports records from the specified HubSpot object within the portal.
    /// </summary>
    [Serializable]
    [Task("Export Objects", "Workflow")]
    [HelpLink("hubspot/export-objects.html")]
    public class ExportObjects : BaseHubSpotTask
    {
        private ObjectExportSettings _objectSettings;
        private XmlWriter _xmlWriter;

        /// <summary>
        /// Gets or sets the output file (XML) created by the task.
        /// </summary>
        [Category("File Settings")]
        [DisplayName("Output File")]
        [Description("The file to save the exported records to.")]
        public QuaberiaObject OutputFile { get; set; }

        /// <summary>
        /// Gets or sets the export settings.
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Records to Export")]
        [Description("Used to determine whether new, modified or all records will be exported.")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public ExportSettings ExportSettings { get; set; }

        /// <summary>
        /// Gets or sets the filtering to use when exporting records.
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Filter Groups")]
        [Description("The filtering to apply to the records. Groups are combined using OR, filters are combined using AND.")]
        [TypeConverter(typeof(FilterGroupListConverter))]
        public List<FilterGroup> FilterGroups { get; set; }

        /// <summary>
        /// Gets or sets the export settings for the object.
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Object Settings")]
        [Description("Configure the object type, properties and associations to export from HubSpot.")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public ObjectExportSettings ObjectSettings
        {
            get => _objectSettings;
            set
            {
                _objectSettings = value;
                // The setter assumes a non-null value and ties the settings back to this task.
                _objectSettings.ParentTask = this;
            }
        }

        /// <summary>
        /// Gets or sets the records to return per page.
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Page Size")]
        [Description("The number of records to download per page. The maximum is 100.")]
        public int PageSize { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExportObjects" /> class.
        /// </summary>
        public ExportObjects()
        {
            Name = "Export Objects";
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "hubspot_export_objects.xml");
            ExportSettings = new ExportSettings();
            FilterGroups = new List<FilterGroup>();
            ObjectSettings = new ObjectExportSettings();
            PageSize = 100;
        }

        /// <summary>
        /// Executes the task within the HubSpot portal.
        /// </summary>
        /// <param name="progress">The progress for the operation.</param>
        /// <param name="log">The log to write the logging to.</param>
        /// <param name="input">The input for the task to operate on.</param>
        /// <returns>The output from the task.</returns>
        protected override QuaberiaObject RunHubSpotInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            using (var inputStream = OutputFile.OpenWrite("Output File"))
            using (var xmlWriter = _xmlWriter = XmlWriter.Create(inputStream, XmlWriterSettings))
            {
                WriteStartList(xmlWriter);

                // The attribute must be written straight after the list start element, before any
                // child content.
                xmlWriter.WriteAttributeString("ObjectType", ObjectSettings.ObjectType);

                // Export all the records.
                ExportRecords(progress, log);

                // This closes the element opened by WriteStartList. It runs on cancel as well, so
                // a partial file is still well-formed XML.
                xmlWriter.WriteEndElement();
            }

            if (!progress.Cancelled)
            {
                // A cancelled run is reported as Cancelled even if some records were written.
                LastResult = OutCount > 0 ? ResultCode.Success : ResultCode.SuccessNoData;
            }
            else
            {
                LastResult = ResultCode.Cancelled;
            }

            return OutputFile.ToTaskReturnFile();
        }

        private void ExportRecords(IProgress progress, ILog log)
        {
            var filterGroups = GetFilters();
         
            // The stored dates are held in local time and converted to UTC here, so they can be
            // compared with the record timestamps. They are converted back to local time when
            // saved.
            var dateTimeCreated = ExportSettings.DateTimeCreated.ToUniversalTime();
            var dateTimeModified = ExportSettings.DateTimeModified.ToUniversalTime();

            // Determine the properties to fetch from HubSpot.
            var propertiesToFetch = ObjectSettings.Properties.GetSelectedProperties(Connection.PropertyHelper, ApiClient.Properties, ApiClient.Schemas, ObjectSettings.ObjectType);
            var objectTypeIdToFetch = ObjectTypeHelper.GetId(ObjectSettings.ObjectType, ApiClient.Schemas);

            // Determine the association IDs to fetch from HubSpot.
            var associationIdsToFetch = ObjectSettings.Associations?.Select(a => ObjectTypeHelper.GetId(a.ObjectType, ApiClient.Schemas));

            List<HubSpotObject> records = null;
            Paging pagingInformation = null;
            var recordsProcessed = 0f;

            do
            {
                if (filterGroups.Count > 0)
                {
                    // A search is required since we require filtering.
                    var searchResult = ApiClient.Objects.Search(objectTypeIdToFetch, new SearchRequest()
                    {
                        FilterGroups = filterGroups,
                        Limit = PageSize,
                        After = pagingInformation?.Next?.After,
                        Properties = propertiesToFetch.ToList()
                    });

                    records = searchResult.Results;
                    pagingInformation = searchResult.Paging;

                    // The total number of records that we will be downloading.
                    if (searchResult.Total.HasValue) InCount = searchResult.Total.Value;

                    // Fetch any associations for the records.
                    DetermineAssociations(records, ObjectSettings.Associations, objectTypeIdToFetch);
                    FetchAssociatedObjects(records, ObjectSettings.Associations);

                    if (InCount > 0)
                    {
                        // Report the progress
                        progress.Update((int)(recordsProcessed / InCount * 100));
                    }
                }
                else
                {
                    // A list can be used since we do not need to filter.
                    var listResult = ApiClient.Objects.List(objectTypeIdToFetch, PageSize, pagingInformation?.Next?.After, propertiesToFetch, null, associationIdsToFetch);

                    records = listResult.Results;
                    pagingInformation = listResult.Paging;

                    // The sum of the records could differ in this case due to any errors that may occur.
                    InCount += records.Count;

                    // Fetch any associations for the records.
                    FetchAssociatedObjects(records, ObjectSettings.Associations);
                }

                SerializeRecords(records);

                // Determine max dates.
                var maxCreatedAt = records.Max(r => r.CreatedAt);
                if (maxCreatedAt.HasValue && maxCreatedAt.Value > dateTimeCreated)
                {
                    dateTimeCreated = maxCreatedAt.Value;
                }

                var maxModifiedAt = records.Max(r => r.UpdatedAt);
                if (maxModifiedAt.HasValue && maxModifiedAt.Value > dateTimeModified)
                {
                    dateTimeModified = maxModifiedAt.Value;
                }

                recordsProcessed += records.Count;
            } while (!string.IsNullOrEmpty(pagingInformation?.Next?.After) && !progress.Cancelled);

            // The high-water marks are only saved when the run finishes. After a cancel the next
            // incremental run starts again from the old dates, so the records already written out
            // are picked up a second time rather than lost.
            if (!progress.Cancelled)
            {
                ExportSettings.DateTimeCreated = dateTimeCreated.ToLocalTime();
                ExportSettings.DateTimeModified = dateTimeModified.ToLocalTime();
            }
        }

        /// <summary>
        /// Gets the filters to use when searching for records within HubSpot.
        /// </summary>
        /// <returns>A collection of filters.</returns>
        protected virtual List<FilterGroup> GetFilters()
        {
            var result = new List<FilterGroup>();
            // With no date filter and no custom groups this returns an empty list, and the caller
            // then uses the plain list endpoint instead of search.
            if (ExportSettings.ExportType != ExportTypeEnum.All || FilterGroups.Count > 0)
            {
                // Create the filter on the date time created or modified based upon the export type.

                Filter dateTimeFilter = null;
                if (ExportSettings.ExportType != ExportTypeEnum.All)
                {
                    var propertyName = "";
                    // Some object types use the plain property name and others use the
                    // hs_-prefixed one. The plain name is tried first. If neither exists, the
                    // export fails before any request is sent.
                    if (ExportSettings.ExportType == ExportTypeEnum.Modified)
                    {
                        if (Connection.PropertyHelper.PropertyExists(ObjectSettings.ObjectType, "lastmodifieddate", ApiClient.Properties, ApiClient.Schemas))
                        {
                            propertyName = "lastmodifieddate";
                        }
                        else if (Connection.PropertyHelper.PropertyExists(ObjectSettings.ObjectType, "hs_lastmodifieddate", ApiClient.Properties, ApiClient.Schemas))
                        {
                            propertyName = "hs_lastmodifieddate";
                        }
                        else
                        {
                            throw new Exception(string.Format("Unable to determine the modified date property for the {0} object", ObjectSettings.ObjectType));
                        }
                    }
                    else
                    {
                        if (Connection.PropertyHelper.PropertyExists(ObjectSettings.ObjectType, "createdate", ApiClient.Properties, ApiClient.Schemas))
                        {
                            propertyName = "createdate";
                        }
                        else if (Connection.PropertyHelper.PropertyExists(ObjectSettings.ObjectType, "hs_createdate", ApiClient.Properties, ApiClient.Schemas))
                        {
                            propertyName = "hs_createdate";
                        }
                        else
                        {
                            throw new Exception(string.Format("Unable to determine the created date property for the {0} object", ObjectSettings.ObjectType));
                        }
                    }

                    dateTimeFilter = new Filter()
                    {
                        PropertyName = propertyName,
                        Operator = FilterOperatorEnum.GT,
                        Value = (ExportSettings.ExportType == ExportTypeEnum.Modified ? ExportSettings.DateTimeModified : ExportSettings.DateTimeCreated).ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ss.fffZ", System.Globalization.CultureInfo.InvariantCulture)
                    };
                }

                if (FilterGroups.Count > 0)
                {
                    // The user has supplied custom filter groups.
                    foreach (var filterGroup in FilterGroups)
                    {
                        // Each group is rebuilt rather than changed in place, so the date filter
                        // is never added to the user's saved FilterGroups. Adding it there would
                        // stack up one more date filter on every run.
                        var filterGroup2 = new FilterGroup();

                        foreach (var filter in filterGroup.Filters)
                        {
                            var (isValid, message) = filter.Validate();
                            if (!isValid)
                            {
                                throw new Exception("One of the filters specified within the Filter Groups setting is invalid: " + message);
                            }

                            filterGroup2.Filters.Add(filter);
                        }

                        // Groups are combined with OR, so the date filter has to be repeated in
                        // every group to restrict the whole result. Example: groups A and B become
                        // (A AND date) OR (B AND date).
                        if (dateTimeFilter != null)
                        {
                            filterGroup2.Filters.Add(dateTimeFilter);
                        }

                        result.Add(filterGroup2);
                    }
                }
                else
                {
                    // We only need to add the last date time filter.
                    result.Add(new FilterGroup()
                    {
                        Filters = new List<Filter>() { dateTimeFilter }
                    });
                }
            }

            return result;
        }

        private void DetermineAssociations(IEnumerable<HubSpotObject> objects, List<ObjectExportSettings> associationsToFetch, string objectTypeIdToFetchAssociationsFrom)
        {
            // The check uses Parent.Progress rather than the progress passed to ExportRecords. A
            // cancel seen here skips all association work for the page, and the recursive calls
            // also stop.
            if (Parent.Progress.Cancelled)
            {
                // We do not need to do further work.
                return;
            }

            // First we'll clear all the associations.
            foreach (var record in objects)
            {
                record.Associations = new List<Model.Association>();
            }

            foreach (var associationToFetch in associationsToFetch)
            {
                // Now we can determine the links to process.
                var batchRequest = new BatchReadAssociationsRequest()
                {
                    Inputs = objects.Select(o => new Api.Objects.BatchReadAssociationsRequestInput()
                    {
                        Id = o.Id.ToString(),
                    }).ToList()
                };

                var batchResult = ApiClient.Associations.BatchRead(objectTypeIdToFetchAssociationsFrom,
                    ObjectTypeHelper.GetId(associationToFetch.ObjectType, ApiClient.Schemas), batchRequest);

                // If there are any errors we will log them.
                var requestErrors = batchResult.Errors?.Where(e => e.SubCategory?.Contains("NO_ASSOCIATIONS_FOUND") != true);
                if (requestErrors != null && requestErrors.Count() > 0)
                {
                    var objectType1Name = ObjectTypeHelper.GetNamePlural(objectTypeIdToFetchAssociationsFrom, ApiClient.Schemas).ToLower();
                    var objectType2Name = ObjectTypeHelper.GetNamePlural(associationToFetch.ObjectType, ApiClient.Schemas).ToLower();
                    foreach (var requestError in requestErrors)
                    {
                        Parent.Log.Warning($"An error occurred when determining the {objectType2Name} associated with the {objectType1Name}: {requestError}");
                    }
                }

                foreach (var hsObject in objects)
                {
                    // Results are matched to records by the string form of the id. A record whose
                    // id is null gets no match and falls through to the debug log.
                    var association = batchResult.Results.FirstOrDefault(r => r.From.Id == hsObject.Id?.ToString());

                    // Although we can detect if no associations are found we should not rely solely on this
                    // as errors for a particular ID may be thrown that we will not catch. It is important that
                    // we are bullet proof in this instance.
                    if (association?.To?.Count > 0)
                    {
                        var toObjectLink = new Association()
                        {
                            ObjectType = ObjectTypeHelper.GetNamePlural(associationToFetch.ObjectType, ApiClient.Schemas),
                            AssociatedObjects = new List<AssociatedObject>()
                        };

                        // To can contain multiple labels for the association.
                        foreach (var to in association.To)
                        {
                            // One target object can carry several association labels, so it is
                            // added once per label type. The same Id can therefore appear more
                            // than once in AssociatedObjects.
                            foreach (var associationType in to.AssociationTypes)
                            {
                                toObjectLink.AssociatedObjects.Add(new AssociatedObject()
                                {
                                    Id = to.ToObjectId,
                                    Type = associationType.TypeId.ToString(),
                                });
                            }
                        }

                        // Add the association to the object.
                        hsObject.Associations.Add(toObjectLink);
                    }
                    else
                    {
                        if (RunTime.CanLog)
                        {
                            var objectType1Name = ObjectTypeHelper.GetNameSingular(objectTypeIdToFetchAssociationsFrom, ApiClient.Schemas).ToLower();
                            var objectType2Name = ObjectTypeHelper.GetNameSingular(associationToFetch.ObjectType, ApiClient.Schemas).ToLower();
                            RunTime.ActiveWorkflow.Log.Debug($"Unable to determine the {objectType2Name} associated with the {objectType1Name} '{hsObject.Id}'.");
                        }
                    }
                }
            }
        }

        private void FetchAssociatedObjects(IEnumerable<HubSpotObject> objects, List<ObjectExportSettings> associationsToFetch)
        {
            if (Parent.Progress.Cancelled)
            {
                // We do not need to do further work.
                return;
            }

            // This query is lazy. It is read again for each association type, so it always
            // reflects the current Associations of the records.
            var associations = objects.Where(o => o.Associations != null).SelectMany(o => o.Associations);
            foreach (var associationToFetch in associationsToFetch)
            {
                // Determine the type of the association as recorded within HubSpot.
                var recordTypeToFetch = ObjectTypeHelper.GetId(associationToFetch.ObjectType, ApiClient.Schemas);
                var associatedObjects = associations.Where(a => ObjectTypeHelper.AreEqual(associationToFetch.ObjectType, a.ObjectType, ApiClient.Schemas)).SelectMany(a => a.AssociatedObjects);

                // Ids are de-duplicated so that an object linked from several records, or under
                // several labels, is fetched only once per association type.
                var associatedObjectsIds = associatedObjects.Select(a => a.Id).Distinct();

                // There is a limit of 100 records that can be fetched by id at a time, so we need to ensure
                // any association fetching is paged accordingly.
                var recordsProcessed = 0;
                var newlyFetchedAssociatedObjects = new List<HubSpotObject>();

                while (recordsProcessed < associatedObjectsIds.Count())
                {
                    var request = new BatchReadObjectsRequest()
                    {
                        Inputs = associatedObjectsIds.Skip(recordsProcessed).Take(PageSize).Select(id => new ObjectId()
                        {
                            Id = id.ToString()
                        }).ToList(),
                        Properties = associationToFetch.Properties.GetSelectedProperties(Connection.PropertyHelper, ApiClient.Properties, ApiClient.Schemas, recordTypeToFetch).ToList()
                    };

                    // Now we can fetch the associated records.
                    var batchReadResult = ApiClient.Objects.BatchRead(recordTypeToFetch, request);

                    foreach (var hsObject in batchReadResult.Results)
                    {
                        // Now assign the object.
                        var associatedRecordsMatchingId = associatedObjects.Where(a => a.Id == hsObject.Id);
                        if (associatedRecordsMatchingId.Any())
                        {
                            foreach (var associatedRecordMatchingId in associatedRecordsMatchingId)
                            {
                                associatedRecordMatchingId.HubSpotObject = hsObject;
                            }

                            // The object has been assigned an association.
                            newlyFetchedAssociatedObjects.Add(hsObject);
                        }
                    }

                    // The loop moves forward by the number of ids sent, not the number returned,
                    // so ids the API leaves out cannot cause an endless loop.
                    recordsProcessed += request.Inputs.Count;
                }

                // Has the association got associations of its own?
                if (associationToFetch.Associations != null && associationToFetch.Associations.Count > 0 && newlyFetchedAssociatedObjects.Count > 0)
                {
                    DetermineAssociations(newlyFetchedAssociatedObjects, associationToFetch.Associations, recordTypeToFetch);
                    FetchAssociatedObjects(newlyFetchedAssociatedObjects, associationToFetch.Associations);
                }
            }
        }

        /// <summary>
        /// Serializes the records, writing them to the output.
        /// </summary>
        /// <param name="records">The records to serialize.</param>
        protected void SerializeRecords(IEnumerable<HubSpotObject> records)
        {
            foreach (var record in records)
            {
                // Records without an id are written without an ExternalId. The external id is
                // looked up per record by its id and Parent.Id.
                if (record.Id.HasValue) record.ExternalId = RunTime.Truth.GetExternalId(record, record.Id.ToString(), Parent.Id);

                // Write the record to the output.
                HubSpotObjectSerializer.Serialize(_xmlWriter, record);

                // OutCount decides between Success and SuccessNoData once the run ends.
                OutCount++;
            }
        }
    }
}
