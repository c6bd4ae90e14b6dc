/*
 * Serializable record that holds an endpoint, a key, an optional operation, and lists of errors,
 * lookups, fields and relationships. The operation is stored privately and can be set only through
 * OperationString text, which is how XML deserialization fills it. The ShouldSerialize methods
 * follow XmlSerializer's naming convention, so empty or unset parts are left out of the written
 * XML. Implicit conversions move flat field values to and from a Dictionary<string, object>, and
 * nested values do not carry over as values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;
using Quaberia.SAAS.Workbooks.Enums;

namespace Quaberia.SAAS.Workbooks.Objects
{
    [XmlType("Record")]
    public class WorkbooksRecord
    {
        [XmlAttribute]
        public string Endpoint { get; set; }

        [XmlAttribute]
        public string Key { get; set; }

        /// <summary>
        /// A null value means no operation was given, and Operation and
        /// ShouldSerializeOperationString both read this state.
        /// </summary>
        private OperationType? _operation { get; set; } = null;

        [XmlIgnore]
        public OperationType? Operation => _operation;

        [Browsable(false)]
        [XmlAttribute("Operation")]
        public string OperationString
        {
            // A null nullable prints as an empty string here, but ShouldSerializeOperationString
            // keeps that case out of the XML.
            get => _operation.ToString();
            set
            {
                if (string.IsNullOrEmpty(value) == false)
                {
                    // Matching is case-insensitive, so "UPSERT" sets Upsert, while unknown text
                    // such as "delete" clears the operation instead of throwing.
                    switch (value.ToLower())
                    {
                        case "create":
                            _operation = OperationType.Create;
                            break;
                        case "update":
                            _operation = OperationType.Update;
                            break;
                        case "upsert":
                            _operation = OperationType.Upsert;
                            break;
                        default:
                            _operation = null;
                            break;
                    }
                }
                else
                {
                    _operation = null;
                }
            }
        }

        public bool ShouldSerializeOperationString()
        {
            return Operation.HasValue;
        }

        public bool ShouldSerializeErrors()
        {
            return Errors != null && Errors.Any();
        }

        public bool ShouldSerializeLookups()
        {
            return Lookups != null && Lookups.Any();
        }

        public bool ShouldSerializeFields()
        {
            return Fields != null && Fields.Any();
        }

        public bool ShouldSerializeRelationships()
        {
            return Relationships != null && Relationships.Relationships != null && Relationships.Relationships.Any();
        }

        /// <summary>
        /// Each entry becomes a field named by its key; scalar values are formatted with
        /// string.Format, so 42 becomes "42".
        /// </summary>
        public static implicit operator WorkbooksRecord(Dictionary<string, object> fields)
        {
            var record = new WorkbooksRecord();

            foreach (var kvp in fields)
            {
                var field = new WorkbooksField(kvp.Key);

                // Nested dictionaries, arrays and nulls produce a field with its name only and no
                // Value assigned.
                if (kvp.Value is Dictionary<string, object> == false
                    && kvp.Value is object[] == false
                    && kvp.Value != null)
                {
                    field.Value = string.Format("{0}", kvp.Value);
                }

                record.Fields.Add(field);
            }

            return record;
        }

        /// <summary>
        /// A null record or an empty field list gives an empty dictionary, never null.
        /// </summary>
        public static implicit operator Dictionary<string, object>(WorkbooksRecord workbooksRecord)
        {
            var rawRecord = new Dictionary<string, object>();

            if (workbooksRecord != null && workbooksRecord.Fields != null && workbooksRecord.Fields.Any())
            {
                foreach (var field in workbooksRecord.Fields)
                {
                    // Only fields without nested Fields and without a non-empty FieldsCollection
                    // entry are copied, so nested data is dropped.
                    if ((field.Fields == null ||
                        field.Fields.Any() == false) &&
                            (field.FieldsCollection == null ||
                            field.FieldsCollection.Any(f => f.Any()) == false))
                    {
                        // Writing through the indexer means a later field with the same name
                        // replaces an earlier one.
                        rawRecord[field.Name] = field.Value;
                    }
                }
            }
            return rawRecord;
        }

        /// <summary>
        /// The collections start out empty rather than null, so Add calls and the ShouldSerialize
        /// checks work on a new record.
        /// </summary>
        public List<Error> Errors { get; set; } = new List<Error>();

        [XmlArrayItem("Lookup")]
        public List<WorkbooksLookup> Lookups { get; set; } = new List<WorkbooksLookup>();

        [XmlArrayItem("Field")]
        public WorkbooksFieldCollection Fields { get; set; } = new WorkbooksFieldCollection();

        public WorkbooksRelationshipCollection Relationships { get; set; } = new WorkbooksRelationshipCollection();
    }
}
