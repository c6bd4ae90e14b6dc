using System.ComponentModel;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace WeltaFen.Sage200V12
{
    /// <summary>
    /// Exports customers, optionally with contacts, delivery addresses and turnover; the work is done by
    /// ExportCustomersV2Runtime.
    /// </summary>
    [System.Serializable]
    [Task("Export Customers", "Workflow")]
    [HelpLink("sage-200/export-customers.html")]
    public class ExportCustomersV2 : BaseSdkExportTask
    {
        [Category("Contact Settings"), DisplayName("Export Contacts")]
        [Description("If contacts should be exported.")]
        public bool ExportContacts { get; set; }

        [Category("Contact Settings"), DisplayName("Export All")]
        [Description("Set to true to export all contacts for each customer, or false for modified contacts only.")]
        public bool ExportAllContacts { get; set; }

        [Category("Delivery Address Settings"), DisplayName("Export Delivery Addresses")]
        [Description("Set to true to include sales order delivery addresses in the export.")]
        public bool ExportDeliveryAddresses { get; set; }

        [Category("Delivery Address Settings"), DisplayName("Export All")]
        [Description("Set to true to export all sales order delivery addresses for each customer, or false for modified sales order delivery addresses only.")]
        public bool ExportAllDeliveryAddresses { get; set; }

        [Category("Export Settings"), DisplayName("Export Turnover")]
        [Description("Set to true to include turnover information for each customer in the export.")]
        public bool ExportTurnover { get; set; }

        public ExportCustomersV2() : base("customers")
        {
            Name = "Export Customers";
        }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            return new ExportCustomersV2Runtime()
            {
                ExportContacts = ExportContacts,
                ExportAllContacts = ExportAllContacts,
                ExportDeliveryAddresses = ExportDeliveryAddresses,
                ExportAllDeliveryAddresses = ExportAllDeliveryAddresses,
                ExportTurnover = ExportTurnover,
            }.Run<ExportCustomersV2>(this, progress, log, input);
        }
    }
}
