/*
 * Holds the settings shared by purchase document import tasks: how to match vendors when no name
 * is given, and whether missing vendors and items are created automatically. The constructor
 * passes the file data type to BaseImportTask and sets the defaults.
 */
using Quaberia.Core.Objects;
using Quaberia.ERP.Sage50CAV2024_1.Objects;
using System.ComponentModel;
using Quaberia.Core.TypeConverters;
using System.Collections.Generic;

namespace Quaberia.ERP.Sage50CAV2024_1.Tasks
{
	public abstract class ImportPurchaseDocuments : BaseImportTask
	{
        [CategoryAttribute("Import Settings")]
        [DisplayNameAttribute("Vendor Match Fields")]
        [Description("Select the fields to use to identify matching customers/vendors in Sage. This will only take effect when a name is not provided.")]
        [TypeConverter(typeof(ListConverter<TraderMatchFieldEnum>))]
        public List<TraderMatchFieldEnum> MatchFields { get; set; }

        [Category("Import Settings")]
        [DisplayName("Auto Create Vendors")]
        [Description("Automatically create the vendor in Sage 50 CA if it doesn't already exist.")]
        public bool AutoCreateVendors { get; set; }

        [Category("Import Settings")]
        [DisplayName("Auto Create Items")]
        [Description("Automatically create items in Sage 50 CA where they don't already exist.")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public AutoCreateItemsSettings AutoCreateItems { get; set; }

        public ImportPurchaseDocuments(string fileDataType)
			: base(fileDataType)
		{
            MatchFields = new List<TraderMatchFieldEnum>();
            AutoCreateVendors = false;
            AutoCreateItems = new AutoCreateItemsSettings();
            // Reprocessing is prevented by default here, while the customer and item imports set
            // it to false. The other defaults are no match fields, no vendor auto-creation and a
            // new default AutoCreateItemsSettings.
            PreventReprocessing = true;
        }
	}
}
