/*
 * Declares the shared import settings for sales document tasks: how customers are matched, and
 * whether missing customers and items are created. Concrete tasks derive from this class and pass
 * their file data type to the base import task.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.ERP.Sage50CAV2024_1.Objects;
using Quaberia.ERP.Sage50CAV2024_1.Model;
using Quaberia.Core.TypeConverters;
using Quaberia.Database.SqlBuilder.Interfaces;
using SimplySDK;

namespace Quaberia.ERP.Sage50CAV2024_1.Tasks
{
    public abstract class ImportSalesDocuments : BaseImportTask
    {
        /// <summary>
        /// The list starts empty; its description says it applies only when a record gives no
        /// customer name.
        /// </summary>
        [Category("Import Settings")]
        [DisplayName("Customer Match Fields")]
        [Description("Select the fields to use to identify matching customers/vendors in Sage. This will only take effect when a name is not provided.")]
        [TypeConverter(typeof(ListConverter<TraderMatchFieldEnum>))]
        public List<TraderMatchFieldEnum> MatchFields { get; set; }

        [Category("Import Settings")]
        [DisplayName("Auto Create Customers")]
        [Description("Automatically create customers in Sage 50 CA where they don't already exist.")]
        public bool AutoCreateCustomers { get; set; }

        [Category("Import Settings")]
        [DisplayName("Auto Create Items")]
        [Description("Automatically create items in Sage 50 CA where they don't already exist.")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public AutoCreateItemsSettings AutoCreateItems { get; set; }

        /// <summary>
        /// By default, matching is empty, customer creation is off, and reprocessing prevention is
        /// on. The items settings object is created here so it is not null when a task is first
        /// built.
        /// </summary>
        public ImportSalesDocuments(string fileDataType) : base(fileDataType)
        {
            MatchFields = new List<TraderMatchFieldEnum>();
            AutoCreateCustomers = false;
            AutoCreateItems = new AutoCreateItemsSettings();
            PreventReprocessing = true;
        }
    }
}
