/*
 * Carries a global describe result: the encoding, the maximum batch size and one SObject for each
 * sobjects element.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Quaberia.SAAS.SalesForce.Objects
{
    public class DescribeGlobalResponse
    {
        public string encoding { get; set; }

        public int maxBatchSize { get; set; }

        [XmlElement("sobjects")]
        public List<SObject> sObjects { get; set; }

    }
}
