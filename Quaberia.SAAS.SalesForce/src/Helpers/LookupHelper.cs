/*
 * Resolves Salesforce lookup fields to single values by running queries and keeping every outcome
 * in a per-instance cache keyed by LookupField. GetLookupValue answers one lookup from the cache
 * or runs one XML query. The bulk methods fill the cache ahead of time: equality lookups on one
 * field are combined into chunked IN queries, and other lookups are sent in batches of 25 through
 * BatchQuery. Every query path ends in ProcessMatches, which applies the match type and writes the
 * outcome into the cache. UpdateCacheWithNewRecord lets newly created records satisfy cached Id
 * lookups, and cache hits depend on how LookupField compares as a dictionary key.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml;
using Quaberia.SAAS.SalesForce.Objects.ComplexObjectsV2;
using Quaberia.SAAS.SalesForce.Objects;

namespace Quaberia.SAAS.SalesForce.Helpers
{
    internal class LookupHelper
    {
        #region Private Fields

        private readonly ObjectDescriptionHelper _objectDescriptionHelper;
        private readonly ApiHelper _apiHelper;
        /// <summary>
        /// A null entry means the lookup ran and found nothing. A Success-false entry carries Error
        /// text that GetLookupValue throws. Either kind stays in the cache, so neither is queried
        /// again by GetLookupValue.
        /// </summary>
        private Dictionary<LookupField, LookupResult> _lookupCache;

        #endregion Private Fields

        #region Constructor

        public LookupHelper(ObjectDescriptionHelper objectDescriptionHelper,
                            ApiHelper apiHelper)
        {
            _objectDescriptionHelper = objectDescriptionHelper;
            _apiHelper = apiHelper;
            _lookupCache = new Dictionary<LookupField, LookupResult>();
        }

        #endregion Constructor

        #region Internal Methods

        /// <summary>
        /// Returns (false, "") when the lookup has no usable match, including a cached null.
        /// Returns (true, value) on success. Throws the cached error message when the result
        /// failed, and does so again on every later call for the same lookup.
        /// </summary>
        internal Tuple<bool, string> GetLookupValue(LookupField lookup)
        {
            LookupResult result;
            if (_lookupCache.ContainsKey(lookup))
            {
                result = _lookupCache[lookup];
            }
            else
            {
                // PerformLookup caches its result through ProcessMatches, so the next call for
                // this lookup takes the cache branch.
                result = PerformLookup(lookup);
            }

            if (result == null)
            {
                return new Tuple<bool, string>(false, string.Empty);
            }

            if (!result.Success)
            {
                throw new Exception(result.Error);
            }

            return new Tuple<bool, string>(true, result.Value);
        }

        /// <summary>
        /// Runs the lookup's own query through the XML API and collects the inner text of the
        /// selected field from each record. Dots in Select become XPath steps, so "Owner.Name"
        /// reads QueryResult/records/Owner/Name.
        /// </summary>
        private LookupResult PerformLookup(LookupField lookup)
        {
            XmlDocument xmlDoc;

            try
            {
                xmlDoc = _apiHelper.Query(lookup.GetQuery(_objectDescriptionHelper));
            }
            catch (Exception exc)
            {
                // Wraps the failure with the target object and WHERE clause for context, and keeps
                // the original exception as the inner exception.
                throw new Exception("Failed to lookup the " + lookup.From + " where " + lookup.GetWhereClause(_objectDescriptionHelper) + ": " + exc.Message, exc);
            }

            var selectXPath = lookup.Select.Replace(".", "/");
            var nodes = xmlDoc.SelectNodes("QueryResult/records/" + selectXPath);

            List<string> matches = new List<string>();
            foreach (XmlNode node in nodes)
            {
                matches.Add(node.InnerText);
            }

            return ProcessMatches(lookup, matches);
        }

        public void UpdateCacheWithNewRecord(SalesforceObject record, string id, string type)
        {
            // Get the lookup fields for this object type with select = Id.
            var lookups = _lookupCache.Keys.Where(l => l.From == type && l.Select == "Id").ToList();

            // Iterate through each lookup, checking if the record meets all the criteria defined by the WHERE clause.
            for (int i = 0; i < lookups.Count(); i++)
            {
                // The lookup keys were copied into a list first because assigning into
                // _lookupCache while enumerating its Keys would invalidate the enumerator. A
                // record matches only when every field in AllFields has a same-named record field
                // with an equal Value. A missing field counts as a mismatch.
                bool recordMatches = true;

                foreach (var lookupField in lookups[i].AllFields)
                {
                    var recordField = record.Fields.FirstOrDefault(f => f.Name == lookupField.Name);
                    if (recordField == null || recordField.Value != lookupField.Value)
                    {
                        recordMatches = false;
                        break;
                    }
                }

                if (recordMatches)
                {
                    // Overwrites any earlier entry for this lookup, including a null or error
                    // result, with the new record's id.
                    _lookupCache[lookups[i]] = new LookupResult { Value = id };
                }
            }
        }

        /// <summary>
        /// Builds one Single-match Id lookup per record, keyed on the given field or on "Id" when
        /// key is empty. All of these lookups share Select, From and the where-field name, which is
        /// the shape BulkSingleFieldLookup requires.
        /// </summary>
        internal void PerformBulkKeyLookup(IEnumerable<SalesforceObject> records, string type, string key)
        {
            if (records != null && records.Count() > 0)
            {
                var keyFieldName = string.IsNullOrEmpty(key) ? "Id" : key;
                // The exact type check skips key fields whose runtime type is derived from Field.
                var lookupFields = records.Select(record => new { record = record, keyField = record.Fields.FirstOrDefault(f => f.Name == keyFieldName) })
                    .Where(c => c.keyField != null && c.keyField.GetType() == typeof(Field))
                    .Select(c => c.keyField.Value)
                    .ToList()
                    .Select(v => new LookupField { Select = "Id", From = type, WhereFields = new List<WhereField>() { new WhereField { Name = keyFieldName, Comparison = ComparisonEnum.Equals, Value = v } }, MatchType = MatchTypeEnum.Single });

                BulkSingleFieldLookup(lookupFields);
            }
        }

        internal void PerformBulkSingleFieldLookups(IEnumerable<SalesforceObject> salesforceObjects)
        {
            if (salesforceObjects != null && salesforceObjects.Count() > 0)
            {
                var singleLookups = GetAllSingleFieldLookups(salesforceObjects);

                // Grouping by Select, From and where-field name gives each group one query shape.
                // BulkSingleFieldLookup reads that shape from the first element of the group only.
                var groupedLookups = singleLookups.GroupBy(f => (f.Select, f.From, f.WhereFields[0].Name));

                foreach (var lookupFields in groupedLookups)
                {
                    BulkSingleFieldLookup(lookupFields);
                }
            }
        }

        /// <summary>
        /// Resolves the lookups that the single-field path does not cover: those without exactly
        /// one Equals condition. Lookups whose nested lookups are still unresolved are not
        /// collected. The method only fills the cache and does not return values.
        /// </summary>
        internal void PerformBulkLookups(IEnumerable<SalesforceObject> salesforceObjects)
        {
            if (salesforceObjects != null && salesforceObjects.Count() > 0)
            {
                List<LookupField> allLookupFields = new List<LookupField>();

                foreach (var salesforceObject in salesforceObjects)
                {
                    // Copies successful cached values into nested lookups whose Value is still
                    // empty. This lets the readiness check below treat those nested lookups as
                    // resolved.
                    var lookupFieldFixups = GetAllLookups(salesforceObject.LookupFields, l => string.IsNullOrEmpty(l.Value));
                    foreach (var lookupField in lookupFieldFixups)
                    {
                        if (_lookupCache.ContainsKey(lookupField) && _lookupCache[lookupField] != null && _lookupCache[lookupField].Success)
                        {
                            lookupField.Value = _lookupCache[lookupField].Value;
                        }
                    }

                    // A lookup qualifies when all of its nested lookups have values (or it has
                    // none) and it is not a single Equals lookup, since those are handled by
                    // PerformBulkSingleFieldLookups.
                    allLookupFields.AddRange(GetAllLookups(salesforceObject.LookupFields, f => (f.LookupFields.Count == 0 || f.LookupFields.All(l => !string.IsNullOrEmpty(l.Value)))
                        && (f.WhereFields.Count != 1 || f.WhereFields[0].Comparison != ComparisonEnum.Equals)));
                }

                allLookupFields = allLookupFields.Distinct().ToList();
                // Rounds up to whole batches of 25. For example, 60 lookups give 2 + 1 = 3 batches
                // of 25, 25 and 10.
                var bulkQueryCount = allLookupFields.Count / 25 + (allLookupFields.Count % 25 > 0 ? 1 : 0);

                for (int i = 0; i < bulkQueryCount; i++)
                {
                    var lookupFields = allLookupFields.Skip(i * 25).Take(25);

                    var queries = _apiHelper.BatchQuery(lookupFields.Select(l => l.GetQuery(_objectDescriptionHelper)));
                    for (int j = 0; j < lookupFields.Count(); j++)
                    {
                        var lookupField = lookupFields.ElementAt(j);
                        // Responses are paired with lookups by position, so this relies on
                        // BatchQuery returning results in request order.
                        JToken result = queries[j]["result"];

                        // An object result holds records, while an array result holds error
                        // entries. Only the first error entry is reported.
                        if (result is JObject)
                        {
                            var records = (JArray)result["records"];

                            // Fields missing along the dotted path come back as null values, which
                            // ProcessMatches still counts as matches.
                            ProcessMatches(lookupField, records.Select(m => (string)JsonSelect(m, lookupField.Select)));
                        }
                        else if (result is JArray)
                        {
                            var errorCode = (string)result[0]["errorCode"];
                            var message = (string)result[0]["message"];

                            throw new Exception("Failed to lookup the " + lookupField.From + " where " + lookupField.GetWhereClause(_objectDescriptionHelper) + ": " + errorCode + " - " + message);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Follows a dotted path one segment at a time: "Account.Owner.Name" reads
        /// token["Account"], then ["Owner"], then ["Name"]. Returns null as soon as a missing or
        /// JSON-null token is reached.
        /// </summary>
        private JToken JsonSelect(JToken token, string select)
        {
            if (token != null && token.Type != JTokenType.Null)
            {
                if (select.Contains("."))
                {
                    var first = select.Substring(0, select.IndexOf('.'));
                    var rest = select.Substring(select.IndexOf('.') + 1);
                    return JsonSelect(token[first], rest);
                }
                else
                {
                    return token[select];
                }
            }

            return null;
        }

        /// <summary>
        /// Collects plain single-field equality lookups from each object and, recursively, from its
        /// related objects. Values containing the {ParentId} token are excluded from this bulk
        /// path.
        /// </summary>
        private List<LookupField> GetAllSingleFieldLookups(IEnumerable<SalesforceObject> salesforceObjects)
        {
            List<LookupField> allSingleFieldLookups = new List<LookupField>();

            foreach (var salesforceObject in salesforceObjects)
            {
                allSingleFieldLookups.AddRange(GetAllLookups(salesforceObject.LookupFields, f => f.LookupFields.Count == 0 && f.WhereFields.Count == 1 && f.WhereFields[0].Comparison == ComparisonEnum.Equals && !f.WhereFields[0].Value.Contains("{ParentId}")));
                allSingleFieldLookups.AddRange(GetAllSingleFieldLookups(salesforceObject.RelatedObjects));
            }

            return allSingleFieldLookups;
        }

        /// <summary>
        /// Returns the matching lookups at this level first, then the matches found inside each
        /// lookup's nested lookups, to any depth.
        /// </summary>
        private List<LookupField> GetAllLookups(IEnumerable<LookupField> lookupFields, Func<LookupField, bool> condition)
        {
            var lookups = lookupFields.Where(condition).ToList();

            foreach (var lookup in lookupFields.Where(l => l.LookupFields.Count > 0))
            {
                lookups.AddRange(GetAllLookups(lookup.LookupFields, condition));
            }

            return lookups;
        }

        /// <summary>
        /// All lookups passed in must share Select, From and the first where-field name, because
        /// the query is built from the first element only. Each lookup is then matched against the
        /// combined rows and cached.
        /// </summary>
        private void BulkSingleFieldLookup(IEnumerable<LookupField> lookupFields)
        {
            // No reason to continue if there are no lookups to perform.
            if (lookupFields == null || lookupFields.Count() == 0)
            {
                return;
            }

            // Start building the SOQL query.
            var selectQuery = lookupFields.First().Select;
            var fromQuery = lookupFields.First().From;
            var keyField = lookupFields.First().WhereFields[0].Name;

            // Get the unique list of keys to check.
            var allKeyFieldValues = lookupFields.Where(c => c.WhereFields[0]?.Value != null).Select(c => c.WhereFields[0].Value).Distinct().ToList();

            if (allKeyFieldValues.Count > 0)
            {
                StringBuilder queryBuilder = new StringBuilder();
                bool hasWhere = false;
                var objectDescription = _objectDescriptionHelper.GetObjectDescription(fromQuery);

                // The key field is added to SELECT so that each returned row can be matched back
                // to the lookup that asked for it.
                if (keyField != selectQuery)
                {
                    queryBuilder.AppendFormat("SELECT {0}, {1} FROM {2}", selectQuery, keyField, fromQuery);
                }
                else
                {
                    queryBuilder.AppendFormat("SELECT {0} FROM {1}", selectQuery, fromQuery);
                }

                // Deleted rows are filtered out only when the object actually has an IsDeleted
                // field.
                if (_objectDescriptionHelper.GetFieldDefinition(objectDescription, "IsDeleted") != null)
                {
                    queryBuilder.AppendFormat(" WHERE {0}=False", "IsDeleted");
                    hasWhere = true;
                }

                allKeyFieldValues = allKeyFieldValues.Distinct().ToList();

                var fieldDefinition = _objectDescriptionHelper.GetFieldDefinition(objectDescription, keyField);

                // If the key field is unknown, the method returns without caching anything.
                // GetLookupValue will then query these lookups one at a time.
                if (fieldDefinition == null)
                {
                    return;
                }

                // SOQL is limited to 50 values at a time when searching on key fields.
                var batchCount = allKeyFieldValues.Count / 50 + (allKeyFieldValues.Count % 50 > 0 ? 1 : 0);
                var allResults = new List<(string Key, string SelectValue)>();

                for (int i = 0; i < batchCount; i++)
                {
                    var keyFieldValues = allKeyFieldValues.Skip(i * 50).Take(50).ToList();
                    // Each batch starts from a copy of the base query. hasWhere decides whether
                    // the IN clause follows WHERE or AND, giving for example "... WHERE
                    // IsDeleted=False AND Email IN ('a', 'b')".
                    StringBuilder batchBuilder = new StringBuilder(queryBuilder.ToString());
                    if (!hasWhere)
                    {
                        batchBuilder.Append(" WHERE");
                    }
                    else
                    {
                        batchBuilder.Append(" AND");
                    }
                    batchBuilder.AppendFormat(" {0} IN (", keyField);

                    // Whether values are quoted depends on the field definition. Every value is
                    // escaped with SoqlEscape either way.
                    bool requiresQuotes = SalesforceHelper.FieldValueRequiresQuotes(fieldDefinition);
                    for (int j = 0; j < keyFieldValues.Count; j++)
                    {
                        if (j > 0)
                        {
                            batchBuilder.Append(", ");
                        }

                        if (requiresQuotes)
                        {
                            batchBuilder.Append("'");
                        }

                        batchBuilder.Append(SalesforceHelper.SoqlEscape(keyFieldValues[j]));

                        if (requiresQuotes)
                        {
                            batchBuilder.Append("'");
                        }
                    }

                    batchBuilder.Append(")");

                    try
                    {
                        string selectFieldXPath = selectQuery.Replace(".", "/");
                        // Rows from every page of every batch go into allResults, which is matched
                        // against all lookups only after the last batch. The key is read from the
                        // child element named after the key field. The selected value is read by
                        // XPath and may be null.
                        _apiHelper.QueryAllPages(batchBuilder.ToString(), records =>
                        {
                            foreach (XmlNode record in records)
                            {
                                var key = record.SelectSingleNode(keyField)?.InnerText;
                                var selectValue = record.SelectSingleNode(selectFieldXPath)?.InnerText;

                                if (key != null)
                                {
                                    allResults.Add((key, selectValue));
                                }
                            }
                        });
                    }
                    catch (WebException exc)
                    {
                        // When the web exception yields a readable message, it is rethrown with
                        // object and field context. Otherwise the original exception propagates
                        // unchanged.
                        string errorMessage = SalesforceHelper.ProcessWebException(exc);
                        if (!string.IsNullOrEmpty(errorMessage))
                        {
                            throw new Exception("Failed to lookup the " + fromQuery + " records by " + keyField + ": " + errorMessage);
                        }

                        throw;
                    }
                }

                foreach (var lookupField in lookupFields)
                {
                    var key = lookupField.WhereFields[0].Value;
                    var matchingResults = allResults.Where(r => r.Key == key);

                    // When there is no exact string match, values are compared by field type
                    // instead.
                    if (matchingResults.Count() == 0 && key != null)
                    {
                        switch (fieldDefinition.type)
                        {
                            case "id":
                                // A 15-character id is matched against the first 15 characters of
                                // each returned key.
                                if (key.Length == 15)
                                {
                                    matchingResults = allResults.Where(r => r.Key.Substring(0, 15) == key);
                                }
                                break;

                            case "double":
                            case "currency":
                            case "percent":
                                // Comparing numerically lets a key "5" match a returned "5.0".
                                // Parsing is culture-invariant, and a non-numeric key or returned
                                // value throws here.
                                double keyDouble = double.Parse(key, NumberStyles.Float, CultureInfo.InvariantCulture);
                                matchingResults = allResults.Where(r => double.Parse(r.Key, NumberStyles.Float, CultureInfo.InvariantCulture) == keyDouble);

                                break;

                            case "int":
                                // Float styles accept forms such as "42.0" as long as they equal a
                                // whole number.
                                long keyLong = long.Parse(key, NumberStyles.Float, CultureInfo.InvariantCulture);
                                matchingResults = allResults.Where(r => long.Parse(r.Key, NumberStyles.Float, CultureInfo.InvariantCulture) == keyLong);

                                break;
                        }
                    }

                    // Lookups with no rows are cached as null by ProcessMatches.
                    ProcessMatches(lookupField, matchingResults.Select(m => m.SelectValue));
                }
            }
        }

        /// <summary>
        /// Reduces the matching values to one result according to MatchType, which defaults to
        /// Single. Zero matches, or an unhandled match type, give null. Single with two or more
        /// matches gives an error. Index fails when it is not below the count: for example, index 2
        /// with 2 matches reports "2 matching ... an index of 2". Every outcome, including errors,
        /// is stored in the cache.
        /// </summary>
        private LookupResult ProcessMatches(LookupField lookup, IEnumerable<string> matchingValues)
        {
            LookupResult result;
            // matchingValues may be a lazy query over allResults, so Count, First, Last and
            // ElementAt each enumerate it again.
            var count = matchingValues.Count();

            if (count > 0)
            {
                switch (lookup.MatchType ?? MatchTypeEnum.Single)
                {
                    case MatchTypeEnum.Single:
                        if (count == 1)
                        {
                            result = new LookupResult { Value = matchingValues.First() };
                        }
                        else
                        {
                            result = new LookupResult { Error = "More than one " + lookup.From + " was found where " + lookup.GetWhereClause(_objectDescriptionHelper) + " and single matching was specified" };
                        }
                        break;

                    case MatchTypeEnum.First:
                        result = new LookupResult { Value = matchingValues.First() };
                        break;

                    case MatchTypeEnum.Last:
                        result = new LookupResult { Value = matchingValues.Last() };
                        break;

                    case MatchTypeEnum.Index:
                        if (lookup.MatchIndex.Value < count)
                        {
                            result = new LookupResult { Value = matchingValues.ElementAt(lookup.MatchIndex.Value) };
                        }
                        else
                        {
                            result = new LookupResult { Error = string.Format("{0} matching {1} records were found where {2} but an index of {3} was specified on the lookup", count, lookup.From, lookup.GetWhereClause(_objectDescriptionHelper), lookup.MatchIndex) };
                        }
                        break;

                    default:
                        result = null;
                        break;
                }
            }
            else
            {
                result = null;
            }

            _lookupCache[lookup] = result;

            return result;
        }

        #endregion Internal Methods
    }
}
