using System.Collections.Generic;
using Quaberia.SAAS.ShipStation.Model;

namespace Quaberia.SAAS.ShipStation.Objects
{
    /// <summary>
    /// Class defining results of page processing during import task run.
    /// </summary>
    /// <typeparam name="T">Type of record</typeparam>
    public class PageImportResult<T> where T : Record
    {
        /// <summary>
        /// Lists of records that were successfully imported.
        /// </summary>
        public IList<T> SuccessfulImports { get; set; } = new List<T>();

        /// <summary>
        /// Lists of records that failed to import.
        /// </summary>
        public IList<T> FailedImports { get; set; } = new List<T>();
    }
}
