/*
 * Builds the request for VelriRen's CreateBatch accounting method from the task's settings. The
 * base class is given "get_batch" and, through the two overrides, takes the method name from
 * Method and the parameter text from GetParamList. Each GetParamList call first stores a new GUID
 * in the workflow's BATCH_ID variable and then sends that same value as GLBatchID, so the batch ID
 * stays available to the workflow after the call. Upgrade carries a thru date saved in the older
 * DateTime property over into the text setting that GetParamList reads.
 */
using System;
using System.ComponentModel;
using System.Text;
using Quaberia.VelriRen.Helpers;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace Quaberia.VelriRen
{
    /// <summary>
    /// Asks VelriRen to build a new accounting batch under a GL batch ID generated for this run.
    /// </summary>
    [Serializable]
    [Quaberia.Core.Attributes.Task("Export Accounting Batch", "Workflow")]
    public class GetBatchTask : SingleCallBaseAccountingInterface
    {
        #region Private Properties

        /// <summary>
        /// The string representing the Method that VelriRen should run to generate the file for this task
        /// </summary>
        private const string CreateBatch_Method = "CreateBatch";

        #endregion

        #region Public Properties

        /// <summary>
        /// Held as text so it can be left empty: GetParamList leaves the ThruDate part out when it
        /// is empty and throws when the text cannot be parsed as a date.
        /// </summary>
        [Category("Velriren Settings")]
        [DisplayName("Thru Date")]
        [Description("Optional thru date for the latest date of records to include. VelriRen will default to the current date if not provided so that only records up to todays date will be included in the export.")]
        public QuaberiaObject ThruDateQuaberiaObject { get; set; }

        /// <summary>
        /// Not browsable so the UI won't show it
        /// For upgrading purpose only
        /// </summary>
        [Browsable(false)]
        public System.DateTime ThruDate { get; set; }

        [Category("Velriren Settings")]
        [DisplayName("Owner Level (Location) Id")]
        [Description("Optional owner level Id of the records to return. i.e. The location Id that the records belong to. Leave empty to return all.")]
        public QuaberiaObject OwnerLevel { get; set; }

        [Category("Export Settings")]
        [DisplayName("Export Unposted Invoices")]
        [Description("Export Unposted Invoices")]
        public Boolean ExportInvoices { get; set; }

        [Category("Export Settings")]
        [DisplayName("Export Unposted Expenses")]
        [Description("Export Unposted Invoices")]
        public Boolean ExportExpenses { get; set; }

        [Category("Export Settings")]
        [DisplayName("Export Unposted Procurements")]
        [Description("Export Unposted Procurements")]
        public Boolean ExportInventory { get; set; }

        #endregion

        #region Constructor
        /// <summary>
        /// The base class receives "get_batch"; the VelriRen method name itself comes from Method.
        /// </summary>
        public GetBatchTask() : base("get_batch")
        {
            Name = "Export Accounting Batch";

            #region Init input values
            // The owner level starts as "0", and only the invoice flag starts switched on.
            OwnerLevel = new QuaberiaObject(QuaberiaObjectType.StaticValue, "0");
            ThruDate = DateTime.Now;
            ThruDateQuaberiaObject = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            ExportInvoices = true;
            ExportExpenses = false;
            ExportInventory = false;
            #endregion
        }
        #endregion

        public override void Upgrade(Version serializedVersion)
        {
            Version identityVersion = new Version("1.6.18");
            // Only settings that ShouldUpgrade flags against this version are converted; the rest
            // keep ThruDateQuaberiaObject exactly as it was saved.
            if (ShouldUpgrade(serializedVersion, identityVersion))
            {
                // MinValue and MaxValue are treated as no date, so the text setting stays empty
                // and no ThruDate part is sent.
                if (this.ThruDate != DateTime.MinValue
                    && this.ThruDate != DateTime.MaxValue)
                {
                    this.ThruDateQuaberiaObject = new QuaberiaObject(QuaberiaObjectType.StaticValue, this.ThruDate.ToString("yyyy-MM-dd HH:mm:ss"));
                }
            }
        }

        protected override string GetParamList()
        {
            // A new GUID is made on every call, so each run builds its batch under its own ID; the
            // GLBatchID part below reads the value back from the variables.
            this.Parent.Variables.Upsert(Consts.BATCH_ID, Guid.NewGuid().ToString(), false);

            StringBuilder sb = new StringBuilder();

            sb.Append("&paramList=");

            // DateTime.TryParse reads the text with the current culture, so which forms are
            // accepted depends on the machine's settings, but the value is always sent as
            // yyyy-MM-dd HH:mm:ss.
            string thruDateValue = ((string) this.ThruDateQuaberiaObject);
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
            sb.Append(String.Format("OwnerLevel_{0}|", this.OwnerLevel));
            sb.Append(String.Format("GLBatchID_{0}|", this.Parent.Variables.Search(Consts.BATCH_ID)));
            // Booleans render as True or False, so the defaults give
            // ExportInvoices_True|ExportExpenses_False|ExportInventory_False.
            sb.Append(String.Format("ExportInvoices_{0}|", this.ExportInvoices));
            sb.Append(String.Format("ExportExpenses_{0}|", this.ExportExpenses));
            // The last part has no trailing | separator; every earlier part ends with one.
            sb.Append(String.Format("ExportInventory_{0}", this.ExportInventory));

            return sb.ToString();
        }

        protected override String Method()
        {
            return CreateBatch_Method;
        }

    }

}
