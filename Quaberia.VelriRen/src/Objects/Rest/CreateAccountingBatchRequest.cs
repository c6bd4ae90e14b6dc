namespace Quaberia.VelriRen.Objects.Rest {
    using System.Collections.Generic;
    using System.Xml.Serialization;
    using Quaberia.VelriRen.Objects.Rest.Attributes;

    /// <summary>
    /// Sent as AccountingBatch in XML and posted to the same path as Batch, but without a leading
    /// slash.
    /// </summary>
    [RestApiResource("finance/accounting/batches")]
    [XmlType("AccountingBatch")]
    [PluralName("AccountingBatches")]
    public class CreateAccountingBatchRequest : BaseVelriRenRestObject {

        /// <summary>
        /// Batch Identifier
        /// </summary>
        /// <remarks>If you wish to process multiple batches,
        ///        you should specify a unique identifier for each of them.
        ///    
        /// Value is ignored if only one batch is to be processed.</remarks>
        public string batchIdentifier { get; set; }

        /// <summary>
        /// GL Interface Identifier
        /// </summary>
        /// <remarks>Identifies a specific external accounting software
        /// interface that should be used to post these transactions.</remarks>
        public string glInterfaceIdentifier { get; set; }

        /// <summary>
        /// Export Invoice Flag
        /// </summary>
        /// <remarks>specifies whether invoices should be included in the accounting batch or not</remarks>
        public bool exportInvoicesFlag { get; set; }

        /// <summary>
        /// Export Expenses Flag
        /// </summary>
        /// <remarks>specifies whether expenses should be included in the accounting batch or not</remarks>
        public bool exportExpensesFlag { get; set; }

        /// <summary>
        /// Export Products Flag
        /// </summary>
        /// <remarks>specifies whether products should be included in the accounting batch or not</remarks>
        public bool exportProductsFlag { get; set; }

        /// <summary>
        /// Ids of records that were processed into the batch.
        /// </summary>
        [XmlArrayItem("processedRecordId")]
        public List<int> processedRecordIds { get; set; }

        /// <summary>
        /// Summarize Expenses
        /// </summary>
        /// <remarks>false - one journal per expense entry
        /// true - one journal per employee per expense type</remarks>
        public bool summarizeExpenses { get; set; }

    }
}
