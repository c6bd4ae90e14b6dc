using System.Collections.Generic;
using System.ComponentModel;
using QuaberiaDB = Quaberia.Database.SqlBuilder;
using Quaberia.ERP.Sage50US.Objects;
using Quaberia.Core.Objects;
using Quaberia.Database.SqlBuilder.Converters;

namespace Quaberia.ERP.Sage50US.Tasks
{
    /// <summary>
    /// ODBC export settings. The defaults are modified records, an empty filter list, and a null
    /// timeout, which leaves the provider's default in place.
    /// </summary>
    public abstract class BaseOdbcExport : BaseTask
    {
        /// <summary>
        /// The file to save the exported records to.
        /// </summary>
        [Category("File Settings"), DisplayName("Output File"), Description("The file to save the exported records to.")]
        public QuaberiaObject OutputFile { get; set; }

        /// <summary>
        /// Whether new, modified, or all records should be exported.
        /// </summary>
        [Category("Export Settings"), DisplayName("Export New, Modified or All Records"), Description("Determines whether only new, modified or all records will be exported.")]
        public ExportTypeEnum ExportType { get; set; }

        /// <summary>
        /// A list of filters to apply when exporting records from Sage50.
        /// </summary>
        [Category("Export Settings"), DisplayName("Filters"), Description("The criteria to use to filter the exported records.")]
        [TypeConverter(typeof(WhereListConverter))]
        public List<QuaberiaDB.Objects.Where> Filters { get; set; }

        /// <summary>
        /// Query timeout for filtered export queries.
        /// </summary>
        [Category("Export Settings"), DisplayName("Query Timeout"), Description("Length of time (in seconds) to allow the underlying query to run.")]
        public int? QueryTimeout { get; set; }

        /// <summary>
        /// Filters must be a list and not null, because the runtime calls AddRange and Count on it.
        /// </summary>
        public BaseOdbcExport()
        {
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            ExportType = ExportTypeEnum.Modified;
            Filters = new List<QuaberiaDB.Objects.Where>();
        }
    }
}
