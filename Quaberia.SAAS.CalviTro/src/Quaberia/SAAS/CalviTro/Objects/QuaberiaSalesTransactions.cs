using System.Collections.Generic;
using System.Xml.Serialization;
using Quaberia.SAAS.CalviTro.SalesLedger;

namespace Quaberia.SAAS.CalviTro.Objects
{
    /// <summary>
    /// The root name matches elementName, so output files written with WriteStartList have the same
    /// shape.
    /// </summary>
    [XmlRoot("SalesTransactions")]
    public class QuaberiaSalesTransactions
    {
        /// <summary>
        /// Each record is a direct child of the root, with no wrapper element.
        /// </summary>
        [XmlElement("SalesTransaction")]
        public List<QuaberiaSalesTransaction> Transactions { get; set; }
    }

    /// <summary>
    /// Id and Errors exist only here, so mapping to SalesTransaction leaves them out of the upload.
    /// </summary>
    public class QuaberiaSalesTransaction : SalesTransaction
    {
        /// <summary>
        /// The unique identifier of the transaction.
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// List of any errors that have been encountered.
        /// </summary>
        [XmlArrayItem("Error")]
        public List<string> Errors { get; set; }
    }
}
