/*
 * Wraps a Customer for import, written to XML under customer_info. It also carries an external id
 * and an error list. Both are left out of JSON and written to XML only when they hold a value.
 */
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Xml.Serialization;
using Quaberia.Core.Extensions;
using Quaberia.Ecommerce.B2BWave.Interfaces;

namespace Quaberia.Ecommerce.B2BWave.Objects
{
    [Serializable]
    [XmlType("customer")]
    public class B2BWaveCustomer : IB2BWaveImportObject
    {

        #region Properties

        [XmlElement("customer_info")]
        public Customer customer { get; set; }

        [JsonIgnore]
        public string external_id { get; set; }

        public bool ShouldSerializeexternal_id()
        {
            return !String.IsNullOrEmpty(external_id);
        }

        #endregion Properties

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public B2BWaveCustomer()
        {
            // A fresh Customer lets callers set fields on customer straight away without a null
            // check.
            customer = new Customer();
        }
        #endregion Constructor

        [JsonIgnore]
        [XmlArrayItem("error")]
        public string[] errors { get; set; }

        public bool ShouldSerializeerrors()
        {
            // A null or empty errors array leaves the errors element out of the XML.
            return errors != null && errors.Count() > 0;
        }
    }
}
