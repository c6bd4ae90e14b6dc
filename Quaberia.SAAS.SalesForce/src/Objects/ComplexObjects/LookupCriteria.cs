/*
 * Describes how to find one Salesforce record, as read from a Criteria XML element. It holds the
 * object type, a list of field conditions and a lookup type. ToWhereClause turns the fields into a
 * SOQL condition, using the field definitions to decide on quoting. GetRecordId passes the whole
 * criteria to SalesforceHelper.LookupRecord. Lookup type and index each have a typed property and
 * a string twin for XML, and equality and hashing treat Fields as a set.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using Quaberia.SAAS.SalesForce.Helpers;

namespace Quaberia.SAAS.SalesForce.Objects.ComplexObjects
{
    [XmlRoot("Criteria")]
    public class LookupCriteria
    {
        #region Types
        /// <summary>
        /// Exact is the default and the fallback for missing or unknown attribute text.
        /// </summary>
        public enum LookupTypeEnum
        {
            Exact,
            First,
            Last,
            Index
        }
        #endregion

        #region Public Members
        /// <summary>
        /// Read-only; it changes only through LookupTypeString, for example when the XML is loaded.
        /// </summary>
        [XmlIgnore]
        public LookupTypeEnum LookupType
        {
            get
            {
                return _lookupType;
            }
        }

        /// <summary>
        /// Lowercases the input before matching, so "LAST" gives Last. Blank, null or unknown text
        /// such as "exactly" gives Exact rather than an error.
        /// </summary>
        [XmlAttribute("LookupType")]
        public string LookupTypeString
        {
            get
            {
                return _lookupType.ToString();
            }

            set
            {
                if (!string.IsNullOrWhiteSpace(value))
                {
                    switch (value.ToLower())
                    {
                        case "first":
                            _lookupType = LookupTypeEnum.First;
                            break;

                        case "last":
                            _lookupType = LookupTypeEnum.Last;
                            break;

                        case "index":
                            _lookupType = LookupTypeEnum.Index;
                            break;

                        default:
                            _lookupType = LookupTypeEnum.Exact;
                            break;
                    }
                }
                else
                    _lookupType = LookupTypeEnum.Exact;
            }
        }

        /// <summary>
        /// Text that is not a number, such as "2nd", sets the index to null instead of throwing.
        /// int.TryParse also rejects numbers outside the int range.
        /// </summary>
        [XmlAttribute("LookupIndex")]
        public string LookupIndexString
        {
            get
            {
                if (_lookupIndex != null)
                    return _lookupIndex.ToString();
                else
                    return null;
            }

            set
            {
                int Result;
                if (value != null && int.TryParse(value, out Result))
                    _lookupIndex = Result;
                else
                    _lookupIndex = null;
            }
        }

        /// <summary>
        /// Leaves the LookupIndex attribute out while no index is set.
        /// </summary>
        public bool ShouldSerializeLookupIndexString()
        {
            return _lookupIndex != null;
        }

        [XmlIgnore]
        public int? LookupIndex
        {
            get
            {
                return _lookupIndex;
            }

            set
            {
                _lookupIndex = value;
            }
        }

        [XmlAttribute("Type")]
        public string Type { get; set; }

        [XmlAttribute("Select")]
        public string Select { get; set; }

        /// <summary>
        /// The two item names let the list hold both plain Field elements and LookupField elements.
        /// The serializer creates the matching type for each element.
        /// </summary>
        [XmlArrayItem("Field", typeof(Field)), XmlArrayItem("LookupField", typeof(LookupField))]
        public List<Field> Fields { get; set; }
        #endregion

        #region Constructor
        /// <summary>
        /// Fields starts empty, so ToWhereClause, Equals and the hash can walk it right after
        /// construction.
        /// </summary>
        public LookupCriteria()
        {
            Fields = new List<Field>();
        }
        #endregion

        #region PrivateMembers
        LookupTypeEnum _lookupType = LookupTypeEnum.Exact;
        int? _lookupIndex;
        #endregion

        #region Public Methods
        /// <summary>
        /// Does no work of its own: it hands this criteria, with the caller's connection, field
        /// definitions, operation type and type, to SalesforceHelper.LookupRecord.
        /// </summary>
        public string GetRecordId(SalesforceOAuthConnection connection, List<FieldDefinition> fieldDefinitions, ComplexUploadOperationTypeEnum operationType, string type)
        {
            return SalesforceHelper.LookupRecord(connection, this, fieldDefinitions, operationType, type);
        }

        /// <summary>
        /// Builds one condition per field, in list order, joined with AND. An empty list gives an
        /// empty string rather than a clause.
        /// </summary>
        public string ToWhereClause(List<FieldDefinition> fieldDefinitions)
        {
            if (Fields.Count > 0)
            {
                StringBuilder WhereClause = new StringBuilder();
                for (int i = 0; i < Fields.Count; i++)
                {
                    if (i != 0)
                        WhereClause.Append(" AND ");

                    // The definition is matched by exact, case-sensitive name. If none matches,
                    // FirstOrDefault passes null to FieldValueRequiresQuotes.
                    bool FieldRequiresQuotes = SalesforceHelper.FieldValueRequiresQuotes(fieldDefinitions.FirstOrDefault(f => f.name == Fields[i].Name));
                    // Plain Field entries always compare with =. Only a LookupField can ask for
                    // LIKE, and any of its types other than Equals gives LIKE.
                    LookupField.LookupFieldTypeEnum LookupFieldType = LookupField.LookupFieldTypeEnum.Equals;
                    if (Fields[i] is LookupField)
                        LookupFieldType = (Fields[i] as LookupField).LookupFieldType;

                    // Placeholder {2} appears twice so the quote wraps both sides of the escaped
                    // value. For example, Status with value Open and quoting required gives Status
                    // = 'Open', while Amount with value 5 and no quoting gives Amount = 5.
                    WhereClause.AppendFormat("{0} {1} {2}{3}{2}",
                        Fields[i].Name,
                        LookupFieldType == LookupField.LookupFieldTypeEnum.Equals ? "=" : "LIKE",
                        FieldRequiresQuotes ? "'" : string.Empty,
                        SalesforceHelper.SoqlEscape(Fields[i].Value));
                }

                return WhereClause.ToString();
            }

            return string.Empty;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Fields are compared as sets using Field.Equals and GetHashCode, so their order and any
        /// repeats do not matter. Fields must not be null on either side, since a HashSet cannot be
        /// built from null.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is LookupCriteria)
            {
                LookupCriteria X = obj as LookupCriteria;
                return X.Type == Type &&
                       X.Select == Select &&
                       X.LookupType == LookupType &&
                       X.LookupIndex == LookupIndex &&
                       new HashSet<Field>(X.Fields).SetEquals(Fields);
            }

            return false;
        }

        /// <summary>
        /// Fields are folded as a set, so order and repeats do not change the hash,
        /// matching Equals.
        /// </summary>
        public override int GetHashCode()
        {
            // Select is mixed in by multiply-and-add, the other parts by plain addition. Select is
            // skipped when null or empty, so those two cases hash alike even though Equals tells
            // them apart, which hashing allows.
            int Result = (Type ?? string.Empty).GetHashCode();
            Result += LookupType.GetHashCode();

            if (LookupIndex != null)
                Result += LookupIndex.Value.GetHashCode();

            if (!string.IsNullOrEmpty(Select))
                Result = Result * 31 + Select.GetHashCode();

            if (Fields != null)
            {
                foreach (var field in Fields.Distinct())
                {
                    Result += field.GetHashCode();
                }
            }

            return Result;
        }
        #endregion
    }
}
