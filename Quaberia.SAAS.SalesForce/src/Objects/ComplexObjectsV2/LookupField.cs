/*
 * Describes a field whose value is found by querying Salesforce. Select and From name the column
 * and the object, and WhereFields plus nested LookupFields supply the conditions. AddWhereClause
 * joins those conditions with AND. GetQuery wraps them in a full SELECT, GetWhereClause returns
 * them alone, and ToString renders them without a description helper, quoting every value.
 * MatchType and MatchIndex travel through string twins for XML, and equality treats both condition
 * lists as sets.
 */
namespace Quaberia.SAAS.SalesForce.Objects.ComplexObjectsV2
{
      using System.Collections.Generic;
      using System.Text;
      using System.Xml.Serialization;
      using Quaberia.SAAS.SalesForce.Helpers;

      /// <summary>
      /// Fields are used to both read and write fields
      /// LookupFields are only used to read the value.
      /// </summary>
      public class LookupField : BaseSettableField
      {
            [XmlAttribute]
            public string Select { get; set; }

            [XmlAttribute]
            public string From { get; set; }

            [XmlAttribute("MatchType")]
            public string MatchTypeString
            {
                  get
                  {
                        return this.MatchType?.ToString();
                  }
                  set
                  {
                        // MatchType text is parsed without regard to case, and blank or unknown
                        // text leaves it null.
                        if (!string.IsNullOrWhiteSpace(value) && System.Enum.TryParse(value, ignoreCase: true, result: out MatchTypeEnum typeValue))
                        {
                              this.MatchType = typeValue;
                        }
                        else
                        {
                              this.MatchType = null;
                        }
                  }
            }

            [XmlIgnore]
            public MatchTypeEnum? MatchType { get; set; }

            [XmlAttribute("MatchIndex")]
            public string MatchIndexString
            {
                  get
                  {
                        return this.MatchIndex?.ToString();
                  }
                  set
                  {
                        // Only text that int.TryParse reads as a whole number sets MatchIndex;
                        // anything else leaves it null.
                        if (!string.IsNullOrWhiteSpace(value) && int.TryParse(value, out int typeValue))
                        {
                              this.MatchIndex = typeValue;
                        }
                        else
                        {
                              this.MatchIndex = null;
                        }
                  }
            }

            [XmlIgnore]
            public int? MatchIndex { get; set; }

            [XmlElement("WhereField")]
            public List<WhereField> WhereFields { get; set; }

            //Nested lookups are serialized under the LookupField element name.
            [XmlElement("LookupField")]
            public List<LookupField> LookupFields { get; set; }

            //Combines WhereFields and LookupFields into a single list.
            [XmlIgnore]
            public List<BaseField> AllFields
            {
                  // Builds a fresh list on each read, with where fields first and nested lookups
                  // after them. Changing the returned list changes neither source list.
                  get
                  {
                        var returnValue = new List<BaseField>();

                        if (this.WhereFields != null)
                              returnValue.AddRange(this.WhereFields);

                        if (this.LookupFields != null)
                              returnValue.AddRange(this.LookupFields);

                        return returnValue;
                  }
            }

            /// <summary>
            /// Marked XmlIgnore, so it is never read from XML and keeps the false set by the
            /// constructor until code changes it.
            /// </summary>
            [XmlIgnore]
            public bool UseLookup { get; set; }

            /// <summary>
            /// AddWhereClause and Equals read both lists directly, so both start empty and must
            /// stay non-null.
            /// </summary>
            public LookupField()
            {
                  this.WhereFields = new List<WhereField>();
                  this.LookupFields = new List<LookupField>();
                  this.UseLookup = false;
            }

            /// <summary>
            /// Builds 'SELECT &lt;Select&gt; FROM &lt;From&gt; WHERE &lt;conditions&gt;', inserting
            /// Select and From verbatim. For example, Select 'Id' and From 'Account' give 'SELECT
            /// Id FROM Account WHERE ' followed by the clause.
            /// </summary>
            internal string GetQuery(ObjectDescriptionHelper objectDescriptionHelper)
            {
                  StringBuilder query = new StringBuilder("SELECT ");
                  query.Append(this.Select);
                  query.Append(" FROM ");
                  query.Append(this.From);
                  query.Append(" WHERE ");

                  AddWhereClause(query, objectDescriptionHelper);

                  return query.ToString();
            }

            internal string GetWhereClause(ObjectDescriptionHelper objectDescriptionHelper)
            {
                  StringBuilder query = new StringBuilder();

                  AddWhereClause(query, objectDescriptionHelper);

                  return query.ToString();
            }

