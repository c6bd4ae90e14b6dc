/*
 * Holds the user-editable settings for exports that go through the Sage SDK: the output file,
 * whether new, modified or all records are exported, and field filters.
 */
using System.ComponentModel;
using System.Drawing.Design;
using Quaberia.Core.Objects;
using Quaberia.ERP.Sage50USV2023_0.Lookups;
using Quaberia.ERP.Sage50USV2023_0.UI;

namespace Quaberia.ERP.Sage50USV2023_0.Tasks
{
    public abstract class BaseSdkExport : BaseTask
    {
        /// <summary>
        /// By default only new records are exported, with an empty filter list rather than null.
        /// </summary>
        public BaseSdkExport()
            : base()
        {
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            ExportType = ExportTypeEnum.New;
            Filters = new FieldFilterList();
        }

        #region File Settings
        [Category("File Settings")]
        [DisplayName("Output File")]
        [Description("The file to save the exported records to.")]
        public QuaberiaObject OutputFile { get; set; }
        #endregion

        #region Export Settings
        [Category("Export Settings")]
        [DisplayName("Export New, Modified or All Records")]
        [Description("Determines whether only new, modified or all records will be exported.")]
        public ExportTypeEnum ExportType { get; set; }

        /// <summary>
        /// Filters are edited in the property grid through FieldFilterListTypeEditor, registered as
        /// a UITypeEditor.
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Filters")]
        [Description("The criteria to use to filter the exported records.")]
        [EditorAttribute(typeof(FieldFilterListTypeEditor), typeof(UITypeEditor))]
        public FieldFilterList Filters { get; set; }
        #endregion
    }
}
