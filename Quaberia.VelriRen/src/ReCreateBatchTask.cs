/*
 * Builds the request for VelriRen's ReCreateBatch accounting method, which rebuilds the batch
 * named by the GL Batch ID setting. The base class receives "recreate_batch" and takes the method
 * name from Method and the parameter text from GetParamList. The request carries the batch ID, the
 * three export flags, the owner level, an optional thru date and six lists of record IDs, an
 * include and an exclude list each for invoices, expenses and inventory. Every ID setting starts
 * as an empty static value.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using System.Text;
using Quaberia.VelriRen.Objects;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Objects;
using Quaberia.Core.Extensions;

namespace Quaberia.VelriRen
{
    /// <summary>
    /// Asks VelriRen to rebuild an existing GL batch, limited by the include and exclude lists
    /// of invoice, expense and inventory record IDs.
    /// </summary>
    [Serializable]
    [TaskAttribute("Recreate Accounting Batch", "Workflow")]
    public class ReCreateBatchTask : SingleCallBaseAccountingInterface
    {
        private const string ReCreateBatch_Method = "ReCreateBatch";

        /// <summary>
        /// Passed to VelriRen as it stands; nothing here checks that it is filled in or that it
        /// names a batch.
        /// </summary>
        [Category("Recreate Batch Settings")]
        [DisplayName("GL Batch ID")]
        [Description("the id of the batch to be recreated")]
        public QuaberiaObject GLBatchId { get; set; }

        [Category("Recreate Batch Settings")]
        [DisplayName("Owner Level (Location) Id")]
        [Description("Optional owner level Id of the records to return. i.e. The location Id that the records belong to. Leave empty to return all.")]
        public QuaberiaObject OwnerLevel { get; set; }

        [Category("Recreate Batch Settings")]
        [DisplayName("Thru Date")]
        [Description("Optional thru date for the latest date of records to include. VelriRen will default to the current date if not provided so that only records up to todays date will be included in the export.")]
        public QuaberiaObject ThruDateQuaberiaObject { get; set; }

        /// <summary>
        /// The six ID lists are copied into the request as they are, with no splitting, trimming or
        /// checking here, so their text must already be in the form VelriRen expects.
        /// </summary>
        [Category("Recreate Batch Settings")]
        [DisplayName("Excluded Invoice Record ID's")]
        [Description("The id's of invoices from the batch which should be recreated.")]
        public QuaberiaObject ExcludedInvoiceRecId { get; set; }

        [Category("Recreate Batch Settings")]
        [DisplayName("Included Invoice Record ID's")]
        [Description("The id's of invoices from the batch which should be recreated")]
        public QuaberiaObject IncludedInvoiceRecId { get; set; }

        [Category("Recreate Batch Settings")]
        [DisplayName("Excluded Expense Record ID's")]
        [Description("The id's of expenses from the batch which should be recreated.")]
        public QuaberiaObject ExcludedExpenseRecId { get; set; }

        [Category("Recreate Batch Settings")]
        [DisplayName("Included Expense Record ID's")]
        [Description("The id's of expenses from the batch which should be recreated")]
        public QuaberiaObject IncludedExpenseRecId { get; set; }

        [Category("Recreate Batch Settings")]
        [DisplayName("Excluded Inventory Record ID's")]
        [Description("The id's of inventories from the batch which should be recreated.")]
        public QuaberiaObject ExcludedInventoryRecId { get; set; }

        [Category("Recreate Batch Settings")]
        [DisplayName("Included Inventory Record ID's")]
        [Description("The id's of inventories from the batch which should be recreated")]
        public QuaberiaObject IncludedInventoryRecId { get; set; }

        /// <summary>
        /// Only the invoice flag starts on; expenses and inventory start off.
        /// </summary>
        [Category("Recreate Batch Settings")]
        [DisplayName("Export Unposted Invoices")]
        [Description("Export Unposted Invoices")]
        public Boolean ExportInvoices { get; set; }

        [Category("Recreate Batch Settings")]
        [DisplayName("Export Unposted Expenses")]
        [Description("Export Unposted Invoices")]
        public Boolean ExportExpenses { get; set; }

        [Category("Recreate Batch Settings")]
        [DisplayName("Export Unposted Procurements")]
        [Description("Export Unposted Procurements")]
        public Boolean ExportInventory { get; set; }

        #region Constructor
        /// <summary>
        /// The base class receives "recreate_batch"; the VelriRen method name itself comes from
        /// Method.
        /// </summary>
        public ReCreateBatchTask() : base("recreate_batch")
        {
            Name = "Recreate Accounting Batch";

            #region Init input values

            // Each ID setting starts with no value, so a new task sends no batch ID or record IDs
            // until they are filled in.
            GLBatchId = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            IncludedExpenseRecId = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            ExcludedExpenseRecId = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            IncludedInvoiceRecId = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            ExcludedInvoiceRecId = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            IncludedInventoryRecId = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            ExcludedInventoryRecId = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            // The owner level defaults to "0", which is sent to VelriRen whenever it is left
            // unchanged.
            OwnerLevel = new QuaberiaObject(QuaberiaObjectType.StaticValue, "0");
            ThruDateQuaberiaObject = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            ExportInvoices = true;
            ExportExpenses = false;
            ExportInventory = false;
            #endregion
        }

        #endregion

        protected override string GetParamList()
        {
            // Replaces any BATCH_ID value already in the workflow's variables with a new GUID; the
            // GLBatchID part below is taken from the GLBatchId setting, not from this variable.
            Parent.Variables.Upsert(Consts.BATCH_ID, Guid.NewGuid().ToString(), false);

            StringBuilder sb = new StringBuilder();
            // Parts follow in a fixed order: the thru date when there is one, then the batch ID,
            // the three flags, the owner level, the three exclude lists and the three include
            // lists.
            sb.Append("&paramList=");

            // The thru date is reformatted as yyyy-MM-dd HH:mm:ss, so any text DateTime.TryParse
            // accepts is sent in one fixed form. When it is empty the part is left out and
            // VelriRen uses its own default.
            string thruDateValue = ((string)this.ThruDateQuaberiaObject);
            if (!String.IsNullOrEmpty(thruDateValue))
            {
                DateTime parsedThruDate;
                if (DateTime.TryParse(thruDateValue, out parsedThruDate))
                {
                    sb.Append(String.Format("ThruDate_{0}|", parsedThruDate.ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture)));
                }
                else
                {
                    // Throwing here means no request is returned at all for a thru date that
                    // cannot be read.
                    throw new Exception(String.Format("The provided Thru Date value {0} could not be interpreted as a date", thruDateValue));
                }
            }
            sb.Append(String.Format("GLBatchID_{0}|", this.GLBatchId));
            // Booleans render as True or False, so the defaults give
            // ExportInvoices_True|ExportExpenses_False|ExportInventory_False|.
            sb.Append(String.Format("ExportInvoices_{0}|", this.ExportInvoices));
            sb.Append(String.Format("ExportExpenses_{0}|", this.ExportExpenses));
            sb.Append(String.Format("ExportInventory_{0}|", this.ExportInventory));
            sb.Append(String.Format("OwnerLevel_{0}|", this.OwnerLevel));
            sb.Append(String.Format("ExcludedInvoiceRecIDs_{0}|", this.ExcludedInvoiceRecId));
            sb.Append(String.Format("ExcludedExpenseRecIDs_{0}|", this.ExcludedExpenseRecId));
            sb.Append(String.Format("ExcludedInventoryRecIDs_{0}|", this.ExcludedInventoryRecId));
            sb.Append(String.Format("IncludedInvoiceRecIDs_{0}|", this.IncludedInvoiceRecId));
            sb.Append(String.Format("IncludedExpenseRecIDs_{0}|", this.IncludedExpenseRecId));
            // The last part has no trailing | separator; every earlier part ends with one.
            sb.Append(String.Format("IncludedInventoryRecIDs_{0}", this.IncludedInventoryRecId));

            return sb.ToString();
        }

        protected override string Method()
        {
            // The base class sends this name as the VelriRen accounting method to run.
            return ReCreateBatch_Method;
        }
    }
}