            private void AddWhereClause(StringBuilder builder, ObjectDescriptionHelper objectDescriptionHelper)
            {
                  // The object's field description is fetched once and reused for every condition.
                  // With no helper it stays null and every value gets quoted.
                  var fieldDefinitionCollection = objectDescriptionHelper?.GetObjectDescription(this.From);

                  if (WhereFields.Count > 0)
                  {
                        for (int i = 0; i < this.WhereFields.Count; i++)
                        {
                              // AND goes before every where condition except the first.
                              if (i != 0)
                                    builder.Append(" AND ");

                              var whereField = this.WhereFields[i];

                              // Without a helper the value is always quoted. With a helper, the
                              // definition of the field with this name decides through
                              // FieldValueRequiresQuotes.
                              bool isQuotedField = objectDescriptionHelper == null ||
                                                    objectDescriptionHelper.GetFieldDefinition(fieldDefinitionCollection, whereField.Name).FieldValueRequiresQuotes();

                              // Writes the name, the operator, an optional quote, the escaped
                              // value and the same quote again. For example, name Status with
                              // Comparison Equals and quoting gives "Status = '<escaped value>'".
                              // A null Comparison skips GetOperator and leaves the operator empty.
                              builder.AppendFormat("{0} {1} {2}{3}{2}",
                                                   whereField.Name,
                                                   whereField.Comparison?.GetOperator(),
                                                   isQuotedField ? "'" : string.Empty,
                                                   SalesforceHelper.SoqlEscape(whereField.Value));
                        }
                  }

                  if (LookupFields.Count > 0)
                  {
                        for (int i = 0; i < this.LookupFields.Count; i++)
                        {
                              // The first nested lookup needs a leading AND only when where
                              // conditions have already been written.
                              if (i != 0 || this.WhereFields.Count > 0)
                                    builder.Append(" AND ");

                              var lookupField = this.LookupFields[i];

                              bool isQuotedField = objectDescriptionHelper == null ||
                                                    objectDescriptionHelper.GetFieldDefinition(fieldDefinitionCollection, lookupField.Name).FieldValueRequiresQuotes();

                              // Nested lookups always compare with '=' against their own Value.
                              // For example, a nested AccountId written after a where field Email
                              // gives "Email = ... AND AccountId = ...".
                              builder.AppendFormat("{0} = {1}{2}{1}",
                                                   lookupField.Name,
                                                   isQuotedField ? "'" : string.Empty,
                                                   SalesforceHelper.SoqlEscape(lookupField.Value));
                        }
                  }
            }


            /// <summary>
            /// True only when MatchType is Index; an unset MatchType gives false.
            /// </summary>
            public bool ShouldSerializeMatchIndex()
            {
                  return this.MatchType == MatchTypeEnum.Index;
            }


            /// <summary>
            /// Renders just the conditions without a description helper, so every value is quoted.
            /// SalesforceObject uses this text to describe a record in its log messages.
            /// </summary>
            public override string ToString()
            {
                  StringBuilder query = new StringBuilder();

                  AddWhereClause(query, null);

                  return query.ToString();
            }

            //Matches if select, from, match type and index are the same.  Order of where fields and lookupfields make no difference
            public override bool Equals(object obj)
            {
                  var otherLookupfield = obj as LookupField;

                  if (otherLookupfield != null)
                  {
                        // Select, From and both match settings must agree. HasValue is checked as
                        // well, so an unset setting differs from one set to its type's default.
                        // The two condition lists are compared as sets through their items' own
                        // Equals and GetHashCode, so order and repeats don't matter. The lookup's
                        // own Name, Value and Operation are not compared.
                        if (otherLookupfield.Select == this.Select && otherLookupfield.From == this.From &&
                              otherLookupfield.MatchType.GetValueOrDefault() == this.MatchType.GetValueOrDefault() && otherLookupfield.MatchType.HasValue == this.MatchType.HasValue &&
                              otherLookupfield.MatchIndex.GetValueOrDefault() == this.MatchIndex.GetValueOrDefault() && otherLookupfield.MatchIndex.HasValue == this.MatchIndex.HasValue &&
                              new HashSet<WhereField>(otherLookupfield.WhereFields).SetEquals(this.WhereFields) &&
                              new HashSet<LookupField>(otherLookupfield.LookupFields).SetEquals(this.LookupFields))
                        {
                              return true;
                        }
                        else
                              return false;
                  }
                  else
                        return false;
            }

            public override int GetHashCode()
            {
                  // Hashes only members that Equals also compares, so equal lookups get equal
                  // hashes. From comes first, then Select when it is non-empty, then each match
                  // setting that is set, each folded in with a multiplier of 31.
                  int hashcode = (this.From ?? string.Empty).GetHashCode();

                  if (!string.IsNullOrEmpty(this.Select))
                        hashcode = hashcode * 31 + this.Select.GetHashCode();

                  if (this.MatchType != null)
                        hashcode = hashcode * 31 + this.MatchType.GetHashCode();

                  if (this.MatchIndex != null)
                        hashcode = hashcode * 31 + this.MatchIndex.Value.GetHashCode();

                  if (this.WhereFields != null)
                  {                        
                        int whereHash = 0;
                        foreach (var whereField in new HashSet<WhereField>(this.WhereFields))
                        {
                              // Distinct items are summed, so, as in Equals, list order and
                              // duplicates do not change the result.
                              whereHash += whereField.GetHashCode();
                        }
                        hashcode = hashcode * 31 + whereHash;
                  }
                               
                  if (this.LookupFields != null)
                  {
                        int lookupHash = 0;
                        // Nested lookups hash recursively, each through this same method.
                        foreach (var whereField in new HashSet<LookupField>(this.LookupFields))
                        {
                              lookupHash += whereField.GetHashCode();
                        }
                        hashcode = hashcode * 31 + lookupHash;
                  }
                  
                  return hashcode;
            }
      }
}
