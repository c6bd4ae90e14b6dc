/*
 * Configures the customer export, adding switches for contacts, sales order delivery addresses and
 * turnover on top of the shared SDK export settings. Each switch starts false. RunInternal copies
 * all five onto a new ExportCustomersV2Runtime before delegating the run to it, so the runtime
 * holds the values as they stand when the run begins. By their descriptions, the two "Export All"
 * switches choose between every contact or address and only the modified ones.
 */
using System;
using System.ComponentModel;
using WeltaFen.Sage200V10.Helpers;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace WeltaFen.Sage200V10
{
    using Quaberia.Common.Serialization;
    using WeltaFen.Objects;
    using Quaberia.Core.Editors;
    using Quaberia.Core.TypeConverters;
    using Quaberia.Database.SqlBuilder.Objects;

    [Serializable()]
    [Task("Export Customers", "Workflow"),
    HelpLink("sage-200/export-customers.html")]
    public class ExportCustomersV2 : BaseSdkExportTask
    {
        #region Properties

        /// <summary>
        /// Should contacts be exported
        /// </summary>
        [Category("Contact Settings"), DisplayName("Export Contacts")]
        [Description("If contacts should be exported.")]
        public bool ExportContacts { get; set; }

        /// <summary>
        /// Should all contacts be exported or only modified ones
        /// </summary>
        [Category("Contact Settings"), DisplayName("Export All")]
        [Description("Set to true to export all contacts for each customer, or false for modified contacts only.")]
        public bool ExportAllContacts { get; set; }

        /// <summary>
        /// Should delivery addresses be exported
        /// </summary>
        [Category("Delivery Address Settings"), DisplayName("Export Delivery Addresses")]
        [Description("Set to true to include sales order delivery addresses in the export.")]
        public bool ExportDeliveryAddresses { get; set; }

        /// <summary>
        /// Should all delivery addresses be exported or only modified ones
        /// </summary>
        [Category("Delivery Address Settings"), DisplayName("Export All")]
        [Description("Set to true to export all sales order delivery addresses for each customer, or false for modified sales order delivery addresses only.")]
        public bool ExportAllDeliveryAddresses { get; set; }

        /// <summary>
        /// Should turnover information be exported
        /// </summary>
        [Category("Export Settings"), DisplayName("Export Turnover")]
        [Description("Set to true to include turnover information for each customer in the export.")]
        public bool ExportTurnover { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Class constructor
        /// </summary>
        public ExportCustomersV2() : base("customers")
        {
            // The base constructor has already set the default output to
            // sage_200_export_customers.xml from the "customers" data type.
            this.Name = "Export Customers";

            // Every optional section is off by default, so a new task requests none of the extra
            // customer data until a user enables it.
            this.ExportContacts = false;
            this.ExportAllContacts = false;
            this.ExportDeliveryAddresses = false;
            this.ExportAllDeliveryAddresses = false;
            this.ExportTurnover = false;
        }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            // A property added to this class reaches the runtime instance only if it is also
            // copied in this initializer. The booleans are copied by value at the start of the
            // run.
            return new ExportCustomersV2Runtime()
            {
                ExportContacts = this.ExportContacts,
                ExportAllContacts = this.ExportAllContacts,
                ExportDeliveryAddresses = this.ExportDeliveryAddresses,
                ExportAllDeliveryAddresses = this.ExportAllDeliveryAddresses,
                ExportTurnover = this.ExportTurnover,
            }.Run(this, progress, log, input);
        }

        #endregion
    }
}
