using System;
using Quaberia.Common.Serialization;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Objects;

namespace Quaberia.SAAS.Eskimo
{
    /// <summary>
    /// Base for single-call exports filtered by a modified-since date, which moves forward after
    /// each successful run.
    /// </summary>
    public abstract class EskimoBaseExportTask<T> : EskimoBase
    {
        /// <summary>
        /// Retrieve all items from the API.
        /// </summary>
        public bool ExportAll { get; set; }

        public DateTime ExportDate { get; set; }

        /// <summary>
        /// The file to write the return data to.
        /// </summary>
        public QuaberiaObject OutputFile { get; set; }

        /// <summary>
        /// Gets or sets a value indicating the maximum number of records to return during this task.
        /// </summary>
        public int? RecordLimit { get; set; }

        /// <summary>
        /// Gets or sets a value indicating the recordCount query parameter.
        /// </summary>
        public int? RecordCount { get; set; }

        /// <summary>
        /// Gets or sets a value indicating the start position of the products query parameter .
        /// </summary>
        public int? StartPosition { get; set; }

        /// <summary>
        /// Date actually sent to the API for this run; MinValue when ExportAll is set.
        /// </summary>
        protected DateTime _workingExportDate;

        public EskimoBaseExportTask(string type) : base()
        {
            this.ExportAll = false;
            // First run defaults to changes from the last day.
            this.ExportDate = DateTime.Now.AddDays(-1);
            this.OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, $"eskimo_export_{type}.xml");

            RecordLimit = 10000;
            RecordCount = 10000;
            StartPosition = 1;
        }

        /// <summary>
        /// Exports records.
        /// </summary>
        /// <returns></returns>
        protected abstract Api.EskimoApiResponse<System.Collections.Generic.List<T>> Export();

        /// <inheritdoc />
        protected override QuaberiaObject RunEskimoInternal()
        {
            var runStartDate = DateTime.Now;

            // Get the output file stream.
            using (var outputFileStream = OutputFile.OpenWrite("OutputFile"))
            {
                // ExportAll sends MinValue so the date filter matches every record without
                // changing the stored ExportDate.
                _workingExportDate = ExportAll ? DateTime.MinValue : ExportDate;
                var apiResult = Export();

                SerializeStreamHelper.Serialize(outputFileStream, apiResult.Data);

                OutCount = apiResult.Data.Count;
            }

            if (OutCount > 0)
            {
                LastResult = ResultCode.SuccessData;
            }
            else
            {
                LastResult = ResultCode.SuccessNoData;
            }
            
            // NoResults counts as success too, so the next run starts from now even when nothing
            // was returned.
            if (LastResult.Success())
            {
                // Taken before the export starts, so records changed during the run are
                // included next time.
                ExportDate = runStartDate;
            }

            return OutputFile.ToTaskReturnFile();
        }
    }
}
