/*
 * Exports customers from the v2 customers resource. The export settings can limit it to customers
 * created or modified since a given date, and for each record returned the linked address data can
 * be fetched as well.
 */
using RestSharp;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Quaberia.Core.Attributes;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.BigCommerceV3.ApiClient;
using Quaberia.Ecommerce.BigCommerceV3.Objects;

namespace Quaberia.Ecommerce.BigCommerceV3.Tasks
{
    [Serializable]
    [Task("Export Customers", "Workflow")]
    [HelpLink("bigcommerce-v3/export-customers.html")]
    public class ExportCustomers : BaseFilterableExportTask<Customer, ApiResponseV2Array<Customer>, NewModifiedAllExportSettings, NewModifiedAllEnum>
    {
        #region Attributes

        [Category("Export Settings")]
        [DisplayName("Export Addresses")]
        [Description("Set to true to export detailed address information")]
        public bool ExportAddresses { get; set; }

        #endregion

        public ExportCustomers()
        {
            Name = "Export Customers";

            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "big_commerce_export_customers.xml");
            // Address details are exported by default.
            ExportAddresses = true;
        }

        protected override string GetResource()
        {
            return "v2/customers";
        }

        /// <summary>
        /// A Modified export sends min_date_modified and a New export sends min_date_created, each
        /// using its own date from the settings. Any other export type adds no date parameter and
        /// so exports every customer.
        /// </summary>
        protected override void AddParameters(List<Parameter> parameters)
        {
            if (ExportSettings.ExportType == NewModifiedAllEnum.Modified)
            {
                parameters.Add(new QueryParameter("min_date_modified", GetFormattedDateParameter(ExportSettings.DateTimeModified)));
            }
            else if (ExportSettings.ExportType == NewModifiedAllEnum.New)
            {
                parameters.Add(new QueryParameter("min_date_created", GetFormattedDateParameter(ExportSettings.DateTimeCreated)));
            }
        }

        /// <summary>
        /// Called for each customer record. Address data is fetched only when ExportAddresses is
        /// set, so turning it off saves one linked request per customer.
        /// </summary>
        protected override void ProcessRecord(Customer record)
        {
            if (ExportAddresses)
            {
                LinkedResourceHelper.FetchLinkedData(record.addresses);
            }
        }
           
    }
}
