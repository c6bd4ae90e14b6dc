namespace Quaberia.SAAS.SalesForce.Objects.ComplexObjects
{
    using Interfaces;
    using Helpers;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml;
    using System.Xml.Serialization;
    using Error = Quaberia.SAAS.SalesForce.Objects.ComplexObjectsV2.Error;



    /// <summary>
    /// A record read from XML, holding its fields, child relationships and processing errors.
    /// OperationType stays null unless it is parsed or set.
    /// </summary>
    public class SalesforceObject
    {
        #region Fields
        private ComplexUploadOperationTypeEnum? _operationType;
        #endregion
        #region Properties
        /// <summary>
        /// The current operation type for the Saleforce Object.
        /// </summary>
        [XmlIgnore]
        public ComplexUploadOperationTypeEnum? OperationType { get { return this._operationType; } }

        public void SetOperationType(ComplexUploadOperationTypeEnum operationType)
        {
            this._operationType = operationType;
        }

        /// <summary>
        /// Deserializes OperationType
        /// </summary>
        [XmlAttribute("OperationType")]
        public string OperationTypeString
        {
            get
            {
                // A null operation type gives an empty string here, and
                // ShouldSerializeOperationTypeString then keeps the attribute out of the output.
                return this._operationType.ToString();
            }
            set
            {
                if (!string.IsNullOrWhiteSpace(value))
                {
                    // Matching ignores case. Any other text clears the operation type to null
                    // rather than throwing.
                    switch (value.ToLower())
                    {
                        case "upsert":
                            this._operationType = ComplexUploadOperationTypeEnum.Upsert;
                            break;
                        case "update":
                            this._operationType = ComplexUploadOperationTypeEnum.Update;
                            break;
                        case "insert":
                            this._operationType = ComplexUploadOperationTypeEnum.Insert;
                            break;
                        default:
                            this._operationType = null;
                            break;
                    }
                }
                else
                    this._operationType = null;
            }
        }

        /// <summary>
        /// Returns whether operation type should be serialized or not. If this value is null the serialization is ignored.
        /// </summary>
        /// <returns></returns>
        public virtual bool ShouldSerializeOperationTypeString()
        {
            // XmlSerializer finds this method by the ShouldSerialize{Property} naming convention.
            return OperationType != null;
        }
        /// <summary>
        /// A collection of Fields.
        /// </summary>
        [XmlArrayItem("Field", typeof(Field))]
        [XmlArrayItem("LookupField", typeof(LookupField))]
        public List<Field> Fields { get; set; }
        /// <summary>
        /// A list of child Relationships
        /// </summary>
        public List<Relationship> Relationships { get; set; }
        /// <summary>
        /// List of any errors that occurred during processing.
        /// </summary>
        public List<Error> Errors { get; set; }
        #endregion
        #region Constructors
        /// <summary>
        /// Creates a new instance
        /// </summary>
        public SalesforceObject()
        {
            // The lists start empty so that XML without these elements still leaves non-null
            // collections for the loops below.
            this.Fields = new List<Field>();
            this.Relationships = new List<Relationship>();
            this.Errors = new List<Error>();
        }
        #endregion
        #region Methods
        /// <summary>
        /// Returns whether Errors should be serialized or not. If there are no errors the serialization is ignored.
        /// </summary>
        /// <returns></returns>
        public bool ShouldSerializeErrors()
        {
            return this.Errors.Count > 0;
        }

        /// <summary>
        /// Gets a flat list of all LookupFields contained in this SalesforceObject or its child relationships.
        /// </summary>
        /// <returns></returns>
        public List<LookupField> GetLookupFields()
        {
            // Only Equals lookups are returned and Like lookups are left out. Each relationship
            // must carry a non-null SalesforceObject for the recursion below.
            List<LookupField> result = this.Fields.OfType<LookupField>().Where(t => t.LookupFieldType == LookupField.LookupFieldTypeEnum.Equals).ToList();
            foreach (Relationship relationship in this.Relationships)
            {
                result.AddRange(relationship.SalesforceObject.GetLookupFields()); // aggregate the results of all relationships
            }

            return result;
        }

        /// <summary>
        /// Produces the XML payload for this SalesforceObject.
        /// Only WritableFields are included, other fields are ignored and removed from the salesforceobject.
        /// </summary>
        /// <param name="xmlWriter"></param>
        /// <param name="fieldDefinitions"></param>
        /// <param name="type"></param>
        /// <param name="insert"></param>
        /// <returns></returns>
        public List<string> WriteTo(XmlTextWriter xmlWriter, List<FieldDefinition> fieldDefinitions, string type, bool insert )
        {
            List<string> ignoredFields = new List<string>();

            xmlWriter.WriteStartElement("root");

            // Fields are grouped by Name, or by ApiName when Name is empty, so repeated fields
            // produce a single element.
            foreach (var fieldGroup in this.Fields.GroupBy
                (
                    f => 
                    { 
                        return string.IsNullOrEmpty(f.Name) ? f.ApiName : f.Name; 
                    }
                ) )
            {
                // A group always holds at least one field, so this is never null.
                Field field = fieldGroup.FirstOrDefault();

                // Id is never written into the payload body.
                if (field.Name != "Id")
                {
                    // First throws when no definition has this name, so every written field must
                    // appear in fieldDefinitions.
                    var fieldDefinition = fieldDefinitions.First(f => f.name == field.Name);

                    //Handles references fields (like ancestor salesforce ids)
                    //Rebuilds the field from the set of fields that have the refereneced key field of the parent key
                    //ie. look for a field named "accountId" that has a value not null for the first one and use that.
                    //if none of them have a value then the first field is used and written as null if allowed.
                    if (fieldDefinition.type.Equals("Reference", StringComparison.CurrentCultureIgnoreCase))
                    {
                        // For reference fields the first non-empty value in the group wins. For
                        // example, with accountId values "" and "001x", the second field is used.
                        // If all values are empty, the first field is kept.
                        foreach (var parentGroupField in fieldGroup)
                        {
                            if (!String.IsNullOrEmpty(parentGroupField.Value))
                            {
                                field = parentGroupField;
                                break;
                            }
                        }
                    }

                    // An insert needs a createable field and an update needs an updateable one.
                    // Any other field is skipped and reported in the returned list.
                    if ((insert && fieldDefinition.createable) || (!insert && fieldDefinition.updateable))
                    {
                        //special handling for pick list fields - since we already have the API value in the field we do not need to check against the list of values here
                        if (fieldDefinition.type == "picklist" && field.ApiName != null)
                        {
                            // Picklists send ApiName rather than Value, because ApiName already
                            // holds the value expected by the API.
                            xmlWriter.WriteElementString(field.Name, field.ApiName);
                        }
                        else if(field.Value != null)
                        {
                            xmlWriter.WriteElementString(field.Name, field.Value);
                        }
                        else
                        {
                            // A null value sends the field name under fieldsToNull so that the
                            // field is cleared rather than left unchanged.
                            xmlWriter.WriteElementString("fieldsToNull", field.Name);
                        }
                    }
                    else
                    {
                        var reason = "The '{0}' field is not valid for an {1} {2} operation so it will be removed from requests to Salesforce";

                        if (insert && !fieldDefinition.createable)
                            ignoredFields.Add(string.Format(reason, field.Name, "insert", type));

                        if (!insert && !fieldDefinition.updateable)
                            ignoredFields.Add(string.Format(reason, field.Name, "update", type));
                    }
                }
            }

            xmlWriter.WriteEndElement();

            // One message per skipped field. The list is empty when every field was writable.
            return ignoredFields;
        }

        public string GetIdFieldValue(string fieldName)
        {
            // Where never returns null. The loop returns the first non-empty value among
            // same-named fields, or null when there is none.
            var fields = this.Fields.Where(f => f.Name == fieldName);

            if (fields != null)
            {
                foreach (var idField in fields)
                {
                    if (!string.IsNullOrEmpty(idField.Value))
                        return idField.Value;
                }
            }

            return null;
        }
        #endregion

    }
}
