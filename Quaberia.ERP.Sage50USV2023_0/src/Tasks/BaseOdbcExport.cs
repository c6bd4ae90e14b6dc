/*
 * Holds the user-editable settings for exports that read Sage data through ODBC: the output file,
 * whether new, modified or all records are exported, extra WHERE filters, and an optional query
 * timeout in seconds.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Quaberia.Core.Objects;
using Quaberia.Database.SqlBuilder.Converters;
using Quaberia.Database.SqlBuilder.Objects;

namespace Quaberia.ERP.Sage50USV2023_0.Tasks
{
    public abstract class BaseOdbcExport : BaseTask
    {
        /// <summary>
        /// By default only new records are exported, there are no filters, and QueryTimeout is left
        /// null.
        /// </summary>
        public BaseOdbcExport()
            : base()
        {
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            ExportType = ExportTypeEnum.New;
            Filters = new List<Where>();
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
        /// Edited through WhereListConverter; the list starts empty rather than null.
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Filters")]
        [Description("The criteria to use to filter the exported records.")]
        [TypeConverter(typeof(WhereListConverter))]
        public List<Where> Filters { get; set; }

        /// <summary>
        /// Nullable, so leaving it unset is distinct from an explicit value such as zero.
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Query Timeout")]
        [Description("Length of time (in seconds) to allow the underlying query to run.")]
        public int? QueryTimeout { get; set; }
        #endregion
    }
}
