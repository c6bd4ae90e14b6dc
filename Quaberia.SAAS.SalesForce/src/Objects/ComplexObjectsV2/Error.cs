/*
 * Records a named error message along with the local time it was created, for the Errors list of a
 * SalesforceObject.
 */
using System;
using System.Xml.Serialization;

namespace Quaberia.SAAS.SalesForce.Objects.ComplexObjectsV2
{      
      public class Error
      {    
            public DateTime Date { get; set; }
            
            public string Name { get; set; }

            public string Description { get; set; }

            public Error()
            {
                  Date = DateTime.Now;
            }

            /// <summary>
            /// Chains to the parameterless constructor so Date is stamped here too.
            /// </summary>
            public Error(string name, string description) : this()
            {
                  this.Name = name;
                  this.Description = description;
            }
      }
}
