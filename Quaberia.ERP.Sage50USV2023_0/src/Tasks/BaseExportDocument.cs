/*
 * Export settings for Sage SDK transaction exports. DateTimeModified is the cutoff used when
 * exporting new or modified documents, and it starts at LastRan.
 */
using System;
using System.ComponentModel;
using Quaberia.Core.Objects;
using Quaberia.ERP.Sage50USV2023_0.Objects;

namespace Quaberia.ERP.Sage50USV2023_0.Tasks
{
    public abstract class BaseExportDocument : BaseSdkExport
    {
        [Category ("Export Settings")]
        [DisplayName ("Date Modified")]
        [Description ("Used when exporting modified records.")]
        public DateTime DateTimeModified { get; set; }

        public BaseExportDocument ()
            : base ()
        {
            DateTimeModified = LastRan;
        }
    }
}
