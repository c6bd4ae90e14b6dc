namespace Quaberia.SAAS.SalesForce.Objects.ComplexObjects
{
    using System;
    using System.Collections.Generic;
    using System.Xml;
    using System.Xml.Serialization;


    #region SalesforceObjectCollection
    /// <summary>
    /// Represents a collection of Salesforce Objects
    /// </summary>
    [XmlRootAttribute("SalesforceObjects")]
    public class SalesforceObjectCollection
    {
        #region Properties
        /// <summary>
        /// The type of the salesforce object collection. ie Contact, Lead
        /// </summary>
        [XmlAttribute("Type")]
        public string Type { get; set; }
        /// <summary>
        /// Currently not used but is intended for future use where Objects in the collection can share a common key.
        /// </summary>
        [XmlAttribute("Key")]
        public string Key { get; set; }
        /// <summary>
        /// The list of Objects in the collection.
        /// </summary>
        [XmlElement("SalesforceObject")]
        public List<SalesforceObject> Objects { get; set; }
        #endregion
        #region Constructors
        /// <summary>
        /// Creates an new instance without populating fields or objects
        /// </summary>
        public SalesforceObjectCollection()
        {
            // Starts empty so that a collection with no SalesforceObject elements still has a
            // usable list.
            this.Objects = new List<SalesforceObject>();
        }
        #endregion
        #region Methods
        /// <summary>
        /// Gets a flat list of LookupFields contained in this SalesforceObjectCollection and its child SalesforceObjects and child Relationships.
        /// </summary>
        /// <returns></returns>
        public List<LookupField> GetLookupFields()
        {
            List<LookupField> result = new List<LookupField>();

            // Flattens the Equals lookups of every object and of their relationships, in document
            // order. Duplicates are kept.
            foreach (SalesforceObject sfObject in this.Objects)
            {
                result.AddRange(sfObject.GetLookupFields()); // aggregate the results of all SalesforceObjects
            }

            return result;
        }
        #endregion
    }
    #endregion
}
