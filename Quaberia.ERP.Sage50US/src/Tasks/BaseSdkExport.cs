/*
 * Holds the settings shared by SDK-based export tasks: an output file, an export type and a list
 * of field filters. Their defaults are an empty file value, Modified and an empty filter list. The
 * company and document export bases add a Date Modified setting that starts from the inherited
 * LastRan value. The purchase and sales document classes add no members of their own.
 */
using System.ComponentModel;
using System.Drawing.Design;
using Quaberia.ERP.Sage50US.Lookups;
using Quaberia.ERP.Sage50US.UI;
using Quaberia.Core.Objects;
using Quaberia.ERP.Sage50US.Objects;

namespace Quaberia.ERP.Sage50US.Tasks
{
    public abstract class BaseSdkExport : BaseTask
    {
        /// <summary>
        /// The file to save the exported records to.
        /// </summary>
        [Category("File Settings"), DisplayName("Output File"), Description("The file to save the exported records to.")]
        public QuaberiaObject OutputFile { get; set; }

        /// <summary>
        /// Decides whether we export new, modified, or all records.
        /// Uses the truth table.
        /// </summary>
        [Category("Export Settings"), DisplayName("Export New, Modified or All Records"), Description("Determines whether only new, modified or all records will be exported.")]
        public ExportTypeEnum ExportType { get; set; }

        /// <summary>
        /// A list of filters to apply when exporting records from Sage50.
        /// </summary>
        [Category("Export Settings"), DisplayName("Filters"), Description("The criteria to use to filter the exported records.")]
        [EditorAttribute(typeof(FieldFilterListTypeEditor), typeof(UITypeEditor))]
        public FieldFilterList Filters { get; set; }

        public BaseSdkExport()
        {
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            ExportType = ExportTypeEnum.Modified;
            Filters = new FieldFilterList();
        }
    }

    /// <summary>
    /// WorkingDateTimeModified is protected and is not set here, unlike the user-facing
    /// DateTimeModified.
    /// </summary>
    public abstract class BaseExportCompany : BaseSdkExport
    {
        [Category("Export Settings"), DisplayName("Date Modified"), Description("Used when exporting modified records.")]
        public System.DateTime DateTimeModified { get; set; }

        protected System.DateTime WorkingDateTimeModified { get; set; }

        public BaseExportCompany()
        {
            // DateTimeModified takes the LastRan value read during construction, so a Modified
            // export starts from that point until the user changes the setting.
            DateTimeModified = LastRan;
        }
    }

    public abstract class BaseExportDocument : BaseSdkExport
    {
        [Category("Export Settings"), DisplayName("Date Modified"), Description("Used when exporting modified records.")]
        public System.DateTime DateTimeModified { get; set; }

        public BaseExportDocument()
        {
            // This works the same way as the company export base: the Date Modified setting starts
            // from LastRan as read during construction.
            DateTimeModified = LastRan;
        }
    }

    public abstract class BaseExportPurchaseDocument : BaseExportDocument
    {
    }

    public abstract class BaseExportSalesDocument : BaseExportDocument
    {
    }
}
