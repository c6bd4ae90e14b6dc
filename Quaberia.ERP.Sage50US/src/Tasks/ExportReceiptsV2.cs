using System;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.ERP.Sage50US.Objects;
using System.ComponentModel;

namespace Quaberia.ERP.Sage50US.Tasks
{
    /// <summary>
    /// Defines the <see cref="ExportReceiptsV2" />.
    /// </summary>
    [Task("Export Receipts", "Workflow")]
    [HelpLink("sage-50-us/export-receipts.html")]
    public class ExportReceiptsV2 : BaseOdbcExport
    {
        /// <summary>
        /// Gets or sets the DateTimeModified.
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Date Modified")]
        [Description("Used when exporting modified records.")]
        public DateTime DateTimeModified { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExportReceiptsV2"/> class.
        /// </summary>
        public ExportReceiptsV2() : base()
        {
            // Keeps the same display name and default file as ExportReceipts, so existing
            // workflows see the same task.
            Name = "Export Receipts";
            OutputFile.Value = "sage_50_us_export_receipts.xml";
            // By default only records modified from today onward are picked up when exporting
            // modified records; set an earlier date to include older changes.
            DateTimeModified = DateTime.Today;
        }

        /// <summary>
        /// The RunInternal.
        /// </summary>
        /// <param name="progress">The progress<see cref="IProgress"/>.</param>
        /// <param name="log">The log<see cref="ILog"/>.</param>
        /// <param name="input">The input<see cref="QuaberiaObject"/>.</param>
        /// <returns>The <see cref="QuaberiaObject"/>.</returns>
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            // QueryTimeout is passed on because this runtime reads through ODBC, unlike the
            // API-based ExportReceipts.
            return new ExportReceiptsV2Runtime
            {
                OutputFile = this.OutputFile,
                ExportType = this.ExportType,
                Filters = this.Filters,
                QueryTimeout = this.QueryTimeout,
                DateTimeModified = DateTimeModified
            }.Run(this, progress, log, input);
        }
    }
}
