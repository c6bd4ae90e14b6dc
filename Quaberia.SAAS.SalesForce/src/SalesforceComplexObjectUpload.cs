/*
 * Imports a serialized collection of Salesforce records through the REST sobjects endpoint,
 * inserting, updating or upserting each root record and then, recursively, its related child
 * records. RunInternal reads the input file and, if a failed run left ResumeIndexes, narrows the
 * work to those records. It then pre-validates (moving invalid records to the failed set),
 * prefetches lookup Ids in bulk, and processes each record before writing the success and fail
 * files. The lookup, describe and warning caches are rebuilt at the start of RunInternal and the
 * first two are nulled at its end, so the private helpers only work inside a run. An exception
 * whose message contains REQUEST_LIMIT_EXCEEDED passes through every per-record handler, aborting
 * the run and recording resume indexes; other errors are attached to the offending record and
 * logged.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using Quaberia.SAAS.SalesForce.Objects.ComplexObjects;
using Error = Quaberia.SAAS.SalesForce.Objects.ComplexObjectsV2.Error;
using System.ComponentModel;
using Quaberia.Core.Objects;
using Quaberia.Common.Serialization;
using System.IO;
using File = System.IO.File;
using Quaberia.Core.Interfaces;
using System.Xml;
using System.Collections.Generic;
using Quaberia.SAAS.SalesForce.Objects;
using System.Net;
using Quaberia.SAAS.SalesForce.Helpers;
using Newtonsoft.Json.Linq;
using Quaberia.Core.Extensions;
using Quaberia.Core.Attributes;

namespace Quaberia.SAAS.SalesForce
{
    [Serializable]
    [HelpLinkAttribute("salesforce/import-complex-records.html")]
    public class SalesforceComplexObjectUpload : SalesforceOAuthBase
    {
        #region Private Properties
        /// <summary>
        /// Maps lookup criteria to the record Id they resolved to, including null or empty results,
        /// so a miss is not queried again. GetBulkLookupData fills it in bulk, PerformLookup adds
        /// entries on demand, and CreateRecord rewrites matching entries after an insert.
        /// </summary>
        private Dictionary<LookupCriteria, string> _lookupCache;
        /// <summary>
        /// Describe results per object type name; a null value marks a type whose describe call
        /// failed, so GetObjectDescription throws for it without calling Salesforce again.
        /// </summary>
        private Dictionary<string, DescribeObjectResponse> _objectDescriptionCache;
        /// <summary>
        /// Keeps the missing-key warning to one log entry per run instead of one per record.
        /// </summary>
        private bool _keyWarningLogged;
        /// <summary>
        /// Field warnings already logged in this run; each distinct warning text is written once no
        /// matter how many records produce it.
        /// </summary>
        private HashSet<string> _fieldWarningsLogged;
        /// <summary>
        /// Error name given to validation failures, both in PreValidate and in CheckRequiredFields
        /// during processing.
        /// </summary>
        private const string PreValidation = "PreValidation";
        /// <summary>
        /// Any exception whose message contains this code is rethrown from every per-record catch,
        /// so hitting the API limit stops the whole run instead of failing each remaining record in
        /// turn.
        /// </summary>
        private const string ApiLimitErrorCode = "REQUEST_LIMIT_EXCEEDED";
        #endregion

        #region Display Properties

        [Category("Salesforce Settings")]
        [DisplayName("Input File")]
        [Description("The file containing the records to import to Salesforce.")]
        public QuaberiaObject InputFile { get; set; }

        [Category("Salesforce Settings")]
        [DisplayName("Success File")]
        [Description("The file to save successfully imported records to.")]
        public QuaberiaObject SuccessFile { get; set; }

        [Category("Salesforce Settings")]
        [DisplayName("Fail File")]
        [Description("The file to save failed imports to.")]
        public QuaberiaObject FailFile { get; set; }

        /// <summary>
        /// Default operation for root records that carry no OperationType of their own; child
        /// records do not fall back to it (see ProcessSalesforceObject).
        /// </summary>
        [Category("Salesforce Settings")]
        [DisplayName("Operation Type")]
        [Description("The operation to perform against Salesforce. Choose insert to create new records, update to modify existing records or upsert to do both.")]
        public ComplexUploadOperationTypeEnum OperationType { get; set; }

        /// <summary>
        /// Positions in the input file's Objects list of records still unprocessed when a run
        /// failed. RunInternal fills it in its outer catch and sets it to null after a run that
        /// connects and finishes its loop.
        /// </summary>
        [Browsable(false)]
        public List<int> ResumeIndexes { get; set; } = new List<int>();
        #endregion

        #region Constructor
        /// <summary>
        /// Defaults to upsert and to fixed success and fail file names; the input file has no
        /// default name.
        /// </summary>
        public SalesforceComplexObjectUpload()
        {
            this.Name = "Salesforce Complex Object Import";
            this.InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            this.SuccessFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "salesforce_upload_complex_object_success.xml");
            this.FailFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "salesforce_upload_complex_object_fail.xml");
            this.OperationType = ComplexUploadOperationTypeEnum.Upsert;
        }
        #endregion

        /// <summary>
        /// Returns the success file. Failures do not propagate: they set LastResult to Fail, and
        /// the success and fail files are still written with whatever was processed.
        /// </summary>
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);

            // Counts records handled by the main loop, whatever their outcome; on failure it is
            // also the position in recordsToBeProcessed from which the resume indexes are taken.
            double currentProgress = 0;

            // Fresh caches per run, so describes and lookups from an earlier run, possibly against
            // changed data, are not reused.
            this._lookupCache = new Dictionary<LookupCriteria, string>();
            this._objectDescriptionCache = new Dictionary<string, DescribeObjectResponse>();
            this._keyWarningLogged = false;
            this._fieldWarningsLogged = new HashSet<string>();

            // The string forms of the file settings are used as file system paths by FileInfo and
            // File.Exists below.
            string inputFile = (string)InputFile;
            string successFile = (string)SuccessFile;
            string failFile = (string)FailFile;

            SalesforceObjectCollection salesforceObjects;
            using (Stream stream = InputFile.OpenRead("Input File"))
            {
                salesforceObjects = SerializeStreamHelper.Deserialize<SalesforceObjectCollection>(stream);
            }

            // The output collections copy Type and Key from the input so each written file
            // describes the same object type and key field.
            SalesforceObjectCollection successfulSalesforceObjects = new SalesforceObjectCollection()
            {
                Type = salesforceObjects.Type,
                Key = salesforceObjects.Key
            };
            SalesforceObjectCollection failedSalesforceObjects = new SalesforceObjectCollection
            {
                Type = salesforceObjects.Type,
                Key = salesforceObjects.Key
            };
            // A separate list so pre-validation can remove records without disturbing
            // salesforceObjects, whose positions the resume indexes refer to.
            SalesforceObjectCollection recordsToBeProcessed = new SalesforceObjectCollection()
            {
                Type = salesforceObjects.Type,
                Key = salesforceObjects.Key
            };
            recordsToBeProcessed.Objects.AddRange(salesforceObjects.Objects);

            try
            {
                // InCount is the size of the whole input even when only a remainder is resumed.
                InCount = recordsToBeProcessed.Objects.Count;
                if (Connect())
                {
                    // Resuming needs the task to allow it and a non-empty index list left by a
                    // failed run; otherwise every record is processed.
                    if (CanResume && ResumeIndexes != null && ResumeIndexes.Count > 0)
                    {
                        FileInfo inputFileInfo = new FileInfo(inputFile);
                        // A file written after the last run may have its records at different
                        // positions, so the saved indexes cannot be trusted.
                        if (inputFileInfo.LastWriteTime > LastRan)
                        {
                            log.Info("The input file has been modified since the previous failed run. Running the upload in it's entirety.");
                        }
                        else if (ResumeIndexes.Max() >= salesforceObjects.Objects.Count)
                        {
                            // An index at or beyond the current record count means the file no
                            // longer matches the saved indexes.
                            log.Info("One or more of the record indexes to resume uploading is invalid. Running the upload in it's entirety.");
                        }
                        else
                        {
                            log.Info($"Resuming the upload from the previous failed run. There are {ResumeIndexes.Count} record(s) left to process out of {InCount}.");
                            // Only the remaining records are processed, in the order the indexes
                            // were saved.
                            recordsToBeProcessed.Objects = new List<SalesforceObject>();
                            foreach (int i in ResumeIndexes)
                            {
                                recordsToBeProcessed.Objects.Add(salesforceObjects.Objects[i]);
                            }

                            // Results of the earlier run are loaded so the resumed run appends to
                            // them; a missing file leaves that collection empty.
                            if (File.Exists(successFile))
                            {
                                using (Stream stream = SuccessFile.OpenRead("Success File"))
                                {
                                    successfulSalesforceObjects = SerializeStreamHelper.Deserialize<SalesforceObjectCollection>(stream);
                                }
                            }

                            if (File.Exists(failFile))
                            {
                                using (Stream stream = FailFile.OpenRead("Fail File"))
                                {
                                    failedSalesforceObjects = SerializeStreamHelper.Deserialize<SalesforceObjectCollection>(stream);
                                }
                            }
                        }
                    }

                    // Pre-validation runs before any API write, so records with structural or type
                    // errors never reach Salesforce and are already in the failed set.
                    PreValidate(recordsToBeProcessed, failedSalesforceObjects);

                    // Must run after PreValidate: it reads key fields and lookup criteria that
                    // validation has normalised, for example by stripping type prefixes.
                    GetBulkLookupData(recordsToBeProcessed);

                    foreach (SalesforceObject salesforceObject in recordsToBeProcessed.Objects)
                    {
                        if (progress.Cancelled)
                        {
                            break;
                        }

                        try
                        {
                            // A null parent Id and parent operation mark a root record, which
                            // makes it fall back to the OperationType property.
                            if (ProcessSalesforceObject(salesforceObject, recordsToBeProcessed.Type, recordsToBeProcessed.Key, null, null))
                            {
                                successfulSalesforceObjects.Objects.Add(salesforceObject);
                            }
                            else
                            {
                                failedSalesforceObjects.Objects.Add(salesforceObject);
                            }
                        }
                        catch (Exception ex)
                        {
                            // Sent on to the outer catch, which fails the run and records which
                            // records are left.
                            if (ex.Message.Contains(ApiLimitErrorCode))
                            {
                                throw;
                            }

                            LogError(salesforceObject, recordsToBeProcessed.Type, recordsToBeProcessed.Key, ex);
                            failedSalesforceObjects.Objects.Add(salesforceObject);
                        }

                        // Progress is a percentage of the records in this run; for example after 3
                        // of 4 records it is 3 / 4 * 100 = 75.
                        currentProgress++;
                        progress.Update((int)((double)currentProgress / recordsToBeProcessed.Objects.Count * 100));
                    }

                    // Cancellation is reported as its own result, and the resume list is cleared
                    // in both cases because the loop finished without an exception.
                    LastResult = progress.Cancelled ? ResultCode.Cancelled : ResultCode.Success;
                    ResumeIndexes = null;
                }
                else
                {
                    LastResult = ResultCode.Fail;
                }
            }
            catch (Exception e)
            {
                log.Error(e);
                LastResult = ResultCode.Fail;

                // The remaining positions are mapped back to the input list. For example, with 5
                // records to process and a failure on the third (currentProgress 2), the records
                // at positions 2, 3 and 4 are looked up with IndexOf in salesforceObjects.
                ResumeIndexes = new List<int>();
                for (int i = (int)currentProgress; i < recordsToBeProcessed.Objects.Count; i++)
                {
                    ResumeIndexes.Add(salesforceObjects.Objects.IndexOf(recordsToBeProcessed.Objects[i]));
                }
            }

            // Released here; any helper that reads these caches must be called inside RunInternal
            // after they are created.
            _lookupCache = null;
            _objectDescriptionCache = null;

            // Both files are written on every path, including failure and cancellation, so a later
            // resumed run can reload them.
            using (Stream stream = SuccessFile.OpenWrite("Success File", false, null, true))
            using (Stream fail = FailFile.OpenWrite("Fail File", false, null, true))
            {
                SerializeStreamHelper.Serialize(stream, successfulSalesforceObjects);
                SerializeStreamHelper.Serialize(fail, failedSalesforceObjects);
            }

            // OutCount and ErrorCount include records carried over from an earlier run when
            // resuming.
            OutCount = successfulSalesforceObjects.Objects.Count;
            ErrorCount = failedSalesforceObjects.Objects.Count;

            progress.Complete();

            return SuccessFile.ToTaskReturnFile();
        }

        /// <summary>
        /// Throws if the root collection has no Type, which the outer catch turns into a failed
        /// run. Invalid records are moved to the failed collection and removed at the current
        /// position, so the next record slides into index i and i only advances on a valid record.
        /// A cancellation stops the loop and leaves the unchecked records in the list.
        /// </summary>
        private void PreValidate(SalesforceObjectCollection salesforceObjects, SalesforceObjectCollection failedSalesforceObjects)
        {
            if (string.IsNullOrEmpty(salesforceObjects.Type))
            {
                throw new Exception("A Type must be specified for the root SalesforceObjects collection");
            }

            int i = 0;
            while (!Parent.Progress.Cancelled && i < salesforceObjects.Objects.Count)
            {
                SalesforceObject salesforceObject = salesforceObjects.Objects[i];
                if (ValidateSalesforceObject(salesforceObject, salesforceObjects.Type, salesforceObjects.Key))
                {
                    i++;
                    continue;
                }

                failedSalesforceObjects.Objects.Add(salesforceObject);
                salesforceObjects.Objects.RemoveAt(i);
            }
        }

        /// <summary>
        /// Validates the record's fields, then each relationship and its child record recursively
        /// with topLevel false so children may use {ParentId}. It keeps going after an error so all
        /// problems are logged, returning false if any check failed.
        /// </summary>
        private bool ValidateSalesforceObject(SalesforceObject record, string type, string key, bool topLevel = true)
        {
            bool valid = ValidateFieldCollection(record, type, key, topLevel);

            if (record.Relationships != null)
            {
                // Fetched once per record; a relationship is accepted only when its Type is the
                // childSObject of one of the parent object's child relationships.
                DescribeObjectResponse parentObjectDescription = GetObjectDescription(type);

                foreach (Relationship relationship in record.Relationships)
                {
                    if (string.IsNullOrEmpty(relationship.Type))
                    {
                        LogError(record, type, key, $"Each relationship must have a Type specified", PreValidation);
                        valid = false;
                        continue;
                    }

                    if (parentObjectDescription.childRelationShips.FirstOrDefault(r => r.childSObject == relationship.Type) == null)
                    {
                        LogError(record, type, key, $"There is no relationship between objects of type {type} and {relationship.Type}", PreValidation);
                        valid = false;
                        continue;
                    }

                    if (!ValidateSalesforceObject(relationship.SalesforceObject, relationship.Type, relationship.Key, false))
                    {
                        valid = false;
                    }
                }
            }

            return valid;
        }

        /// <summary>
        /// Checks every field against the object's describe and also rewrites fields in place:
        /// over-long text is trimmed per TrimType, picklist fields get ApiName set, and trim or
        /// picklist settings are cleared on fields they don't apply to. Returns false if any field
        /// fails.
        /// </summary>
        private bool ValidateFieldCollection(SalesforceObject record, string type, string key, bool topLevel)
        {
            bool valid = true;

            DescribeObjectResponse objectDescription = GetObjectDescription(type);

            // A record has a usable key when it has an Id field or a field named after the
            // collection key; without either, matching to existing records is impossible and a
            // single warning is logged.
            if (!_keyWarningLogged)
            {
                if (!record.Fields.Any(f => f.Name == "Id"))
                {
                    if (string.IsNullOrEmpty(key) || !record.Fields.Any(f => f.Name == key))
                    {
                        Parent.Log.Warning($"No key field is provided for one or more records, matching to existing records will not work in these cases");
                        _keyWarningLogged = true;
                    }
                }
            }

            foreach (Field field in record.Fields)
            {
                bool picklist = false;
                bool trimmable = false;

                // Looked up before the name check, so a field with an empty name is also reported
                // as not existing on the object.
                FieldDefinition fieldDescription = objectDescription.fields.FirstOrDefault(f => f.name == field.Name);

                if (string.IsNullOrEmpty(field.Name))
                {
                    LogError(record, type, key, $"Each field must have the name specified", PreValidation);
                    valid = false;
                }

                if (fieldDescription == null)
                {
                    LogError(record, type, key, $"The {type} object does not contain a field called '{field.Name}'", PreValidation);
                    valid = false;
                }
                else if (field.Value != null && !field.Value.Contains("{ParentId}"))
                {
                    // Values containing {ParentId} skip type checks, since their final value only
                    // exists after the parent is saved.
                    switch (fieldDescription.type)
                    {
                        case "boolean":
                            if (field.Value != "true" && field.Value != "false")
                            {
                                LogError(record, type, key, $"The value for the {field.Name} field is invalid, expected 'true' or 'false'", PreValidation);
                                valid = false;
                            }
                            break;

                        case "textarea":
                        case "string":
                            trimmable = true;
                            // With a maximum length of 10 and the 12-character value ABCDEFGHIJKL,
                            // TrimLeft keeps the last 10 (CDEFGHIJKL), TrimRight keeps the first
                            // 10 (ABCDEFGHIJ), and NotValid logs an error and leaves the value
                            // unchanged.
                            if (field.Value.Length > fieldDescription.length)
                            {
                                switch (field.TrimType)
                                {
                                    case Field.TrimTypeEnum.NotValid:
                                        LogError(record, type, key, $"The value for the {field.Name} field is invalid, the maximum length is {fieldDescription.length}", PreValidation);
                                        valid = false;
                                        break;

                                    case Field.TrimTypeEnum.TrimLeft:
                                        field.Value = field.Value.Substring(field.Value.Length - fieldDescription.length);
                                        break;

                                    case Field.TrimTypeEnum.TrimRight:
                                        field.Value = field.Value.Substring(0, fieldDescription.length);
                                        break;
                                }
                            }
                            break;

                        case "picklist":
                            picklist = true;
                            // NotValid means no match type was given, so matching falls back to
                            // the API name.
                            if (field.PicklistMatchType == Field.PicklistMatchTypeEnum.NotValid)
                            {
                                field.PicklistMatchType = Field.PicklistMatchTypeEnum.ApiName;
                            }

                            // MatchCase null counts as true, giving an ordinal case-sensitive
                            // compare; false uses OrdinalIgnoreCase. Value compares with the
                            // entry's label, ApiName and the default with its value, and the two
                            // combined types try both in the named order.
                            Func<PicklistValue, bool> picklistPredicate = null;
                            switch (field.PicklistMatchType)
                            {
                                case Field.PicklistMatchTypeEnum.Value:
                                    picklistPredicate = pv => pv.label.Equals(field.Value, field.MatchCase ?? true ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase);
                                    break;
                                case Field.PicklistMatchTypeEnum.ApiNameThenValue:
                                    picklistPredicate = pv => pv.value.Equals(field.Value, field.MatchCase ?? true ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase) ||
                                                              pv.label.Equals(field.Value, field.MatchCase ?? true ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase);
                                    break;
                                case Field.PicklistMatchTypeEnum.ValueThenApiName:
                                    picklistPredicate = pv => pv.label.Equals(field.Value, field.MatchCase ?? true ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase) ||
                                                              pv.value.Equals(field.Value, field.MatchCase ?? true ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase);
                                    break;
                                default:
                                    picklistPredicate = pv => pv.value.Equals(field.Value, field.MatchCase ?? true ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase);
                                    break;
                            }

                            // The first matching entry wins; its value is stored on the field as
                            // ApiName.
                            PicklistValue pickListValue = fieldDescription.picklistValues.FirstOrDefault(picklistPredicate);
                            if (pickListValue == null)
                            {
                                LogError(record, type, key, $"The value for the {field.Name} field is invalid, it does not appear among the picklist's values", PreValidation);
                                valid = false;
                                break;
                            }

                            field.ApiName = pickListValue.value;
                            break;

                        case "percent":
                        case "double":
                        case "currency":
                            // double.TryParse with no culture argument uses the current culture,
                            // so the accepted decimal separator depends on the machine's settings.
                            if (!double.TryParse(field.Value, out _))
                            {
                                LogError(record, type, key, $"The value for the {field.Name} field is invalid, it is not a valid number", PreValidation);
                                valid = false;
                            }
                            break;

                        case "date":
                            // An exact four-digit year, two-digit month and two-digit day
                            // separated by hyphens are required; any other layout, or extra time
                            // text, fails.
                            if (!DateTime.TryParseExact(field.Value, "yyyy-MM-dd", new System.Globalization.CultureInfo("en-GB"), System.Globalization.DateTimeStyles.None, out _))
                            {
                                LogError(record, type, key, $"The value for the {field.Name} field is invalid, expected a date in yyyy-MM-dd format", PreValidation);
                                valid = false;
                            }
                            break;

                        case "dateTime":
                            // Exact format: the time must carry exactly three fractional-second
                            // digits and the trailing Z.
                            if (!DateTime.TryParseExact(field.Value, "yyyy-MM-ddTHH:mm:ss.fffZ", new System.Globalization.CultureInfo("en-GB"), System.Globalization.DateTimeStyles.None, out _))
                            {
                                LogError(record, type, key, $"The value for the {field.Name} field is invalid, expected a date in yyyy-MM-ddTHH:mm:ss.fffZ format", PreValidation);
                                valid = false;
                            }
                            break;

                        case "int":
                            // Parsed as long, so integers outside the Int32 range still pass this
                            // check.
                            if (!long.TryParse(field.Value, out _))
                            {
                                LogError(record, type, key, $"The value for the {field.Name} field is invalid, expected an integer", PreValidation);
                                valid = false;
                            }
                            break;
                    }
                }
                else if (!(field is LookupField) && field.Value == null && !fieldDescription.nillable)
                {
                    // Only non-lookup fields are checked here, since a lookup with no value gets
                    // one later from its criteria.
                    LogError(record, type, key, $"The value for the {field.Name} field is invalid, no value was provided but the field cannot be set to null", PreValidation);
                    valid = false;
                }

                if (!picklist)
                {
                    //These attributes don't apply to this field type, don't let them be serialized.
                    field.PicklistMatchType = Field.PicklistMatchTypeEnum.NotValid;
                    field.ApiName = null;
                }

                if (!trimmable)
                {
                    //These attributes don't apply to this field type, don't let them be serialized.
                    field.TrimType = Field.TrimTypeEnum.NotValid;
                }

                // At the root there is no parent Id to substitute, so a {ParentId} placeholder
                // there could never be resolved.
                if (topLevel && field.Value != null && field.Value.Contains("{ParentId}"))
                {
                    LogError(record, type, key, $"The ParentId variable cannot be used for the '{field.Name}' field because it is at the root level", PreValidation);
                    valid = false;
                }

                // A lookup field that already has a value is used as given, so its criteria are
                // not checked.
                if (field is LookupField && string.IsNullOrEmpty(field.Value))
                {
                    LookupField lookup = field as LookupField;

                    if (!ValidateLookupField(record, type, key, lookup))
                    {
                        valid = false;
                    }
                }
            }

            return valid;
        }

        /// <summary>
        /// Returns false on any problem. An Index lookup without a non-negative LookupIndex returns
        /// at once; otherwise all checks run. A Select or criteria field name prefixed with the
        /// criteria type is shortened in place, so with Type Account, Account.Name becomes Name.
        /// Nested lookups without a value are validated recursively.
        /// </summary>
        private bool ValidateLookupField(SalesforceObject record, string type, string key, LookupField field)
        {
            bool valid = true;

            if (field.Criteria == null)
            {
                LogError(record, type, key, $"No Criteria was provided for the {field.Name} LookupField", PreValidation);
                valid = false;
            }
            else if (string.IsNullOrEmpty(field.Criteria.Type))
            {
                LogError(record, type, key, $"No Type was provided for the Criteria on the {field.Name} LookupField", PreValidation);
                valid = false;
            }
            else if (field.Criteria.Fields.Count == 0)
            {
                LogError(record, type, key, $"No Fields were provided for the Criteria on the {field.Name} LookupField", PreValidation);
                valid = false;
            }
            else
            {
                if (field.Criteria.LookupType == LookupCriteria.LookupTypeEnum.Index && !field.Criteria.LookupIndex.HasValue)
                {
                    LogError(record, type, key, $"A lookup by index was specified but no index was provided on the {field.Name} LookupField. When using the LookupType of Index, you must specify the LookupIndex entry to use", PreValidation);
                    valid = false;
                    return valid;
                }

                if (field.Criteria.LookupType == LookupCriteria.LookupTypeEnum.Index && field.Criteria.LookupIndex < 0)
                {
                    LogError(record, type, key, $"A lookup by index was specified but a negative index was provided on the {field.Name} LookupField. When using the LookupType of Index, you must specify an index of 0 or higher", PreValidation);
                    valid = false;
                    return valid;
                }

                // Select is optional; when set it must name a field, possibly a dotted path, on
                // the criteria's object.
                if (!string.IsNullOrEmpty(field.Criteria.Select))
                {
                    if (field.Criteria.Select.StartsWith(field.Criteria.Type + "."))
                    {
                        field.Criteria.Select = field.Criteria.Select.Substring(field.Criteria.Select.IndexOf('.') + 1);
                    }

                    if (!FieldExists(field.Criteria.Select, GetObjectDescription(field.Criteria.Type)))
                    {
                        LogError(record, type, key, $"The Select field {field.Criteria.Select} in the {field.Name} LookupField is not valid, the field does not exist in on the {field.Criteria.Type} object", PreValidation);
                        valid = false;
                    }
                }

                foreach (Field field2 in field.Criteria.Fields)
                {
                    // A nested lookup with no value is validated through its own criteria instead
                    // of by name.
                    if (field2 is LookupField && string.IsNullOrEmpty(field2.Value))
                    {
                        if (!ValidateLookupField(record, type, key, field2 as LookupField))
                        {
                            valid = false;
                        }

                        continue;
                    }

                    // A null value is rejected, but an empty string is accepted as a criteria
                    // value.
                    if (string.IsNullOrEmpty(field2.Name) || field2.Value == null)
                    {
                        LogError(record, type, key, $"Each criteria field in the {field.Name} LookupField must have a name and value", PreValidation);
                        valid = false;
                        continue;
                    }

                    if (field2.Name.StartsWith(field.Criteria.Type + "."))
                    {
                        field2.Name = field2.Name.Substring(field2.Name.IndexOf('.') + 1);
                    }

                    if (!FieldExists(field2.Name, GetObjectDescription(field.Criteria.Type)))
                    {
                        LogError(record, type, key, $"The criteria field {field2.Name} in the {field.Name} LookupField is not valid, the field does not exist in on the {field.Criteria.Type} object", PreValidation);
                        valid = false;
                    }
                }
            }

            return valid;
        }

        /// <summary>
        /// Resolves plain or dotted names. A name without a dot must be a field on the object. For
        /// a dotted name, a leading __r segment becomes __c, and if that names a field, the result
        /// is only whether it is a reference; the rest of the path is not checked. Otherwise the
        /// segment is treated as an object and followed through its segment-plus-Id reference
        /// field. For example Account.Name on Contact: Contact has no Account field, Account is
        /// described, AccountId must be a reference on Contact, then Name is checked on Account.
        /// </summary>
        private bool FieldExists(string fieldName, DescribeObjectResponse parentObjectDescription)
        {
            if (!fieldName.Contains("."))
            {
                return parentObjectDescription.fields.FirstOrDefault(f => f.name == fieldName) != null;
            }

            string currentFieldOrObject = fieldName.Substring(0, fieldName.IndexOf('.'));
            if (currentFieldOrObject.EndsWith("__r"))
                currentFieldOrObject = currentFieldOrObject.Substring(0, currentFieldOrObject.Length - 3) + "__c";

            string remainingFieldOrObject = fieldName.Substring(fieldName.IndexOf('.') + 1);

            FieldDefinition field = parentObjectDescription.fields.FirstOrDefault(f => f.name == currentFieldOrObject);
            if (field != null)
            {
                return field.type == "reference";
            }

            DescribeObjectResponse lookupObjectDescription;
            try
            {
                // Any describe failure means the path cannot be resolved; GetObjectDescription
                // also caches the failure, so repeating the name later fails at once.
                lookupObjectDescription = GetObjectDescription(currentFieldOrObject);
            }
            catch
            {
                return false;
            }

            string referenceFieldName = currentFieldOrObject + "Id";
            field = parentObjectDescription.fields.FirstOrDefault(f => f.name == referenceFieldName);
            if (field != null && field.type == "reference")
            {
                return FieldExists(remainingFieldOrObject, lookupObjectDescription);
            }

            // An object segment with no matching "<segment>Id" reference field cannot be followed.
            return false;
        }

        /// <summary>
        /// Used both to decide whether a failed lookup is fatal and to find fields a new record
        /// must supply.
        /// </summary>
        private bool IsRequiredField(FieldDefinition field)
        {
            return !field.nillable &&
                   !field.defaultedOnCreate &&
                   !field.autoNumber &&
                   !field.deprecatedAndHidden &&
                   (field.createable || field.updateable);
        }

        /// <summary>
        /// Processes one record and, if it was saved, its children. The operation is resolved
        /// first, then fields and lookups, then insert or update depending on whether the record
        /// exists. Returns false on any failure of this record; child failures are logged on the
        /// child and do not change the result.
        /// </summary>
        private bool ProcessSalesforceObject(SalesforceObject salesforceObject, string type, string key, string parentId, ComplexUploadOperationTypeEnum? parentOperationType)
        {
            // Captured before the default is applied, so children inherit only an operation set
            // explicitly on their parent; otherwise they default to Upsert, not to the
            // OperationType property.
            ComplexUploadOperationTypeEnum? recordOperationType = salesforceObject.OperationType;

            if (salesforceObject.OperationType == null)
            {
                if (parentId == null)
                {
                    salesforceObject.SetOperationType(OperationType);
                }
                else if (parentOperationType != null)
                {
                    salesforceObject.SetOperationType(parentOperationType.Value);
                }
                else
                {
                    salesforceObject.SetOperationType(ComplexUploadOperationTypeEnum.Upsert);
                }
            }

            string parentRecordId = null;

            bool success;
            try
            {
                // Substitutes {ParentId} and resolves lookup fields; a failure here, such as a
                // required lookup finding nothing, fails the record before any write.
                ProcessFieldCollection(salesforceObject.Fields, type, parentId, salesforceObject.OperationType.Value);
                success = true;
            }
            catch (Exception ex)
            {
                if (ex.Message.Contains(ApiLimitErrorCode))
                {
                    throw;
                }

                LogError(salesforceObject, type, key, ex);
                success = false;
            }

            if (success)
            {
                try
                {
                    // Besides deciding the branch, RecordExists may insert an Id field, which
                    // UpdateRecord then uses as the target.
                    if (RecordExists(salesforceObject, type, key, salesforceObject.OperationType.Value))
                    {
                        // Insert over an existing record and update of a missing one are both
                        // failures; upsert goes either way.
                        if (salesforceObject.OperationType == ComplexUploadOperationTypeEnum.Insert)
                        {
                            LogError(salesforceObject, type, key, $"The operation type is set to insert, but the {type} already exists in Salesforce.");
                            success = false;
                        }
                        else
                        {
                            parentRecordId = UpdateRecord(salesforceObject, type, key);
                        }
                    }
                    else
                    {
                        if (salesforceObject.OperationType == ComplexUploadOperationTypeEnum.Update)
                        {
                            LogError(salesforceObject, type, key, $"The operation type is set to update, but the {type} does not exist in Salesforce.");
                            success = false;
                        }
                        else
                        {
                            // Required fields are checked only when creating, since an update may
                            // leave existing values unchanged.
                            if (CheckRequiredFields(salesforceObject, type, key))
                            {
                                parentRecordId = CreateRecord(salesforceObject, type, key);
                            }
                            else
                            {
                                LogError(salesforceObject, type, key, $"Unable to create the {type}, one or more required fields are not specified.");
                                success = false;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    if (ex.Message.Contains(ApiLimitErrorCode))
                    {
                        throw;
                    }

                    LogError(salesforceObject, type, key, ex);
                    success = false;
                }
            }

            // Children need the parent's Id for {ParentId}, so they run only when this record was
            // saved and produced one.
            if (success && salesforceObject.Relationships != null && parentRecordId != null)
            {
                foreach (Relationship relationship in salesforceObject.Relationships)
                {
                    try
                    {
                        ProcessSalesforceObject(relationship.SalesforceObject, relationship.Type, relationship.Key, parentRecordId, recordOperationType);
                    }
                    catch (Exception ex)
                    {
                        if (ex.Message.Contains(ApiLimitErrorCode))
                        {
                            throw;
                        }

                        LogError(relationship.SalesforceObject, relationship.Type, relationship.Key, ex);
                    }
                }
            }

            return success;
        }

        /// <summary>
        /// Replaces {ParentId} in the field values, then handles lookup fields grouped by name. In
        /// each group, the first field that already has a value ends the search; otherwise criteria
        /// are tried in order (nested lookups first, recursively) until one returns an Id. A
        /// required group that finds nothing throws, and valueless duplicates are dropped.
        /// </summary>
        private void ProcessFieldCollection(List<Field> fields, string type, string parentId, ComplexUploadOperationTypeEnum operationType)
        {
            if (!string.IsNullOrEmpty(parentId))
            {
                foreach (Field field in fields.Where(f => f.Value != null && f.Value.Contains("{ParentId}")))
                {
                    field.Value = field.Value.Replace("{ParentId}", parentId);
                }
            }

            List<LookupField> fieldsToRemove = new List<LookupField>();

            // For example, two AccountId lookups where the first criteria find nothing and the
            // second find a record: the second gets the Id, the first stays empty and is removed
            // because the group has two members.
            foreach (IGrouping<string, LookupField> lookupFieldGroup in fields.Where(f => f is LookupField).Select(f => f as LookupField).GroupBy(f => f.Name))
            {
                foreach (LookupField lookupField in lookupFieldGroup)
                {
                    if (!string.IsNullOrEmpty(lookupField.Value))
                    {
                        break;
                    }

                    // Nested criteria are resolved first so the query below uses concrete values,
                    // and the parent Id is passed down for placeholders inside them.
                    ProcessFieldCollection(lookupField.Criteria.Fields, lookupField.Criteria.Type, parentId, operationType);

                    lookupField.Value = PerformLookup(lookupField.Criteria, operationType, type);

                    if (!string.IsNullOrEmpty(lookupField.Value))
                    {
                        break;
                    }
                }

                // The Id field is exempt. First requires the group's name to be in the describe,
                // which pre-validation has checked.
                if (lookupFieldGroup.Key != "Id" && IsRequiredField(GetObjectDescription(type).fields.First(f => f.name == lookupFieldGroup.Key)))
                {
                    if (!lookupFieldGroup.Any(f => !string.IsNullOrEmpty(f.Value)))
                    {
                        IEnumerable<string> lookupFailures = lookupFieldGroup.Select(f => "no " + f.Criteria.Type + " was found where " +
                                                                                          f.Criteria.ToWhereClause(GetObjectDescription(f.Criteria.Type).fields));
                        throw new Exception(lookupFieldGroup.Key + " is a required field, but the lookup failed because " + string.Join(", and ", lookupFailures));
                    }
                }

                //All but one of these existed as independent fields on the record because we use the first value found in the CSV
                //in the lookups, but then remove duplicates before upload. 
                if (lookupFieldGroup.Count() > 1)
                {
                    // If every lookup in a multi-member group is empty, all of them are removed,
                    // while a lone empty lookup stays on the record.
                    fieldsToRemove.AddRange(lookupFieldGroup.Where(f => string.IsNullOrEmpty(f.Value)));
                }
            }

            // Applied after every group has been handled.
            fieldsToRemove.ForEach(f => fields.Remove(f));
        }

        /// <summary>
        /// Returns true when the record should be treated as existing. A lookup key with a value
        /// counts as existing without a query. A plain key is queried through the cache: an Id that
        /// finds nothing throws, and another key that finds a record gets that Id added as the
        /// first field. A missing or empty key returns false, leading to a create.
        /// </summary>
        private bool RecordExists(SalesforceObject salesforceObject, string type, string keyFieldName, ComplexUploadOperationTypeEnum operationType)
        {
            Field keyField = GetKeyFieldWithValue(salesforceObject, keyFieldName);

            if (keyField != null && !string.IsNullOrEmpty(keyField.Value))
            {
                if (keyField is LookupField)
                {
                    return true;
                }

                LookupCriteria lookupCriteria = new LookupCriteria
                {
                    Type = type,
                    Fields = new List<Field> { keyField }
                };

                string recordId = PerformLookup(lookupCriteria, operationType, type);

                if (keyField.Name == "Id")
                {
                    if (string.IsNullOrEmpty(recordId))
                    {
                        throw new Exception($"No {type} exists with Id {keyField.Value}. If you intended to create a new {type}, do not specify an Id.");
                    }

                    return true;
                }

                if (!string.IsNullOrEmpty(recordId))
                {
                    salesforceObject.Fields.Insert(0, new Field { Name = "Id", Value = recordId });
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// A non-empty Id wins; otherwise the field named after the collection key is returned even
        /// if its value is empty, and callers check that.
        /// </summary>
        private Field GetKeyFieldWithValue(SalesforceObject salesforceObject, string keyFieldName)
        {
            Field keyField = salesforceObject.Fields.FirstOrDefault(f => f.Name == "Id" && !string.IsNullOrEmpty(f.Value));
            if (keyField == null && !string.IsNullOrEmpty(keyFieldName))
            {
                keyField = salesforceObject.Fields.FirstOrDefault(f => f.Name == keyFieldName);
            }

            return keyField;
        }

        /// <summary>
        /// Failed lookups are cached too, so a criteria that found nothing is not queried again
        /// unless CreateRecord or ProcessLookupResults updates its entry.
        /// </summary>
        private string PerformLookup(LookupCriteria lookupCriteria, ComplexUploadOperationTypeEnum operationType, string type)
        {
            //Avoid querying the same result over and over again.
            if (_lookupCache.ContainsKey(lookupCriteria))
            {
                return _lookupCache[lookupCriteria];
            }

            string recordId = lookupCriteria.GetRecordId(_connection, GetObjectDescription(lookupCriteria.Type).fields, operationType, type);
            _lookupCache.Add(lookupCriteria, recordId);

            return recordId;
        }

        /// <summary>
        /// Prefetches Ids in two passes. First, the root records' key values (Id when no key is
        /// set), taken only from plain Field instances, are resolved in one LookupRecords call.
        /// Then lookup criteria are grouped by target type, and a group is fetched in bulk only if
        /// every criteria in it has exactly one field, all with the same name as the first's, no
        /// {ParentId} value and no Like matching.
        /// </summary>
        private void GetBulkLookupData(SalesforceObjectCollection salesforceObjects)
        {
            if (salesforceObjects.Objects.Count > 0)
            {
                string keyField = string.IsNullOrEmpty(salesforceObjects.Key) ? "Id" : salesforceObjects.Key;
                List<FieldDefinition> parentObjectFields = GetObjectDescription(salesforceObjects.Type).fields;
                // The exact type check leaves out LookupField keys, whose values are not known
                // yet.
                List<string> keyFieldValues = salesforceObjects.Objects.Select(record =>
                        new { record, key = record.Fields.FirstOrDefault(f => f.Name == keyField) }).Where(c => c.key != null && c.key.GetType() == typeof(Field))
                                                                   .Select(c => c.key.Value).ToList();

                Dictionary<string, string> keyValues = SalesforceHelper.LookupRecords(_connection, salesforceObjects.Type, keyField, keyFieldValues, parentObjectFields);
                ProcessLookupResults(keyValues, salesforceObjects.Type, keyField);
            }

            foreach (IGrouping<string, LookupCriteria> lookupTypeGroup in salesforceObjects.GetLookupFields().GroupBy(f => f.Criteria.Type, f => f.Criteria))
            {
                List<FieldDefinition> objectFields = GetObjectDescription(lookupTypeGroup.Key).fields;
                string keyField = lookupTypeGroup.First().Fields[0].Name;

                if (lookupTypeGroup.All(c => c.Fields.Count == 1 &&
                                             c.Fields[0].Name == keyField &&
                                             c.Fields[0].Value != "{ParentId}" &&
                                            (!(c.Fields[0] is LookupField) || ((LookupField)c.Fields[0]).LookupFieldType != LookupField.LookupFieldTypeEnum.Like || c.Fields[0] as LookupField == null)))
                {
                    // Null values are skipped; other groups and criteria not fetched here are
                    // resolved one at a time by PerformLookup.
                    List<string> keyValues = lookupTypeGroup.Where(c => c.Fields[0].Value != null).Select(c => c.Fields[0].Value).ToList();
                    Dictionary<string, string> lookupCacheLinkages = SalesforceHelper.LookupRecords(_connection, lookupTypeGroup.Key, keyField, keyValues, objectFields);
                    ProcessLookupResults(lookupCacheLinkages, lookupTypeGroup.Key, keyField);
                }
            }
        }

        /// <summary>
        /// Each result becomes a one-field criteria (keyField equal to the result key) mapped to
        /// the returned Id, replacing any earlier entry. PerformLookup hits these entries only when
        /// its criteria compare equal as dictionary keys.
        /// </summary>
        private void ProcessLookupResults(Dictionary<string, string> results, string type, string keyField)
        {
            foreach (KeyValuePair<string, string> result in results)
            {
                LookupCriteria criteria = new LookupCriteria
                {
                    Type = type,
                    Fields = new List<Field>
                    {
                        new Field
                        {
                            Name=keyField,
                            Value=result.Key,
                        }
                    }
                };

                if (_lookupCache.ContainsKey(criteria))
                {
                    _lookupCache[criteria] = result.Value;
                }
                else
                {
                    _lookupCache.Add(criteria, result.Value);
                }
            }
        }

        /// <summary>
        /// Every missing required field is logged, not just the first. A lookup field counts as
        /// supplied even when empty, because ProcessFieldCollection has already rejected failed
        /// required lookups.
        /// </summary>
        private bool CheckRequiredFields(SalesforceObject record, string type, string key)
        {
            bool valid = true;
            foreach (FieldDefinition requiredField in GetObjectDescription(type).fields.Where(f => IsRequiredField(f)))
            {
                Field field = record.Fields.FirstOrDefault(f => f.Name == requiredField.name);
                if (field == null || (string.IsNullOrEmpty(field.Value) && !(field is LookupField)))
                {
                    LogError(record, type, key, $"{requiredField.name} is a required field for the {type} object, you must provide a value or use a lookup", PreValidation);
                    valid = false;
                    continue;
                }
            }

            return valid;
        }

        /// <summary>
        /// POSTs the record as XML; WriteTo's last argument is true here and false in UpdateRecord.
        /// The returned Id is put first in the record's fields. Cache entries for this type that
        /// select Id (or nothing) and whose every field equals the record's value then get the new
        /// Id, so later lookups in the run find it instead of a cached miss.
        /// </summary>
        private string CreateRecord(SalesforceObject record, string type, string key)
        {
            WebRequest request = WebRequest.Create($"{_connection.InstanceUrl}/services/data/v{_connection.ApiVersion}/sobjects/{type}");
            request.Method = "POST";
            request.Headers.Add("Authorization", "OAuth " + _connection.AccessToken);
            request.ContentType = "application/xml";

            List<string> fieldWarnings;
            using (Stream stream = request.GetRequestStream())
            {
                using (StreamWriter writer = new StreamWriter(stream))
                {
                    using (XmlTextWriter xtw = new XmlTextWriter(writer))
                    {
                        xtw.WriteStartDocument();
                        fieldWarnings = record.WriteTo(xtw, GetObjectDescription(type).fields, type, true);
                        xtw.WriteEndDocument();
                    }
                }
            }

            LogFieldWarnings(fieldWarnings);

            WebResponse response = null;
            try
            {
                // GetResponse throws WebException for an error status; the catch hands the error
                // body to ProcessResponse, which throws an exception carrying the Salesforce error
                // codes.
                response = request.GetResponse();
                string recordId = ProcessResponse(response, record, "insert", type, key);
                record.Fields.Insert(0, new Field { Name = "Id", Value = recordId });

                List<LookupCriteria> lookupsForType = _lookupCache.Keys.Where(l => l.Type == type && (l.Select == "Id" || string.IsNullOrEmpty(l.Select))).ToList();
                for (int i = 0; i < lookupsForType.Count(); i++)
                {
                    bool match = true;
                    foreach (Field lookupField in lookupsForType[i].Fields)
                    {
                        Field recordField = record.Fields.FirstOrDefault(f => f.Name == lookupField.Name);

                        if (recordField == null || recordField.Value != lookupField.Value)
                        {
                            match = false;
                            break;
                        }
                    }

                    if (match)
                    {
                        _lookupCache[lookupsForType[i]] = recordId;
                    }
                }

                return recordId;
            }
            catch (WebException ex)
            {
                ProcessResponse(ex.Response, record, "insert", type, key);
                throw;
            }
            finally
            {
                response?.Dispose();
            }
        }

        /// <summary>
        /// PATCHes the record to its Id, which was given in the input or added by RecordExists. The
        /// success response body is not read; the Id sent is returned for the children.
        /// </summary>
        private string UpdateRecord(SalesforceObject record, string type, string key)
        {
            string recordId = record.GetIdFieldValue("Id");

            WebRequest request = WebRequest.Create($"{_connection.InstanceUrl}/services/data/v{_connection.ApiVersion}/sobjects/{type}/{recordId}");
            request.Method = "PATCH";
            request.Headers.Add("Authorization", "OAuth " + _connection.AccessToken);
            request.ContentType = "application/xml";

            List<string> fieldWarnings;
            using (Stream stream = request.GetRequestStream())
            {
                using (StreamWriter writer = new StreamWriter(stream))
                {
                    using (XmlTextWriter xtw = new XmlTextWriter(writer))
                    {
                        xtw.WriteStartDocument();
                        fieldWarnings = record.WriteTo(xtw, GetObjectDescription(type).fields, type, false);
                        xtw.WriteEndDocument();
                    }
                }
            }

            LogFieldWarnings(fieldWarnings);

            WebResponse response = null;
            try
            {
                response = request.GetResponse();
                return recordId;
            }
            catch (WebException ex)
            {
                ProcessResponse(ex.Response, record, "update", type, key);
                throw;
            }
            finally
            {
                response?.Dispose();
            }
        }

        /// <summary>
        /// Parses the response body as JSON. An object with success true yields its id. An array is
        /// read as a list of errors, for example errorCode X, message Y and fields A and B give X -
        /// Y - Fields: A, B, joined into one message. Any other body becomes the message itself.
        /// The API limit check in the callers relies on the error code appearing in this message.
        /// </summary>
        private string ProcessResponse(WebResponse webResponse, SalesforceObject record, string operationType, string type, string key)
        {
            string recordId = null;
            string exceptionMessage = null;
            string responseDetails = null;

            try
            {
                using (Stream readStream = webResponse.GetResponseStream())
                {
                    using (StreamReader stmRdr = new StreamReader(readStream))
                    {
                        responseDetails = stmRdr.ReadToEnd();

                        JToken responseJson = JToken.Parse(responseDetails);

                        bool success = false;
                        if (responseJson is JObject)
                        {
                            // A missing success property counts as false.
                            success = (bool)(responseJson["success"] ?? false);
                        }

                        if (success)
                        {
                            recordId = (string)responseJson["id"];
                        }
                        else if (responseJson is JArray failObject)
                        {
                            List<string> errormessages = new List<string>();
                            foreach (JToken error in failObject)
                            {
                                List<string> fields = new List<string>();
                                if (error["fields"] != null)
                                {
                                    foreach (JToken field in error["fields"])
                                    {
                                        fields.Add(((JValue)field).Value.ToString());
                                    }
                                }

                                string message = (string)error["errorCode"] + " - " + (string)error["message"];
                                if (fields.Count > 0)
                                {
                                    message += " - Fields: " + string.Join(", ", fields);
                                }

                                errormessages.Add(message);
                            }

                            exceptionMessage = $"Failed to " + operationType + " " + GetFriendlyRecordIdentifier(record, type, key) + ", the following error(s) occurred: " + string.Join(", ", errormessages);
                        }
                        else
                        {
                            exceptionMessage = responseDetails;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Reading or parsing problems are wrapped with the raw body so the log shows what
                // Salesforce returned.
                throw new Exception($"Failed to parse the response from Salesforce: {responseDetails}. See inner exception for more details.", ex);
            }

            // Thrown outside the try so the error text is not rewrapped as a parse failure.
            if (exceptionMessage != null)
            {
                throw new Exception(exceptionMessage);
            }

            return recordId;
        }

        private void LogFieldWarnings(List<string> warnings)
        {
            foreach (string warning in warnings)
            {
                if (!_fieldWarningsLogged.Contains(warning))
                {
                    Parent.Log.Warning(warning);
                    _fieldWarningsLogged.Add(warning);
                }
            }
        }

        /// <summary>
        /// The first failure for a type rethrows the original exception; later calls for that type
        /// throw a general message without contacting Salesforce.
        /// </summary>
        private DescribeObjectResponse GetObjectDescription(string type)
        {
            if (_objectDescriptionCache.ContainsKey(type))
            {
                if (_objectDescriptionCache[type] != null)
                {
                    return _objectDescriptionCache[type];
                }

                throw new Exception($"Failed to get the description of the '{type}' object, please make sure this object exists in Salesforce.");
            }

            try
            {
                DescribeObjectResponse objectDescription = SalesforceHelper.DescribeObject(_connection, type);
                _objectDescriptionCache.Add(type, objectDescription);

                return objectDescription;
            }
            catch (Exception)
            {
                _objectDescriptionCache.Add(type, null);
                throw;
            }
        }

        /// <summary>
        /// Gives text such as Account with Name 'Acme', or just the type when the record has no key
        /// field.
        /// </summary>
        private string GetFriendlyRecordIdentifier(SalesforceObject record, string type, string key)
        {
            Field keyValue = GetKeyFieldWithValue(record, key);
            if (keyValue != null)
            {
                return $"{type} with {keyValue.Name} '{keyValue.Value}'";
            }

            return type;
        }

        /// <summary>
        /// Adds the error to the record's own Errors and also writes it to the parent log with the
        /// record's identifier.
        /// </summary>
        private void LogError(SalesforceObject record, string type, string key, string error, string name = "Error")
        {
            record.Errors.Add(new Error(name, error));
            Parent.Log.Error($"Error uploading {GetFriendlyRecordIdentifier(record, type, key)}: {error}");
        }

        /// <summary>
        /// Stores only the message on the record but passes the whole exception to the log.
        /// </summary>
        private void LogError(SalesforceObject record, string type, string key, Exception ex, string name = "Error")
        {
            record.Errors.Add(new Error(name, ex.Message));
            Parent.Log.Error($"Error uploading {GetFriendlyRecordIdentifier(record, type, key)}", ex);
        }
    }
}
