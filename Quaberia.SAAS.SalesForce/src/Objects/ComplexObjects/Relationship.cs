namespace Quaberia.SAAS.SalesForce.Objects.ComplexObjects
{
    using System;
    using System.Xml.Serialization;


    /// <summary>
    /// Represents a Relationship ie Address contains a Contact
    /// </summary>
    public class Relationship
    {
        #region Properties
        /// <summary>
        /// See Salesforce.com Dev for more information ie Address or Contact
        /// </summary>
        [XmlAttribute("Type")]
        public string Type { get; set; }
        /// <summary>
        /// Currently not in use.
        /// </summary>
        [XmlAttribute("Key")]
        public string Key { get; set; }
        /// <summary>
        /// This represents the object in the relationship.
        /// </summary>
        public SalesforceObject SalesforceObject { get; set; }
        #endregion
        #region Constructors
        /// <summary>
        /// Default Constructor
        /// </summary>
        public Relationship()
        {
        }
        #endregion
    }
}
