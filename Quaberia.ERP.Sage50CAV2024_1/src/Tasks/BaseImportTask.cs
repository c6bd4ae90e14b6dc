/*
 * Holds the editable settings shared by Sage 50 CA import tasks: the file to read, separate files
 * for records that succeed and fail, rules for alerts raised during import, and whether records
 * seen before are refused. The constructor fills in defaults, naming both output files after the
 * data type passed in by the subclass.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Quaberia.Core.Objects;
using Quaberia.Core.TypeConverters;
using Quaberia.ERP.Sage50CAV2024_1.Objects;

namespace Quaberia.ERP.Sage50CAV2024_1.Tasks
{
    public abstract class BaseImportTask : BaseTask
    {
        [Category("File Settings")]
        [DisplayName("Input File")]
        [Description("The file containing the records you wish to process.")]
        public QuaberiaObject InputFile { get; set; }

        [Category("File Settings")]
        [DisplayName("Success File")]
        [Description("The file to write successful records to.")]
        public QuaberiaObject SuccessFile { get; set; }

        [Category("File Settings")]
        [DisplayName("Fail File")]
        [Description("The file to write failed records to.")]
        public QuaberiaObject FailFile { get; set; }

        [Category("Import Settings")]
        [DisplayName("Alert Management Rules")]
        [Description("The rules to apply to manage any alerts produced by Sage 50 CA whilst importing a record.")]
        [TypeConverter(typeof(ListConverter<AlertManagementRule>))]
        public List<AlertManagementRule> AlertManagementRules { get; set; }

        /// <summary>
        /// In the import runtime, a record is refused only when this is true, its ExternalId is
        /// non-empty, and the Truth table already holds that ExternalId for this task.
        /// </summary>
        [Category("Import Settings")]
        [DisplayName("Prevent Reprocessing")]
        [Description("Prevent the same record being processed more than once.")]
        public bool PreventReprocessing { get; set; }

        public BaseImportTask(string fileDataType)
        {
            InputFile = new QuaberiaObject(QuaberiaObjectType.PreviousValue);
            // For example, "customers" gives sage_50_ca_import_customers_success.xml here and the
            // matching _fail.xml name below.
            SuccessFile = new QuaberiaObject(QuaberiaObjectType.FileValue, $"sage_50_ca_import_{fileDataType}_success.xml");
            FailFile = new QuaberiaObject(QuaberiaObjectType.FileValue, $"sage_50_ca_import_{fileDataType}_fail.xml");
            // Starts empty, so the alert manager is given no rules unless some are added.
            AlertManagementRules = new List<AlertManagementRule>() { };
        }
    }
}
