/*
 * Checks Salesforce records from the input against object metadata from ObjectDescriptionHelper.
 * Each problem is logged on the record with the PreValidation tag, and false is returned only
 * after every check has run, so one pass reports all problems. ValidateSalesforceObject checks key
 * fields, each Field, each LookupField and each related child object, recursing into the children.
 * ValidateLookupField recurses into nested lookups and WhereFields, and FieldExists walks dotted
 * field paths across object descriptions. Validation also changes the input: defaults are filled
 * in, string values may be truncated, and picklist API names are resolved, all written back onto
 * the field objects.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Quaberia.Core.Interfaces;
using Quaberia.SAAS.SalesForce.Interfaces;
using Quaberia.SAAS.SalesForce.Objects;
using Quaberia.SAAS.SalesForce.Objects.ComplexObjectsV2;

namespace Quaberia.SAAS.SalesForce.Helpers
{
    class ValidationHelper
    {
        /// <summary>
        /// Passed as the last argument of every LogError call here, so all errors from this class
        /// carry the same tag.
        /// </summary>
        private const string PreValidation = "PreValidation";
        private readonly ObjectDescriptionHelper _objectDescriptionHelper;
        private readonly ILog _log;
        /// <summary>
        /// Set once at construction. When false, the missing-key warning in ValidateKeyField is
        /// never written.
        /// </summary>
        private bool _logKeyWarning;
        /// <summary>
        /// Makes the missing-key warning appear at most once per instance, however many keyless
        /// records are validated. A new instance is needed to see it again.
        /// </summary>
        private bool _keyWarningLogged;

        /// <summary>
        /// Matches only ASCII letters and digits. It also matches an empty string, so
        /// IsValidIdValue relies on its length test to reject short values.
        /// </summary>
        private Regex _idValueRegex;
        /// <summary>
        /// Defaults to writing the missing-key warning.
        /// </summary>
        public ValidationHelper(ObjectDescriptionHelper objectDescriptionHelper, ILog log) :
            this(objectDescriptionHelper, log, true)
        {
        }

        public ValidationHelper(ObjectDescriptionHelper objectDescriptionHelper, ILog log, bool logKeyWarning)
        {
            _objectDescriptionHelper = objectDescriptionHelper;
            _log = log;
            _logKeyWarning = logKeyWarning;
            _keyWarningLogged = false;
            _idValueRegex = new Regex("^[a-zA-Z0-9]*$");
        }

        /// <summary>
        /// Entry point for a record that has no parent. Passing true makes any use of the
        /// {ParentId} placeholder in this record's own values an error.
        /// </summary>
        internal bool ValidateSalesforceObject(SalesforceObject record, string type, string key)
        {
            return ValidateSalesforceObject(record, type, key, true);
        }

        /// <summary>
        /// The object description is fetched first because every later check depends on it. If it
        /// is missing, one error is logged and nothing else is checked. Otherwise the key, field,
        /// lookup and child checks all run even after a failure, and their results are combined
        /// into isValid.
        /// </summary>
        private bool ValidateSalesforceObject(SalesforceObject record, string type, string key, bool topLevelObject)
        {
            bool isValid = true;
            DescribeObjectResponse objectDescription = _objectDescriptionHelper.GetObjectDescription(type);

            if (objectDescription == null)
            {
                record.LogError(_log, type, key, "Failed to get the description of the '" + type + "' object, please make sure this object exists in Salesforce", PreValidation);
                return false;
            }

            // A false result here does not stop the field checks, so key errors and field errors
            // are reported together.
            if (!ValidateKeyField(record, type, key))
            {
                isValid = false;
            }

            foreach (Field field in record.Fields)
            {
                if (!ValidateField(field, record, type, key, topLevelObject))
                {
                    isValid = false;
                }
            }

            foreach (LookupField field in record.LookupFields)
            {
                if (!ValidateLookupField(field, null, record, type, key, topLevelObject))
                {
                    isValid = false;
                }
            }

            // A child type is accepted only if it appears as childSObject in the parent's
            // childRelationShips. An unknown child type is reported without validating its
            // contents.
            if (record.RelatedObjects != null)
            {
                foreach (RelatedObject relatedObject in record.RelatedObjects)
                {
                    if (String.IsNullOrEmpty(relatedObject.Type))
                    {
                        record.LogError(_log, type, key, "Each relationship must have a Type specified", PreValidation);
                        isValid = false;
                    }
                    else if (objectDescription.childRelationShips.FirstOrDefault(r => r.childSObject == relatedObject.Type) == null)
                    {
                        record.LogError(_log, type, key, String.Format("There is no relationship between objects of type {0} and {1}", type, relatedObject.Type), PreValidation);
                        isValid = false;
                    }
                    else if (!ValidateSalesforceObject(relatedObject, relatedObject.Type, relatedObject.Key, false))
                    {
                        isValid = false;
                    }
                }
            }

            return isValid;
        }

        /// <summary>
        /// The key parameter is the name of a field on the record, not a key value. Having neither
        /// an Id field nor the named key field is not an error. It only triggers the one-time
        /// warning and returns true.
        /// </summary>
        private bool ValidateKeyField(SalesforceObject record, string recordType, string key)
        {
            bool isValid = true;
            BaseField idField = record.GetFieldByName("Id");
            // An empty key means only the Id field is looked for.
            BaseField keyField = !String.IsNullOrEmpty(key) ? record.GetFieldByName(key) : null;

            if (idField == null && keyField == null)
            {
                if (_logKeyWarning && !_keyWarningLogged)
                {
                    _log.Warning(String.Format("No key field was provided for one or more records, matching to existing records will not work in these cases, resulting in a new record being created in Salesforce", recordType));
                    _keyWarningLogged = true;
                }

                return isValid;
            }

            // The emptiness test applies only to plain Field instances. A LookupField named Id or
            // named as the key passes even with an empty Value, since its value comes from the
            // lookup.
            if (idField != null && idField is Field && String.IsNullOrEmpty(idField.Value))
            {
                record.LogError(_log, recordType, key, "The 'Id' field must have a value. If you intend to create a new record in Salesforce, remove this field from the XML", PreValidation);
                isValid = false;
            }

            if (keyField != null && keyField is Field && String.IsNullOrEmpty(keyField.Value))
            {
                record.LogError(_log, recordType, key, "The '" + key + "' field must have a value, as it is specified as the key field", PreValidation);
                isValid = false;
            }

            return isValid;
        }

        /// <summary>
        /// The field must have a name, and its name must exist on recordType. Then its value is
        /// checked by ValidateFieldValue. Finally its Operation is checked against the field's
        /// createable and updateable flags. A field with no Operation has Upsert written onto it,
        /// even if the field proved invalid.
        /// </summary>
        private bool ValidateField(Field field, SalesforceObject record, string recordType, string key, bool topLevelObject)
        {
            bool isValid = true;
            if (String.IsNullOrEmpty(field.Name))
            {
                record.LogError(_log, recordType, key, "Each field must have a Name specified", PreValidation);
                return false;
            }

            FieldDefinition fieldDefinition = _objectDescriptionHelper.GetFieldDefinition(recordType, field.Name);

            // An unknown field name still reaches the Operation block below. That block's checks
            // need fieldDefinition and are skipped, but the Upsert default is still applied.
            if (fieldDefinition == null)
            {
                record.LogError(_log, recordType, key, "The " + recordType + " object does not contain a field called '" + field.Name + "'", PreValidation);
                isValid = false;
            }
            else if (!ValidateFieldValue(field, fieldDefinition, "'" + field.Name + "' field", record, recordType, key, topLevelObject))
            {
                isValid = false;
            }

            // Only Insert and Update are checked against metadata. Upsert and any other Operation
            // value pass without a check.
            if (field.Operation.HasValue)
            {
                if (field.Operation == ComplexUploadOperationEnum.Insert && fieldDefinition != null && !fieldDefinition.createable)
                {
                    record.LogError(_log, recordType, key, String.Format("The '{0}' Operation for the '{1}' field is invalid, this field can't be set when creating a new record.", field.Operation, field.Name), PreValidation);
                    isValid = false;
                }
                else if (field.Operation == ComplexUploadOperationEnum.Update && fieldDefinition != null && !fieldDefinition.updateable)
                {
                    record.LogError(_log, recordType, key, String.Format("The '{0}' Operation for the '{1}' field is invalid, this field can't be set when updating an existing record.", field.Operation, field.Name), PreValidation);
                    isValid = false;
                }
            }
            else
            {
                field.Operation = ComplexUploadOperationEnum.Upsert;
            }

            return isValid;
        }

        /// <summary>
        /// Validates one lookup, which searches From for records matching its WhereFields and
        /// nested LookupFields and takes the Select column. It recurses for nested lookups, passing
        /// itself as parentLookupfield. The target field is looked up on recordType for a top-level
        /// lookup and on the parent lookup's From object for a nested one. Errors are always logged
        /// on the record being validated.
        /// </summary>
        private bool ValidateLookupField(LookupField field, LookupField parentLookupfield, SalesforceObject record, string recordType, string key, bool topLevelObject)
        {
            bool isValid = true;
            if (String.IsNullOrEmpty(field.Name))
            {
                record.LogError(_log, recordType, key, "Each LookupField must have a Name specified", PreValidation);
                return false;
            }
            // For a lookup nested inside one whose From is Account, type becomes Account, so the
            // nested field's Name must exist on Account.
            string type = parentLookupfield != null ? parentLookupfield.From : recordType;
            string friendlyFieldName = parentLookupfield != null ? "'" + field.Name + "' LookupField within the '" + parentLookupfield.Name + "' LookupField" : "'" + field.Name + "' LookupField";
            // A lookup that already has a Value is validated as a plain field and skips every
            // lookup setting below. Because a new Field is built for this, defaults such as
            // Operation are written onto that temporary object and never onto the LookupField.
            if (!String.IsNullOrEmpty(field.Value))
            {
                record.LogWarning(_log, recordType, key, "The " + friendlyFieldName + " already has a Value specified, no lookup will be performed");
                return ValidateField(new Field() { Name = field.Name, Value = field.Value }, record, type, key, topLevelObject);
            }
            FieldDefinition fieldDefinition = _objectDescriptionHelper.GetFieldDefinition(type, field.Name);
            if (fieldDefinition == null)
            {
                record.LogError(_log, recordType, key, "The " + friendlyFieldName + " is not valid, the '" + field.Name + "' field does not exist on the " + type + " object", PreValidation);
                isValid = false;
            }

            // Same Operation rules as ValidateField. If the target field is unknown, only the
            // Upsert default is still applied.
            if (field.Operation.HasValue)
            {
                if (field.Operation == ComplexUploadOperationEnum.Insert && fieldDefinition != null && !fieldDefinition.createable)
                {
                    record.LogError(_log, recordType, key, String.Format("The '{0}' Operation for the '{1}' field is invalid, this field can't be set when creating a new record.", field.Operation, field.Name), PreValidation);
                    isValid = false;
                }
                else if (field.Operation == ComplexUploadOperationEnum.Update && fieldDefinition != null && !fieldDefinition.updateable)
                {
                    record.LogError(_log, recordType, key, String.Format("The '{0}' Operation for the '{1}' field is invalid, this field can't be set when updating an existing record.", field.Operation, field.Name), PreValidation);
                    isValid = false;
                }
            }
            else
            {
                field.Operation = ComplexUploadOperationEnum.Upsert;
            }

            // With no Select, the matching record's Id is taken.
            if (String.IsNullOrEmpty(field.Select))
            {
                field.Select = "Id";
            }

            // At least one criteria collection must be non-empty. Otherwise the lookup could match
            // any record of From.
            if (field.WhereFields == null || field.WhereFields.Count == 0)
            {
                if (field.LookupFields == null || field.LookupFields.Count == 0)
                {
                    record.LogError(_log, recordType, key, "The " + friendlyFieldName + " does not contain any criteria fields (WhereField or nested LookupField elements)", PreValidation);
                    isValid = false;
                }
            }

            // A missing MatchType becomes Single. Only Index requires MatchIndex, and zero is
            // accepted as a valid index.
            if (!field.MatchType.HasValue)
            {
                field.MatchType = MatchTypeEnum.Single;
            }

            if (field.MatchType == MatchTypeEnum.Index)
            {
                if (!field.MatchIndex.HasValue)
                {
                    record.LogError(_log, recordType, key, "The " + friendlyFieldName + " has a MatchType of 'Index', but no MatchIndex was specified", PreValidation);
                    isValid = false;
                }
                else if (field.MatchIndex.Value < 0)
                {
                    record.LogError(_log, recordType, key, String.Format("The {0} has a MatchType of 'Index', but the MatchIndex value {1} is invalid as it is less than 0", friendlyFieldName, field.MatchIndex), PreValidation);
                    isValid = false;
                }
            }

            // Without From, the Select and criteria checks have nothing to resolve against. The
            // method returns here, so nested WhereFields and LookupFields are not validated or
            // given defaults.
            if (String.IsNullOrEmpty(field.From))
            {
                record.LogError(_log, recordType, key, "The " + friendlyFieldName + " does not have a From value", PreValidation);
                isValid = false;
                return isValid;
            }

            DescribeObjectResponse fromObjectDescription = _objectDescriptionHelper.GetObjectDescription(field.From);

            if (fromObjectDescription == null)
            {
                record.LogError(_log, recordType, key, "The " + friendlyFieldName + " has a From value '" + field.From + "', but this object does not exist in Salesforce", PreValidation);
                return false;
            }

            // Validate the select field, also stripping off the type if it is there in dotted notation.
            if(field.Select.StartsWith(field.From + ".")) field.Select = field.Select.Substring(field.Select.IndexOf('.') + 1);
            // For example, with From "Contact", a Select of "Contact.Account.Name" was cut to
            // "Account.Name" above, and FieldExists now follows the Account reference to its Name
            // field.
            FieldDefinition selectFieldDefinition;
            if (FieldExists(field.Select, fromObjectDescription, out selectFieldDefinition))
            {
                // Compatibility is checked only when the target field is known. The selected type
                // must fit into the target type. Numeric targets accept int as well. A dateTime
                // target accepts date, but a date target rejects dateTime. Target types not
                // listed, such as string, accept any selected type.
                if (fieldDefinition != null)
                {
                    // Built once before the switch, so that every mismatch case logs the same
                    // message.
                    string msg = "The " + friendlyFieldName + " is selecting a value of type '" + selectFieldDefinition.type +
                                 "', which is not compatible with the type of the of the '" + field.Name +
                                 "' field, '" + fieldDefinition.type + "'";

                    switch (fieldDefinition.type)
                    {
                        case "id":
                        case "reference":
                            if (selectFieldDefinition.type != "id" && selectFieldDefinition.type != "reference")
                            {
                                record.LogError(_log, recordType, key, msg, PreValidation);
                                isValid = false;
                            }
                            break;
                        case "boolean":
                            if (selectFieldDefinition.type != "boolean")
                            {
                                record.LogError(_log, recordType, key, msg, PreValidation);
                                isValid = false;
                            }
                            break;
                        case "percent":
                        case "double":
                        case "currency":
                            if (selectFieldDefinition.type != "double" && selectFieldDefinition.type != "currency" && selectFieldDefinition.type != "percent" && selectFieldDefinition.type != "int")
                            {
                                record.LogError(_log, recordType, key, msg, PreValidation);
                                isValid = false;
                            }
                            break;
                        case "int":
                            if (selectFieldDefinition.type != "int")
                            {
                                record.LogError(_log, recordType, key, msg, PreValidation);
                                isValid = false;
                            }
                            break;
                        case "date":
                            if (selectFieldDefinition.type != "date")
                            {
                                record.LogError(_log, recordType, key, msg, PreValidation);
                                isValid = false;
                            }
                            break;
                        case "dateTime":
                            if (selectFieldDefinition.type != "date" && selectFieldDefinition.type != "dateTime")
                            {
                                record.LogError(_log, recordType, key, msg, PreValidation);
                                isValid = false;
                            }
                            break;
                    }
                }
            }
            else
            {
                record.LogError(_log, recordType, key, "The " + friendlyFieldName + " has the Select field '" + field.Select + "', but this field does not exist on the " + field.From + " object", PreValidation);
                isValid = false;
            }

            // Either collection may be null. The earlier criteria check allows WhereFields to be
            // null only when LookupFields is non-empty, and the reverse.
            if (field.WhereFields != null)
            foreach (WhereField whereField in field.WhereFields)
            {
                if (!ValidateWhereField(whereField, field, record, recordType, key, topLevelObject))
                {
                    isValid = false;
                }
            }

            // Nested lookups receive this lookup as their parent, so their fields resolve against
            // this lookup's From.
            if (field.LookupFields != null)
            foreach (LookupField lookupField in field.LookupFields)
            {
                if (!ValidateLookupField(lookupField, field, record, recordType, key, topLevelObject))
                {
                    isValid = false;
                }
            }

            return isValid;
        }

        /// <summary>
        /// A WhereField with no Name or a null Value fails at once, but an empty string Value is
        /// allowed through. The name is resolved on the parent lookup's From object. The comparison
        /// is checked against the field's type, and then the value is checked like any field value,
        /// including the {ParentId} rules.
        /// </summary>
        private bool ValidateWhereField(WhereField field, LookupField parent, SalesforceObject record, string recordType, string key, bool topLevelObject)
        {
            bool isValid = true;

            if (String.IsNullOrEmpty(field.Name))
            {
                record.LogError(_log, recordType, key, "A WhereField within the '" + parent.Name + "' LookupField doesn't have a Name", PreValidation);
                return false;
            }

            if (field.Value == null)
            {
                record.LogError(_log, recordType, key, "The '" + field.Name + "' WhereField within the '" + parent.Name + "' LookupField doesn't have a value", PreValidation);
                return false;
            }

            // Validate field name, including stripping off the type if the field is in dotted notation.
            if(field.Name.StartsWith(parent.From + ".")) field.Name = field.Name.Substring(field.Name.IndexOf('.') + 1);
            FieldDefinition whereFieldDefinition;
            if (FieldExists(field.Name, parent.From, out whereFieldDefinition))
            {
                // A missing Comparison is written back as Equals.
                if (!field.Comparison.HasValue)
                {
                    field.Comparison = ComparisonEnum.Equals;
                }

                // Ordering comparisons are allowed only on numeric, date and dateTime fields, and
                // Like only on string and textarea. Equals and any other comparison accept every
                // field type here.
                switch (field.Comparison.Value)
                {
                    case ComparisonEnum.LessThan:
                    case ComparisonEnum.LessThanOrEquals:
                    case ComparisonEnum.GreaterThan:
                    case ComparisonEnum.GreaterThanOrEquals:
                        if (whereFieldDefinition.type != "int" &&
                            whereFieldDefinition.type != "double" &&
                            whereFieldDefinition.type != "currency" &&
                            whereFieldDefinition.type != "percent" &&
                            whereFieldDefinition.type != "date" &&
                            whereFieldDefinition.type != "dateTime")
                        {
                            record.LogError(_log, recordType, key, String.Format("The '{0}' WhereField within the '{1}' LookupField has an invalid Comparison '{2}' for a field of type {3}", field.Name, parent.Name, field.Comparison, whereFieldDefinition.type), PreValidation);
                            isValid = false;
                        }
                        break;

                    case ComparisonEnum.Like:
                        if (whereFieldDefinition.type != "string" &&
                            whereFieldDefinition.type != "textarea")
                        {
                            record.LogError(_log, recordType, key, String.Format("The '{0}' WhereField within the '{1}' LookupField has an invalid Comparison '{2}' for a field of type {3}", field.Name, parent.Name, field.Comparison, whereFieldDefinition.type), PreValidation);
                            isValid = false;
                        }
                        break;
                }

                if (!ValidateFieldValue(
                    field,
                    whereFieldDefinition,
                    "'" + field.Name + "' WhereField within the '" + parent.Name + "' LookupField",
                    record,
                    recordType,
                    key,
                    topLevelObject))
                {
                    isValid = false;
                }
            }
            else
            {
                record.LogError(_log, recordType, key, "The '" + field.Name + "' WhereField within the '" + parent.Name + "' LookupField is not valid, the '" + field.Name + "' field does not exist on the " + parent.From + " object", PreValidation);
                isValid = false;
            }

            return isValid;
        }

        /// <summary>
        /// Returns false with a null definition when type has no description. Otherwise it
        /// delegates to the overload that takes a description.
        /// </summary>
        internal bool FieldExists(string fieldName, string type, out FieldDefinition fieldDefinition)
        {
            DescribeObjectResponse objectDescription = _objectDescriptionHelper.GetObjectDescription(type);

            if (objectDescription == null)
            {
                fieldDefinition = null;
                return false;
            }

            return FieldExists(fieldName, objectDescription, out fieldDefinition);
        }

        /// <summary>
        /// Resolves a possibly dotted field path against a description. On success, fieldDefinition
        /// holds the definition that ended the walk. A segment ending in __r is renamed to __c and
        /// first looked for as a field on the current object. If found, the result is whether that
        /// field is a reference, and the segments after it are not walked. Otherwise the segment is
        /// treated as an object name, and the walk continues only if the current object has a
        /// reference field named segment plus "Id".
        /// </summary>
        internal bool FieldExists(string fieldName, DescribeObjectResponse objectDescription, out FieldDefinition fieldDefinition)
        {
            // If the string doesn't contain a '.' this is the end of the query, we're now searching for a simple field.
            if (!fieldName.Contains('.'))
            {
                fieldDefinition = objectDescription.fields.FirstOrDefault(f => f.name == fieldName);
                return fieldDefinition != null;
            }

            // If the string does contain a '.' we are searching for a relationship to something else, in dotted notation.
            string currentFieldOrObject = fieldName.Substring(0, fieldName.IndexOf('.'));
            // For example, "Parent__r.Name" gives the segment "Parent__c", which is then looked
            // for as a field.
            if (currentFieldOrObject.EndsWith("__r"))
            {
                currentFieldOrObject = currentFieldOrObject.Substring(0, currentFieldOrObject.Length - 3) + "__c";
            }

            // Get the rest of the 'subQuery' string that we will use in subcalls
            string subQuery = fieldName.Substring(fieldName.IndexOf('.') + 1);

            // Try to find a relationship field first (not linking to a specific type)
            fieldDefinition = objectDescription.fields.FirstOrDefault(f => f.name == currentFieldOrObject);
            // When this branch returns true, fieldDefinition is the reference field itself.
            // Callers that compare types therefore see "reference" for such a path.
            if (fieldDefinition != null)
            {
                return fieldDefinition.type == "reference";
            }

            // Try to link to a specific type.
            DescribeObjectResponse currentObjectDescription = _objectDescriptionHelper.GetObjectDescription(currentFieldOrObject);
            if (currentObjectDescription == null)
            {
                return false;
            }

            string referenceFieldName = currentFieldOrObject + "Id";
            fieldDefinition = objectDescription.fields.FirstOrDefault(f => f.name == referenceFieldName);
            // If the object exists but this description has no reference field named
            // "<segment>Id", the path cannot be followed and the method returns false.
            return (fieldDefinition != null && fieldDefinition.type == "reference") ?
                FieldExists(subQuery, currentObjectDescription, out fieldDefinition) :
                false;
        }

        /// <summary>
        /// Checks a non-lookup value against its field definition and may rewrite it. Over-long
        /// strings can be truncated, missing truncation and picklist settings get defaults, and a
        /// matched picklist value's API name is stored. For types other than picklist and string,
        /// the picklist and truncation settings are cleared at the end. Passing a LookupField
        /// throws, because its checks live in ValidateLookupField.
        /// </summary>
        private bool ValidateFieldValue(BaseField field, FieldDefinition fieldDefinition, string friendlyFieldName, SalesforceObject record, string recordType, string key, bool topLevelObject)
        {
            bool isValid = true;
            // Used only as the out target of the integer parse below.
            long i;

            if (field is LookupField)
            {
                throw new NotSupportedException("Use the ValidateLookupField method to validate a LookupField");
            }

            // A null value is checked in this branch only for picklists, where it counts as the
            // none value. For other types, null goes to the nillable check below, and null on a
            // nillable field passes with no error.
            if (field.Value != null || fieldDefinition.type == "picklist")
            {
                // Any value containing {ParentId}, not only the bare placeholder, is treated as a
                // reference to the parent record. It skips the format checks below, so it is
                // allowed on id, reference, string and textarea fields. It is rejected on the
                // listed types and in any top-level record.
                if (field.Value != null && field.Value.Contains("{ParentId}"))
                {
                    if (topLevelObject)
                    {
                        record.LogError(_log, recordType, key, "The value '" + field.Value + "' for the " + friendlyFieldName + " is invalid, the ParentId variable can't be used within a SalesforceObject that doesn't have a parent", PreValidation);
                        isValid = false;
                    }
                    if (fieldDefinition.type == "boolean" || fieldDefinition.type == "picklist" || fieldDefinition.type == "double" || fieldDefinition.type == "currency" || fieldDefinition.type == "percent" || fieldDefinition.type == "date" || fieldDefinition.type == "dateTime" || fieldDefinition.type == "int")
                    {
                        record.LogError(_log, recordType, key, "The value '" + field.Value + "' for the " + friendlyFieldName + " is invalid, the ParentId variable can't be used as the value of a " + fieldDefinition.type + " field", PreValidation);
                        isValid = false;
                    }
                }
                else
                {
                    switch (fieldDefinition.type)
                    {
                        case "id":
                        case "reference":
                            // Can only be reached with a non-null value, so IsValidIdValue's
                            // acceptance of null does not apply here.
                            if (!IsValidIdValue(field.Value))
                            {
                                record.LogError(_log, recordType, key, "The value '" + field.Value + "' for the " + friendlyFieldName + " is invalid, it must contain 15 or 18 characters, and only the characters A-Z, a-z and 0-9", PreValidation);
                                isValid = false;
                            }
                            break;
                        case "boolean":
                            // Comparison is exact and case-sensitive, so "True" or "1" is
                            // rejected.
                            if (field.Value != "true" && field.Value != "false")
                            {
                                record.LogError(_log, recordType, key, "The value '" + field.Value + "' for the " + friendlyFieldName + " is invalid, expected 'true' or 'false'", PreValidation);
                                isValid = false;
                            }
                            break;
                        case "string":
                        case "textarea":
                            Field stringField = field as Field;
                            if (stringField != null)
                            {
                                // A missing setting becomes None, which makes an over-long value
                                // an error rather than a truncation.
                                if (!stringField.Truncation.HasValue)
                                {
                                    stringField.Truncation = TruncationEnum.None;
                                }

                                // With length 10 and a 13-character value, Right keeps the first
                                // 10 characters and Left keeps the last 10. The shortened value
                                // replaces the original on the field.
                                if (stringField.Value.Length > fieldDefinition.length)
                                {
                                    switch (stringField.Truncation)
                                    {
                                        case TruncationEnum.Right:
                                            field.Value = field.Value.Substring(0, fieldDefinition.length);
                                            break;
                                        case TruncationEnum.Left:
                                            field.Value = field.Value.Substring(field.Value.Length - fieldDefinition.length);
                                            break;
                                        default:
                                            record.LogError(_log, recordType, key, String.Format("The value '{0}' for the {1} is invalid, the maximum length is {2}", field.Value, friendlyFieldName, fieldDefinition.length), PreValidation);
                                            isValid = false;
                                            break;
                                    }
                                }
                            }
                            break;
                        // The default is to match on API name with case sensitivity. A null or
                        // whitespace value means "none", which is accepted only if the field is
                        // not required. Any other value must match an entry in picklistValues. On
                        // success, the entry's API name is stored in PicklistValue while Value
                        // keeps the input text.
                        case "picklist":
                            IPicklistField picklistField = field as IPicklistField;
                            if (picklistField != null)
                            {
                                if (!picklistField.PicklistValueMatching.HasValue)
                                {
                                    picklistField.PicklistValueMatching = PicklistValueMatchingEnum.ApiName;
                                }

                                if (!picklistField.PicklistValueCaseSensitive.HasValue)
                                {
                                    picklistField.PicklistValueCaseSensitive = true;
                                }

                                PicklistValue picklistValue = null;
                                // When a none value meets a required field, picklistValue stays
                                // null and the branch below reports a missing selection rather
                                // than an unknown value.
                                if (IsPicklistNoneValue(field.Value) && !_objectDescriptionHelper.IsRequiredField(fieldDefinition))
                                {
                                    picklistValue = PicklistValue.NonePicklistValue;
                                }
                                else if (!IsPicklistNoneValue(field.Value))
                                {
                                    picklistValue = LookupPicklistValueFromFieldDefinition(
                                        field.Value,
                                        fieldDefinition,
                                        picklistField.PicklistValueMatching.Value,
                                        picklistField.PicklistValueCaseSensitive.Value);
                                }

                                if (picklistValue == null)
                                {
                                    if (IsPicklistNoneValue(field.Value))
                                    {
                                        record.LogError(_log, recordType, key, "The " + friendlyFieldName + " requires a value to be selected but an empty value was provided", PreValidation);
                                        isValid = false;
                                    }
                                    else
                                    {
                                        record.LogError(_log, recordType, key, "The value '" + field.Value + "' for the " + friendlyFieldName + " is invalid, it does not appear among the picklist's values", PreValidation);
                                        isValid = false;
                                    }
                                }
                                else
                                {
                                    picklistField.PicklistValue = picklistValue.value;
                                }
                            }
                            break;
                        case "percent":
                        case "double":
                        case "currency":
                            double d;
                            // Parsed with the current culture, so the accepted decimal separator
                            // depends on the machine's settings.
                            if (!double.TryParse(field.Value, out d))
                            {
                                record.LogError(_log, recordType, key, "The value '" + field.Value + "' for the " + friendlyFieldName + " is invalid, it is not a valid number", PreValidation);
                                isValid = false;
                            }
                            break;
                        case "date":
                            DateTime dateValue;
                            // The parse must match the whole pattern exactly, with a four-digit
                            // year, two-digit month and two-digit day. Shorter forms and values
                            // with a time part fail.
                            if (!DateTime.TryParseExact(field.Value, "yyyy-MM-dd", new CultureInfo("en-GB"), DateTimeStyles.None, out dateValue))
                            {
                                record.LogError(_log, recordType, key, "The value '" + field.Value + "' for the " + friendlyFieldName + " is invalid, expected a date in yyyy-MM-dd format", PreValidation);
                                isValid = false;
                            }
                            break;
                        case "dateTime":
                            DateTime dateTimeValue;
                            // Requires milliseconds and a trailing literal Z. A value without
                            // fractional seconds or with an offset such as +01:00 fails.
                            if (!DateTime.TryParseExact(field.Value, "yyyy-MM-ddTHH:mm:ss.fffZ", new CultureInfo("en-GB"), DateTimeStyles.None, out dateTimeValue))
                            {
                                record.LogError(_log, recordType, key, "The value '" + field.Value + "' for the " + friendlyFieldName + " is invalid, expected a date in yyyy-MM-ddTHH:mm:ss.fffZ format", PreValidation);
                                isValid = false;
                            }
                            break;
                        case "int":
                            // Parsed as a 64-bit integer, so a value like "5.0" or one beyond the
                            // Int64 range is rejected.
                            if (!Int64.TryParse(field.Value, out i))
                            {
                                record.LogError(_log, recordType, key, "The value '" + field.Value + "' for the " + friendlyFieldName + " is invalid, expected an integer", PreValidation);
                                isValid = false;
                            }
                            break;
                    }
                }
            }
            else if (field.Value == null && !fieldDefinition.nillable)
            {
                record.LogError(_log, recordType, key, "No value was provided for the " + friendlyFieldName + ", but the field cannot be set to null", PreValidation);
                isValid = false;
            }

            // Clean up the picklist settings if the type is not picklist
            if (fieldDefinition.type != "picklist")
            {
                IPicklistField pickField = field as IPicklistField;
                if (pickField != null)
                {
                    pickField.PicklistValueMatching = null;
                    pickField.PicklistValueCaseSensitive = null;
                    pickField.PicklistValue = null;
                }
            }

            // Clean up the truncation field if the type is not a string
            if (fieldDefinition.type != "string" && fieldDefinition.type != "textarea")
            {
                Field stringField = field as Field;
                if (stringField != null)
                {
                    stringField.Truncation = null;
                }
            }

            return isValid;
        }

        /// <summary>
        /// Returns true for null. Otherwise the value must have exactly 15 or 18 characters, all
        /// ASCII letters or digits, so 16 or 17 characters fail even when alphanumeric.
        /// </summary>
        public bool IsValidIdValue(string idValue)
        {
            return idValue == null || ((idValue.Length == 15 || idValue.Length == 18) && _idValueRegex.IsMatch(idValue));
        }

        /// <summary>
        /// Builds one predicate from the matching mode and returns the first entry in
        /// picklistValues that satisfies it, or null. For the two combined modes, each entry is
        /// tested both ways before moving on. An earlier entry matching by the secondary criterion
        /// therefore wins over a later entry matching by the preferred one. Comparisons use the
        /// current culture.
        /// </summary>
        private PicklistValue LookupPicklistValueFromFieldDefinition(string value, FieldDefinition fieldDefinition, PicklistValueMatchingEnum picklistValueMatching, bool caseSensitive)
        {
            Func<PicklistValue, bool> predicate = null;
            StringComparison stringComparison = caseSensitive ? StringComparison.CurrentCulture : StringComparison.CurrentCultureIgnoreCase;
            switch (picklistValueMatching)
            {
                case PicklistValueMatchingEnum.Value:
                    predicate = pv => pv.label.Equals(value, stringComparison);
                    break;
                case PicklistValueMatchingEnum.ApiNameThenValue:
                    predicate = pv => pv.value.Equals(value, stringComparison) || pv.label.Equals(value, stringComparison);
                    break;
                case PicklistValueMatchingEnum.ValueThenApiName:
                    predicate = pv => pv.label.Equals(value, stringComparison) || pv.value.Equals(value, stringComparison);
                    break;
                // Covers ApiName, the default set in ValidateFieldValue, and any other mode value.
                default:
                    predicate = pv => pv.value.Equals(value, stringComparison);
                    break;
            }

            return fieldDefinition.picklistValues.FirstOrDefault(predicate);
        }

        /// <summary>
        /// Null, empty and whitespace-only values all count as no selection.
        /// </summary>
        private bool IsPicklistNoneValue(string value)
        {
            return String.IsNullOrWhiteSpace(value);
        }

        /// <summary>
        /// Separate from ValidateSalesforceObject: only reports required fields of type that have
        /// no field on the record, or whose field's Value is null or empty. Expects a description
        /// for type to be available. A LookupField counts as empty until something has placed a
        /// value in its Value, so it fails here until then.
        /// </summary>
        internal bool CheckRequiredFieldsHaveValues(SalesforceObject record, string type, string key)
        {
            bool isValid = true;

            foreach (FieldDefinition requiredField in
                _objectDescriptionHelper.
                GetObjectDescription(type).
                fields.
                Where(f => _objectDescriptionHelper.IsRequiredField(f)))
            {
                BaseField field = record.GetFieldByName(requiredField.name);

                if (field == null || String.IsNullOrEmpty(field.Value))
                {
                    record.LogError(_log, type, key, String.Format("{0} is a required field for the {1} object, you must provide a value or obtain a value via a lookup", requiredField.name, type), PreValidation);
                    isValid = false;
                }
            }

            return isValid;
        }
    }
}
