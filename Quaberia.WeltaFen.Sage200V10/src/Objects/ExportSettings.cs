using System;
using System.ComponentModel;
using Quaberia.Core.Objects;

namespace WeltaFen.Sage200V10.Objects
{
    /// <summary>
    /// Which records an export reads: all, those changed since an OpLock (modified) or those
    /// created since a date (new), with the paging of the SDK exports.
    /// </summary>
    [Serializable]
    public class ExportSettings
    {
        [Category("Export Settings")]
        [DisplayName("Export Modified, New or All Records")]
        [Description("If modified, new or all records should be exported.")]
        public ExportTypeEnum ExportType { get; set; }

        [Category("Export Settings")]
        [DisplayName("Op Lock")]
        [Description("Used when exporting modified records.")]
        public virtual long? OpLock { get; set; }

        [Category("Export Settings")]
        [DisplayName("Date Created")]
        [Description("Used when exporting new records.")]
        public DateTime DateTimeCreated { get; set; }

        [Category("Export Settings")]
        [DisplayName("Page Size")]
        [Description("The most records read at a time.")]
        public int PageSize { get; set; }

        [Category("Export Settings")]
        [DisplayName("Timeout")]
        [Description("The query timeout in seconds.")]
        public int Timeout { get; set; }

        /// <summary>The OpLock, 0 when none is set.</summary>
        [Browsable(false)]
        public long OpLockValue => OpLock ?? 0;

        /// <summary>The OpLock as the SQL literal compared with the OpLock (rowversion) columns.</summary>
        [Browsable(false)]
        public string OpLockQueryValue => "0x" + OpLockValue.ToString("X16");

        public ExportSettings()
        {
            ExportType = ExportTypeEnum.Modified;
            OpLock = 0;
            DateTimeCreated = DateTime.Today;
            PageSize = 1000;
            Timeout = 30;
        }

        /// <summary>Whether the settings can run: a modified export needs an OpLock.</summary>
        public bool Valid()
        {
            return ExportType != ExportTypeEnum.Modified || OpLock.HasValue;
        }

        public override string ToString()
        {
            switch (ExportType)
            {
                case ExportTypeEnum.All:
                    return "All records";
                case ExportTypeEnum.Modified:
                    return string.Format("Modified records (OpLock > {0})", OpLockValue);
                case ExportTypeEnum.New:
                    return string.Format("New records (created since {0})", DateTimeCreated);
            }
            return string.Empty;
        }
    }

    /// <summary>
    /// An SDK export task as its settings see it: it can read the highest OpLock held in Sage.
    /// </summary>
    public interface IBaseSdkExportTask
    {
        long? GetHighestOplockValueFromSage();
    }
}
