using System;
using System.Linq;
using WeltaFen.Sage200V10.Helpers;
using WeltaFen.Sage200V10.Objects;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Core.TypeConverters;

namespace WeltaFen.Sage200V10
{
    using Quaberia.Common.Serialization;
    using WeltaFen.Objects;
    using Quaberia.Database.SqlBuilder.Objects;

    /// <summary>
    /// Exports price bands through the shared SDK export base.
    /// </summary>
    [Serializable()]
    [Task("Export Price Bands", "Workflow"),
    HelpLink("sage-200/export-price-bands.html")]
    public class ExportPriceBandsV3 : BaseSdkExportTask
    {
        #region Private Consts
        /// <summary>
        /// DecimalPrecision is declared here but RunInternal does not pass it to the runtime.
        /// </summary>
        private const int DecimalPrecision = 5;
        #endregion

        #region Public Methods

        /// <summary>
        /// Class constructor
        /// </summary>
        public ExportPriceBandsV3() : base("price_bands")
        {
            this.Name = "Export Price Bands";
        }

        /// <summary>
        /// Main runtime method for the task
        /// </summary>
        /// <param name="progress">The IProgress interface to report progress with</param>
        /// <param name="log">The ILog interface to write logging with</param>
        /// <param name="input">The QuaberiaObject input from the parent tasks</param>
        /// <returns>The QuaberiaObject results of the task</returns>
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            // A new runtime per run, with the settings taken from this task.
            return new ExportPriceBandsV3Runtime().Run(this, progress, log, input);
        }

        #endregion

    }
}
