namespace Quaberia.SAAS.SalesForce.Objects.ComplexObjectsV2
{
      using System.Collections.Generic;
      using System.Linq;
      using System.Xml.Serialization;

      /// <summary>
      /// Represents a collection of Salesforce Objects
      /// </summary>
      [XmlRoot("SalesforceObjects")]
      public class SalesforceObjectCollection
      {
          #region Properties
          /// <summary>
          /// The type of the salesforce object collection. ie Contact, Lead
          /// </summary>
          [XmlAttribute]
            public string Type { get; set; }

            /// <summary>
            /// Currently not used but is intended for future use where Objects in the collection can share a common key.
            /// </summary>
            [XmlAttribute]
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
                  this.Objects = new List<SalesforceObject>();
            }
            #endregion
      }

      public static class SalesforceObjectCollectionExtensions
      {
            public static int CountObjects(this IEnumerable<SalesforceObject> salesforceObjects)
            {
                  // A null sequence counts as 0. Otherwise each object counts itself plus its
                  // related objects.
                  return salesforceObjects?.Select(o => o.CountObjects()).Sum() ?? 0;
            }
      }
}
