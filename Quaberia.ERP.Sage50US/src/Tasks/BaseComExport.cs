namespace Quaberia.ERP.Sage50US.Tasks
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;

    using Quaberia.ERP.Sage50US.Objects.COM;
    using Quaberia.ERP.Sage50US.UI;

    using Quaberia.Core;
    using Quaberia.Core.Objects;

    /// <summary>
    /// Represents a Task that exports Sage50US by using COM Export objects.
    /// </summary>
    public abstract class BaseComExport<F> : BaseTask
        where F : Enum
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BaseComExport{F}" /> class.
        /// </summary>
        public BaseComExport()
        {
            // New tasks default to exporting all records, with no filter criteria and an empty
            // file-typed output.
            ExportType = ExportTypeEnum.All;
            // Filters is abstract, so this assignment goes through the derived class's setter.
            // That setter runs before the derived constructor body.
            Filters = new List<ComExportFilter<F>>();
            // The output is created as a File object so the designer treats it as a file setting.
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
        }

        /// <summary>
        /// Gets or sets the type of records to export.
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Export New, Modified or All Records")]
        [Description("Determines whether only new, modified or all records will be exported.")]
        public ExportTypeEnum ExportType { get; set; }

        /// <summary>
        /// Gets or sets the criteria to use to filter the exported records.
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Filters")]
        [Description("The criteria to use to filter the exported records.")]
        public abstract List<ComExportFilter<F>> Filters { get; set; }

        /// <summary>
        /// Gets or sets the output file the exported data will be saved to.
        /// </summary>
        [Category("File Settings")]
        [DisplayName("Output File")]
        [Description("The file to save the exported records to.")]
        public QuaberiaObject OutputFile { get; set; }
    }
}
