using System.Collections.Generic;
using System.Xml.Serialization;

namespace Quaberia.SAAS.SalesForce.Objects
{
    /// <summary>
    /// Result of describing one object; each field arrives as a repeated "fields" element. The
    /// root element is named after the object, so the caller gives it to the serializer.
    /// </summary>
    public class DescribeObjectResponse
    {
        public string name { get; set; }

        public string label { get; set; }

        [XmlElement("fields")]
        public List<FieldDefinition> fields { get; set; }

        [XmlElement("childRelationships")]
        public List<ChildRelationship> childRelationShips { get; set; }
    }

    /// <summary>
    /// An object whose records refer to the described one, through its field.
    /// </summary>
    public class ChildRelationship
    {
        public string childSObject { get; set; }

        public string field { get; set; }

        public string relationshipName { get; set; }
    }

    /// <summary>
    /// One field of a described object; property names stay lower case to match the service payload.
    /// </summary>
    public class FieldDefinition
    {
        public string name { get; set; }

        public string label { get; set; }

        public string type { get; set; }

        public string soapType { get; set; }

        public int length { get; set; }

        public bool createable { get; set; }

        public bool updateable { get; set; }

        public bool nillable { get; set; }

        public bool defaultedOnCreate { get; set; }

        public bool autoNumber { get; set; }

        public bool deprecatedAndHidden { get; set; }

        public bool externalId { get; set; }

        public bool idLookup { get; set; }

        public string relationshipName { get; set; }

        [XmlElement("referenceTo")]
        public List<string> referenceTo { get; set; }

        [XmlElement("picklistValues")]
        public List<PicklistValue> picklistValues { get; set; }
    }

    /// <summary>
    /// One value of a picklist field: its API name (value) and its label.
    /// </summary>
    public class PicklistValue
    {
        /// <summary>
        /// Stands for "no value" on a picklist field that is not required.
        /// </summary>
        public static readonly PicklistValue NonePicklistValue = new PicklistValue { active = true, label = string.Empty, value = string.Empty };

        public bool active { get; set; }

        public string label { get; set; }

        public string value { get; set; }
    }

    /// <summary>
    /// One object of a global describe.
    /// </summary>
    public class SObject
    {
        public string name { get; set; }

        public string label { get; set; }

        public bool deprecatedAndHidden { get; set; }
    }

    /// <summary>
    /// The signed-in user as the identity URL describes it (JSON).
    /// </summary>
    public class UserInfo
    {
        public string user_id { get; set; }

        public string organization_id { get; set; }

        public string username { get; set; }

        public string display_name { get; set; }
    }
}
