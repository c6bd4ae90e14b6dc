namespace Quaberia.VelriRen.Objects.Rest {
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Serialization;
    using Quaberia.VelriRen.Objects.Rest.Attributes;

    /// <summary>
    /// The resource path is taken from this attribute, so it must match the batches endpoint
    /// exactly.
    /// </summary>
    [RestApiResource("/finance/accounting/batches")]
    [PluralName("Batches")]
    public class Batch : BaseVelriRenRestObject {

        [XmlElement("batchIdentifier")]
        public string BatchIdentifier { get; set; }

        /// <summary>
        /// Indicates whether invoices are included when creating journal entries.
        /// </summary>
        [XmlElement("exportInvoicesFlag")]
        public bool? ExportInvoicesFlag { get; set; }

        /// <summary>
        /// Determines if ExportInvoicesFlag is serialized.
        /// </summary>
        /// <returns></returns>
        public bool ShouldSerializeExportInvoicesFlag() {
            // Null flags are omitted so that an unset value is not written as false.
            return ExportInvoicesFlag.HasValue;
        }

        /// <summary>
        /// Indicates whether expenses are included when creating journal entries.
        /// </summary>
        [XmlElement("exportExpensesFlag")]
        public bool? ExportExpensesFlag { get; set; }

        /// <summary>
        /// Determines if ExportExpensesFlag is serialized.
        /// </summary>
        /// <returns></returns>
        public bool ShouldSerializeExportExpensesFlag() {
            return ExportExpensesFlag.HasValue;
        }

        /// <summary>
        /// Indicates whether products are included when creating journal entries.
        /// </summary>
        [XmlElement("exportProductsFlag")]
        public bool? ExportProductsFlag { get; set; }

        /// <summary>
        /// Determines if ExportProductsFlag is serialized.
        /// </summary>
        /// <returns></returns>
        public bool ShouldSerializeExportProductsFlag() {
            return ExportProductsFlag.HasValue;
        }

        /// <summary>
        /// Indicates whether this object is closed.
        /// </summary>
        [XmlElement("closedFlag")]
        public bool? ClosedFlag { get; set; }

        /// <summary>
        /// Determines if ClosedFlag is serialized.
        /// </summary>
        /// <returns></returns>
        public bool ShouldSerializeClosedFlag() {
            return ClosedFlag.HasValue;
        }

        /// <summary>
        /// Set of journal entries that pertain to this object on tab 1.
        /// </summary>
        [XmlElement("glRecId")]
        public string GLRecId { get; set; }

        /// <summary>
        /// Determines if GLRecId is serialized.
        /// </summary>
        /// <returns></returns>
        public bool ShouldSerializeGLRecId() {
            // GLRecId is written only when it is non-empty and GLRecIds also holds at least one
            // item; either missing suppresses it.
            return !string.IsNullOrEmpty(GLRecId) ? GLRecIds?.Count() > 0 : false;
        }

        /// <summary>
        /// GL Rec Ids.
        /// </summary>
        [XmlArray("glRecIds")]
        [XmlArrayItem("glRecId")]
        public List<int> GLRecIds { get; set; }

        /// <summary>
        /// Determines if GLRecIds are serialized.
        /// </summary>
        /// <returns></returns>
        public bool ShouldSerializeGLRecIds() {
            // A null or empty list is left out of the XML rather than written as an empty element.
            return GLRecIds?.Count > 0;
        }

        /// <summary>
        /// Represents a list of BatchItemResult's.
        /// </summary>
        [XmlArray("batchItemResults")]
        [XmlArrayItem("batchItemResult")]
        public List<BatchItemResult> BatchItemResults { get; set; }

        /// <summary>
        /// Determines if BatchItemResults are serialized.
        /// </summary>
        /// <returns></returns>
        public bool ShouldSerializeBatchItemResults() {
            // Batch results appear only when at least one result exists.
            return BatchItemResults?.Count > 0;
        }

    }
}
