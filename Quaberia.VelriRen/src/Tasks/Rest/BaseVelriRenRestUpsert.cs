/*
 * Decides for each imported record whether to insert, update or delete it, then stores its id
 * pairing and processes its related records. ProcessRecord can reject records whose externalId was
 * already processed. It matches a record through its id, the externalId mapping held in
 * RunTime.Truth, or the record's configured lookups, and picks the operation from that. Lookups
 * are turned into search request parameters: each match is validated, its value is formatted by
 * type, and the condition goes to the field, child or custom field list. Connection errors
 * propagate; other errors are logged against the record.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;
using Quaberia.Core;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.VelriRen.Objects.Rest;
using Quaberia.VelriRen.Objects.Rest.Interfaces;
using Quaberia.VelriRen.RestApiClient;

namespace Quaberia.VelriRen.Tasks.Rest
{
    public abstract class BaseVelriRenRestUpsert<T> : BaseVelriRenRestImport<T> where T : BaseVelriRenRestObject, new()
    {
        /// <summary>
        /// When true, a record whose externalId already has an entry in RunTime.Truth for this
        /// parent is logged and skipped. Records without an externalId are never treated as
        /// duplicates.
        /// </summary>
        [Category("Import Settings")]
        [DisplayName("Prevent Reprocessing")]
        [Description("Prevent the same record being processed more than once.")]
        public bool PreventReprocessing
        {
            get; set;
        }

        protected override bool ProcessRecord(T record, ref T result)
        {
            bool processedSuccessfully = false;

            // A duplicate returns false with result left as passed in, and its related records are
            // not processed.
            if(PreventReprocessing && IsDuplicate(record))
            {
                processedSuccessfully = false;
            }
            else
            {
                try
                {
                    // The parent id is taken before matching. MatchRecord may set record.id, and
                    // whichever operation runs receives this same parentId.
                    var parentId = GetParentId(record);

                    if (MatchRecord(record))
                    {
                        // check for delete flag.
                        if (record is ISupportDelete deleteRecord && deleteRecord.ShouldDelete())
                        {
                            // A delete counts as processed only when the delete call reports success.
                            processedSuccessfully = DeleteRecord(record, parentId);
                            result = record;
                        }
                        else
                        {
                            result = UpdateRecord(record, parentId);
                            // Reached only when no exception was thrown, so an update counts as
                            // success whatever it returned.
                            processedSuccessfully = true;
                        }
                    }
                    else
                    {
                        result = InsertRecord(record, parentId);
                        // Reached only when no exception was thrown, so an insert counts as
                        // success whatever it returned.
                        processedSuccessfully = true;
                    }
                }
                catch (ConnectionException)
                {
                    // ConnectionException is rethrown so a lost connection stops the import
                    // instead of being logged as a failure of this one record.
                    throw;
                }
                catch(VelriRenException cwe)
                {
                    LogError(record, cwe, "Error");
                }
                catch (Exception e)
                {
                    LogError(record, e);
                }
            }

            if (processedSuccessfully)
            {
                // The id/externalId pair is stored only when both exist, scoped by Parent.Id. This
                // lets later runs match by externalId and lets IsDuplicate detect the record.
                if (result.id.HasValue && !string.IsNullOrEmpty(result.externalId) )
                {
                    RunTime.Truth.InsertRecord(result, result.id.Value.ToString(), result.externalId, Parent.Id);
                }

                try
                {
                    // Runs only after a successful operation. Its errors are logged against result
                    // rather than record and do not change the return value.
                    ProcessRelatedRecords(record, result);
                }
                catch (ConnectionException)
                {
                    throw;
                }
                catch (VelriRenException cwe)
                {
                    LogError(result, cwe, "Error");
                }
                catch (Exception e)
                {
                    LogError(result, e);
                }
            }

            return processedSuccessfully;
        }

        /// <summary>
        /// Looks up this externalId under Parent.Id and logs the rejection itself, so callers only
        /// need to skip the record.
        /// </summary>
        protected bool IsDuplicate(T record)
        {
            if (!string.IsNullOrEmpty(record.externalId))
            {
                if (RunTime.Truth.RecordExistsWithExternalId(record, record.externalId, Parent.Id))
                {
                    LogError(record, $"The {record.GetType().GetFriendlyName()} with externalId '{record.externalId}' has already been processed.", "Prevent Reprocessing");
                    return true;
                }
            }

            return false;
        }

        protected override string GetFriendlyIdentifierFromRecord(T record)
        {
            // An externalId takes precedence over id, so a record with both is described by its
            // friendly type name plus " with external_id 'C-1'".
            var result = record.GetType().GetFriendlyName();

            if (!string.IsNullOrEmpty(record.externalId))
            {
                result += $" with external_id '{record.externalId}'";
            }
            else if (record.id.HasValue)
            {
                result += " with id " + record.id.ToString();
            }

            return result;
        }

        protected virtual bool MatchRecord(T record)
        {
            return BaseMatchRecord(record);
        }

        /// <summary>
        /// Matching uses the first source present. A record with an id matches without any call.
        /// One with an externalId consults only the RunTime.Truth mapping, never its lookups, even
        /// when no mapping is found. Only records with neither an id nor an externalId try their
        /// lookups.
        /// </summary>
        protected bool BaseMatchRecord<T>(T record) where T : BaseVelriRenRestObject, new()
        {
            if (record.id.HasValue)
            {
                return true;
            }
            else if (!string.IsNullOrEmpty(record.externalId))
            {
                var internalId = RunTime.Truth.GetInternalId(record, record.externalId, Parent.Id);
                // A missing or non-numeric stored id falls through to false, which makes the
                // record an insert.
                if (!string.IsNullOrEmpty(internalId) && int.TryParse(internalId, out int result))
                {
                    // The stored id is written to the record so the following update or delete
                    // targets it.
                    record.id = result;
                    return true;
                }
            }
            else
            {
                // Types without lookup support give null here and fall through to insert.
                var recordWithLookup = record as ISupportRecordLookup;
                if (recordWithLookup != null && recordWithLookup.Lookups?.Count > 0)
                {
                    // Lookups are tried in order and the first whose search succeeds counts as the
                    // match; later lookups are not run.
                    foreach (var lookup in recordWithLookup.Lookups)
                    {
                        var parameters = GetRequestParametersFromLookup(lookup);

                        if (SearchRecords(record, parameters, lookup.Type))
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        private RequestParameters GetRequestParametersFromLookup(Lookup lookup)
        {
            // Only the first page is requested, holding at most two results.
            var result = new RequestParameters
            {
                Page = 1,
                PageSize = 2,
            };

            // Ordering is set only when a field name is given; otherwise OrderBy stays unset.
            if (!string.IsNullOrWhiteSpace(lookup?.OrderBy?.FieldName))
            {
                result.OrderBy = lookup.OrderBy.FieldName;
                result.OrderByDirection = lookup.OrderBy.Direction;
            }

            foreach (var match in lookup.Matches)
            {
                // Every match of the lookup adds one condition.
                PopulateRequestParameterConditionsFromMatch(result, match);
            }

            return result;
        }

        private void PopulateRequestParameterConditionsFromMatch(RequestParameters requestParameters, Match match)
        {
            var condition = GetConditionFromMatch(match);
            // Conditions built from one lookup are always combined with And.
            condition.LogicOperator = LogicOperatorEnum.And;

            // A match whose Type is none of these three is still validated and formatted, but it
            // adds no condition.
            switch (match.Type)
            {
                case MatchTypeEnum.Field:
                    requestParameters.Conditions.Add(condition);
                    break;
                case MatchTypeEnum.ChildField:
                    requestParameters.ChildConditions.Add(condition);
                    break;
                case MatchTypeEnum.CustomField:
                    requestParameters.CustomFieldConditions.Add(condition);
                    break;
            }
        }

        private Condition GetConditionFromMatch(Match match)
        {
            // Checked first, so every later error message can name the field.
            if (string.IsNullOrWhiteSpace(match.FieldName))
            {
                throw new Exception("A match field was provided where the fieldName was not specified. If providing a match field, you must specify the name of the field to match on.");
            }

            // A true value here means the match is rejected: every branch that sets it leads to
            // the throw below. A later rule overwrites an earlier error message.
            var valid = false;
            var error = string.Empty;
            switch (match.Comparison)
            {
                case ComparisonEnum.GreaterThan:
                case ComparisonEnum.GreaterThanOrEqual:
                case ComparisonEnum.LessThan:
                case ComparisonEnum.LessThanOrEqual:
                    // Ordering comparisons reject Bool and String value types, so Numeric and
                    // DateTime pass.
                    if (match.ValueType == ValueTypeEnum.Bool || match.ValueType == ValueTypeEnum.String)
                    {
                        valid = true;
                        error = $"The comparison of type {match.Comparison} is only valid for Numeric and DateTime fields.";
                    }
                    break;
                case ComparisonEnum.Contains:
                case ComparisonEnum.Like:
                case ComparisonEnum.NotContains:
                case ComparisonEnum.NotLike:
                    // Text comparisons accept only String values.
                    if (match.ValueType != ValueTypeEnum.String)
                    {
                        valid = true;
                        error = $"The comparison of type {match.Comparison} is only valid for String fields.";
                    }
                    break;
                case ComparisonEnum.In:
                case ComparisonEnum.NotIn:
                    // In and NotIn need a non-empty Values list; for them the single Value is
                    // ignored.
                    if ((match?.Values?.Count ?? 0) == 0)
                    {
                        valid = true;
                        error = $"When using the comparison of type {match.Comparison}, you must specify the values, not a single value.";
                    }
                    break;
            }

            // Apart from In, NotIn and IsNull, every comparison requires a non-null Value.
            if (match.Comparison != ComparisonEnum.In &&
                match.Comparison != ComparisonEnum.NotIn &&
                match.Comparison != ComparisonEnum.IsNull &&
                match.Value == null)
            {
                valid = true;
                error = "You must specify a value";
            }

            if (valid)
            {
                throw new Exception($"The match with fieldName '{match.FieldName}' is not valid. {error}");
            }

            string value = null;

            // IsNull keeps a null value. In and NotIn format each item and wrap the list, so
            // Numeric values 1 and 2 become (1,2).
            if (match.Comparison != ComparisonEnum.IsNull)
            {
                if (match.Comparison == ComparisonEnum.In || match.Comparison == ComparisonEnum.NotIn)
                {
                    value = "(" + string.Join(",", match?.Values?.Select(t => FormatValue(match.FieldName, match.ValueType, t))) + ")";
                }
                else
                {
                    value = FormatValue(match.FieldName, match.ValueType, match.Value);
                }
            }

            return new Condition
            {
                Field = match.FieldName,
                Comparison = match.Comparison,
                Value = value,

            };
        }

        /// <summary>
        /// Parses value according to valueType and returns it in the conditions syntax, throwing
        /// when it does not parse. For example, Bool turns "true" into "True".
        /// </summary>
        protected string FormatValue(string fieldName, ValueTypeEnum valueType, string value)
        {
            var goodFormat = string.Empty;
            var isBadFormat = false;

            switch (valueType)
            {
                case ValueTypeEnum.Bool:
                    isBadFormat = !bool.TryParse(value, out bool boolResult);
                    if (!isBadFormat)
                    {
                        goodFormat = boolResult ? "True" : "False";
                    }
                    break;
                case ValueTypeEnum.DateTime:
                    isBadFormat = !DateTime.TryParse(value, out DateTime dateTimeResult);
                    if (!isBadFormat)
                    {
                        // The parsed time is converted to UTC, with a value that has no offset
                        // treated as local time. It is then formatted with the invariant culture
                        // inside square brackets.
                        goodFormat = $"[{dateTimeResult.ToUniversalTime().ToString("yyyy/MM/ddTHH:mm:ssZ", System.Globalization.CultureInfo.InvariantCulture)}]";
                    }
                    break;
                case ValueTypeEnum.Numeric:
                    isBadFormat = !decimal.TryParse(value, out decimal numericResult);
                    if (!isBadFormat)
                    {
                        // Numeric values are checked as decimal but passed on as the original
                        // text, so "1.50" stays "1.50".
                        goodFormat = value;
                    }
                    break;
                default: // string
                    // Any value type other than Bool, DateTime and Numeric is quoted without
                    // parsing, so the value a"b becomes "a\"b".
                    isBadFormat = false;
                    // Strings are quoted, with a backslash before any backslash or double quote
                    // inside the value, as the conditions syntax escapes them.
                    goodFormat= $"\"{value?.Replace("\\", "\\\\").Replace("\"", "\\\"")}\"";
                    break;
            }

            if (isBadFormat)
            {
                throw new Exception($"The match with fieldName '{fieldName}' specified a valueType of {valueType} but the provided value '{value}' could not be parsed as a {valueType}.");
            }

            return goodFormat;
        }
    }
}
