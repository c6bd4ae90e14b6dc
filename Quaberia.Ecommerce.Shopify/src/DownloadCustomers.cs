/*
 * Exports Shopify customers, with an optional From ID lower bound and a date filter. As in the
 * other download tasks, the date goes into the created-at or updated-at slot based on the export
 * type, and CountRecords and GetRecords must match. Upgrade turns the legacy DownloadAll and
 * DownloadFrom properties into ExportSettings. Each record passes through the base ProcessRecord.
 * When ExportMetaData is on, each customer that has an Id gets one extra API call to attach its
 * meta fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Quaberia.Core.Attributes;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.Shopify.Model;

namespace Quaberia.Ecommerce.Shopify
{
    [Serializable]
    [Task("Export Customers", "Workflow")]
    [HelpLink("shopify/export-customers.html")]
    public class DownloadCustomers : BaseDateFilterableDownloadTask<Customer, CustomerListResponse>
    {
        public DownloadCustomers()
            : base("customers")
        {
            Name = "Export Customers";
            
            FromId = new QuaberiaObject(QuaberiaObjectType.StaticValue, 0);

            DownloadAll = false;
            // The local time at construction. It only takes effect as the start date when Upgrade
            // converts legacy settings.
            DownloadFrom = DateTime.Now;

            ExportMetaData = false;
        }

        /// <summary>
        /// These legacy settings are hidden from the grid and are read only by Upgrade.
        /// </summary>
        [Browsable(false)]
        public bool DownloadAll { get; set; }
        [Browsable(false)]
        public DateTime DownloadFrom { get; set; }

        [Category("Export Settings"), DisplayName("Export Customer Meta Fields"), Description("Optionally export the data within custom meta fields on Shopify customers.")]
        public bool ExportMetaData { get; set; }
        [Category("Export Settings"), DisplayName("From ID"), Description("Only export customers with an ID number greater than this")]
        public QuaberiaObject FromId { get; set; }

        /// <summary>
        /// Settings saved by versions before the cutoff are converted to ExportSettings:
        /// DownloadAll maps to All, otherwise to Modified, starting at DownloadFrom.
        /// </summary>
        public override void Upgrade(Version serializedVersion)
        {
            Version upcutoff = new Version("2021.5.1");

            if (ShouldUpgrade(serializedVersion, upcutoff))
            {
                // A new ExportSettings object replaces the old one outright, so any other values
                // it held fall back to the new object's defaults.
                ExportSettings = new Objects.ExportSettings()
                {
                    ExportType = DownloadAll ? ExportTypeEnum.All : ExportTypeEnum.Modified,
                    DateTimeModified = DownloadFrom
                };
            }
        }

        protected override int? CountRecords()
        {
            if (ExportSettings.ExportType == ExportTypeEnum.Modified)
            {
                // With Modified, the date becomes the updated-at minimum. From ID is parsed again
                // on every call.
                return Client.Customers.GetCustomerCount(null, GetDateFilter(), ParseFromId(FromId, "From ID")).Count;
            }
            else
            {
                return Client.Customers.GetCustomerCount(GetDateFilter(), null, ParseFromId(FromId, "From ID")).Count;
            }
        }
        
        protected override CustomerListResponse GetRecords()
        {
            if (ExportSettings.ExportType == ExportTypeEnum.Modified)
            {
                return Client.Customers.GetCustomers(PageSize, null, GetDateFilter(), ParseFromId(FromId, "From ID"));
            }
            else
            {
                return Client.Customers.GetCustomers(PageSize, GetDateFilter(), null, ParseFromId(FromId, "From ID"));
            }
        }

        protected override List<Customer> GetRecordsById(List<long> ids)
        {
            // Null date and From ID filters mean only the id list narrows this request.
            return Client.Customers.GetCustomers(PageSize, null, null, null, ids).Customers;
        }

        protected override void ProcessRecord(Customer record)
        {
            // The base processing runs first, so meta fields are attached only after it.
            base.ProcessRecord(record);

            if (ExportMetaData)
            {
                // Customers without an Id are skipped, because the meta field lookup needs a
                // numeric owner id.
                if (record.Id.HasValue)
                {
                    // The fetched list replaces any MetaFields the record already held.
                    record.MetaFields = Client.MetaFields.GetMetaFields("customers", record.Id.Value).MetaFields;
                }
            }
        }
    }
}
