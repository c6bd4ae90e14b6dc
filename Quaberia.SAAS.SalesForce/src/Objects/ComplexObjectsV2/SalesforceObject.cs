/*
 * Models one record from the upload XML: plain fields, query-resolved lookup fields, child related
 * objects and the errors gathered while processing it. Operation is parsed from text without
 * regard to case. AllFields, Id and GetFieldByName look at plain fields before lookup fields. The
 * logging helpers name the record in messages by trying a key field, then Id, then an Id lookup's
 * conditions. Parent is never read from XML and starts null.
 */
namespace Quaberia.SAAS.SalesForce.Objects.ComplexObjectsV2
{
      using System;
      using System.Collections.Generic;
      using System.Linq;
      using System.Xml.Serialization;
      using Quaberia.Core.Interfaces;
    
    /// <summary>
    /// Represents a Salesforce Object
    /// </summary>
    public class SalesforceObject
      {
            #region Properties
            /// <summary>
            /// The current operation type for the Saleforce Object.
            /// </summary>
            [XmlAttribute("Operation")]
            public string OperationString
            {
                  get
                  {
                        return this.Operation?.ToString();
                  }
                  set
                  {
                        // Blank or unparseable text clears Operation instead of throwing.
                        if (!string.IsNullOrWhiteSpace(value) && Enum.TryParse(value, ignoreCase: true, result: out ComplexUploadOperationEnum typeValue))
                        {
                              this.Operation = typeValue;
                        }
                        else
                        {
                              this.Operation = null;
                        }
                  }
            }

            [XmlIgnore]
            public ComplexUploadOperationEnum? Operation { get; set; }            

            /// <summary>
            /// A collection of simple Fields.
            /// </summary>
            [XmlElement("Field")]
            public List<Field> Fields { get; set; }

            [XmlElement("LookupField")]
            public List<LookupField> LookupFields { get; set; }

            /// <summary>
            /// A list of related Objects - lookup and normal fields will be set to result from this relationship.
            /// </summary>
            [XmlElement("RelatedObject")]
            public List<RelatedObject> RelatedObjects { get; set; }
            
            /// <summary>
            /// List of any errors that occurred during processing.
            /// </summary>
            [XmlElement("Error")]
            public List<Error> Errors { get; set; }

          [XmlIgnore]
          public List<BaseSettableField> AllFields
          {
                get
                {
                      // Returns a new list on each read, with plain fields before lookup fields,
                      // so adding to it leaves the object unchanged.
                      var returnValue = new List<BaseSettableField>();

                      if (this.Fields != null)
                            returnValue.AddRange(this.Fields);

                      if (this.LookupFields != null)
                            returnValue.AddRange(this.LookupFields);

                      return returnValue;
                }
          }

          [XmlIgnore]
            internal SalesforceObject Parent { get; set; }

            [XmlIgnore]
            internal string Id
            {
                  get
                  {
                        // A plain Id field is found first, with a lookup field named Id as the
                        // fallback. Returns null when neither exists, and otherwise returns that
                        // field's Value as it stands.
                        var idField = this.GetFieldByName("Id");

                        return idField?.Value;
                  }
            }
            #endregion

            #region Constructors
            /// <summary>
            /// Creates a new instance
            /// </summary>
            public SalesforceObject()
            {
                  // Every list starts empty, so XML without those elements still leaves non-null
                  // lists for GetFieldByName and the logging helpers.
                  this.Fields = new List<Field>();
                  this.LookupFields = new List<LookupField>();
                  this.RelatedObjects = new List<RelatedObject>();
                  this.Errors = new List<Error>();

                  this.Parent = null;
            }
            #endregion

            #region Methods
            public BaseField GetFieldByName(string fieldName)
            {
                  // The name match is exact and ordinal, and the first match wins, so a later
                  // duplicate name in either list is never returned.
                  BaseField returnValue = this.Fields.FirstOrDefault(f => f.Name == fieldName);

                  if (returnValue == null)
                        returnValue = this.LookupFields.FirstOrDefault(f => f.Name == fieldName);

                  return returnValue;
            }
         
            /// <summary>
            /// Gets the count of this object + all sub objects (lazy method for counting 'rows' being sent to the API)
            /// </summary>
            /// <returns></returns>
            public int CountObjects()
            {
                  // Adds one for this object to the recursive total of its related objects, summed
                  // through the collection extension. For example, one child that itself has one
                  // child gives 1 + (1 + 1) = 3.
                  return 1 + this.RelatedObjects?.CountObjects() ?? 0;
            }

            public void LogError(ILog log, string type, string key, string error, string name = "Error")
            {
                  // The error is stored on the object before logging, so it is kept even if the
                  // log call throws.
                  this.Errors.Add(new Error(name, error));
                  log.Error("Error uploading " + this.GetFriendlyRecordIdentifier(type, key) + ": " + error);
            }

            public void LogError(ILog log, string type, string key, Exception ex, string name = "Error")
            {
                  // Stores only the exception message, while the log receives the whole exception.
                  this.Errors.Add(new Error(name, ex.Message));
                  log.Error("Error uploading " + this.GetFriendlyRecordIdentifier(type, key), ex);
            }

            public void LogWarning(ILog log, string type, string key, string warning)
            {
                  // Warnings go only to the log and are never added to Errors.
                  log.Warning("Issue with " + this.GetFriendlyRecordIdentifier(type, key) + ": " + warning);
            }

            private string GetFriendlyRecordIdentifier(string type, string keyField)
            {
                  Field recordIdentifier = null;

                  // first we see if we can use the key field
                  if (!string.IsNullOrEmpty(keyField))
                  {
                        // The key field is used only when its name matches exactly and its value
                        // is non-empty. For example, type Contact with key ExternalKey valued
                        // 'A-100' gives "Contact with ExternalKey 'A-100'".
                        recordIdentifier = this.Fields.FirstOrDefault(f => f.Name == keyField && !string.IsNullOrEmpty(f.Value));
                  }

                  // next we see if we can use the id field
                  if (recordIdentifier == null)
                  {
                        recordIdentifier = this.Fields.FirstOrDefault(f => f.Name == "Id" && !string.IsNullOrEmpty(f.Value));
                  }

                  if (recordIdentifier != null)
                  {
                        return $"{type} with {recordIdentifier.Name} '{recordIdentifier.Value}'";
                  }

                  // finally, we'll try a lookupfield that hasn't been resolved
                  var lookupField = this.LookupFields.FirstOrDefault(f => f.Name == "Id");

                  if (lookupField != null)
                  {
                        // The lookup's ToString quotes every value, giving text such as "Contact
                        // where Email = '<escaped value>'".
                        return $"{type} where {lookupField.ToString()}";
                  }

                // give up
                return type;
            }

            #endregion

      }
}
