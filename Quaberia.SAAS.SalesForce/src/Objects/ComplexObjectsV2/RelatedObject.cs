namespace Quaberia.SAAS.SalesForce.Objects.ComplexObjectsV2
{
      using System.Xml.Serialization;    

      //Key is not defaulted anywhere - it has to be explicitly assigned to be used.
      public class RelatedObject : SalesforceObject
      {
            /// <summary>
            /// The type of the salesforce object for related structures.  Does not impact top level objects.
            /// ie Contact, Lead
            /// </summary>
            [XmlAttribute]
            public string Type { get; set; }

            /// <summary>            
            /// Currently not used but is intended for future use where Objects in the collection can share a common key.
            /// </summary>
            [XmlAttribute]
            public string Key { get; set; }
      }
}
