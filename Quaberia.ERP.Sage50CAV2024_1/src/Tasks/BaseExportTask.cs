/*
 * Holds the editable settings shared by Sage 50 CA export tasks: where the XML is written, which
 * records to pick, extra filter conditions and how many records to read per batch. The attributes
 * group and label each setting for a property grid, and the type converters let the export
 * settings and filter list expand there. The constructor supplies defaults so a new task has
 * usable values.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Quaberia.Core.Objects;
using Quaberia.Database.SqlBuilder.Converters;
using Quaberia.Database.SqlBuilder.Objects;
using Quaberia.ERP.Sage50CAV2024_1.Objects;

namespace Quaberia.ERP.Sage50CAV2024_1.Tasks
{
    public abstract class BaseExportTask<TRecord> : BaseTask where TRecord : Model.BaseObject, new()
    {
        [Category("File Settings")]
        [DisplayName("Output File")]
        [Description("The file to save the exported records to.")]
        public QuaberiaObject OutputFile { get; set; }

        [Category("Export Settings")]
        [DisplayName("Records to Export")]
        [Description("Used to determine whether new, modified or all records will be exported.")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public ExportSettings ExportSettings { get; set; }

        [Category("Export Settings")]
        [DisplayName("Filters")]
        [Description("The criteria to use to filter the exported records.")]
        [TypeConverter(typeof(WhereListConverter))]
        public List<Where> Filters { get; set; }

        [Category("Export Settings")]
        [DisplayName("Page Size")]
        [Description("The maximum number of records to read from Sage in each batch. Increasing this may speed up the export, but will use more memory.")]
        public int PageSize { get; set; }

        public BaseExportTask(string fileDataType)
        {
            // The file name is built from the subclass's data type, so passing "customers" gives
            // sage_50_ca_export_customers.xml.
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, $"sage_50_ca_export_{fileDataType}.xml");
            ExportSettings = new ExportSettings();
            Filters = new List<Where>();
            // The export runtime passes this many IDs to each record query: with 100 and 250 IDs,
            // it runs three queries of 100, 100 and 50.
            PageSize = 100;
        }
    }
}
