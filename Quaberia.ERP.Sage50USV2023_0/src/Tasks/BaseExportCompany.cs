/*
 * Export settings for Sage SDK company exports. DateTimeModified is the cutoff used when exporting
 * new or modified records, and it starts at LastRan.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Quaberia.Core.Objects;

namespace Quaberia.ERP.Sage50USV2023_0.Tasks
{
    /// <summary>
    /// BaseExportCompanyRuntime reads and writes DateTimeModified through reflection by its
    /// property name, so renaming it breaks that link.
    /// </summary>
    public abstract class BaseExportCompany : BaseSdkExport
    {
        [Category ("Export Settings")]
        [DisplayName ("Date Modified")]
        [Description ("Used when exporting modified records.")]
        public DateTime DateTimeModified { get; set; }

        protected DateTime WorkingDateTimeModified { get; set; }

        public BaseExportCompany ()
            : base ()
        {
            DateTimeModified = LastRan;
        }
    }
}
