/*
 * Registers the currency export as a workflow task. The data type "currencies" yields the default
 * output file sage_200_export_currencies.xml, and RunInternal hands the whole run to a new
 * ExportCurrenciesV2Runtime together with this task.
 */
using System;
using WeltaFen.Sage200V10.Helpers;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace WeltaFen.Sage200V10
{
    using Quaberia.Common.Serialization;
    using WeltaFen.Objects;
    using Quaberia.Core.TypeConverters;
    using Quaberia.Database.SqlBuilder.Objects;

    [Serializable()]
    [Task("Export Currencies", "Workflow"),
    HelpLink("sage-200/export-customers.html")]
    public class ExportCurrenciesV2 : BaseSdkExportTask
    {
        #region Public Methods

        /// <summary>
        /// Class constructor
        /// </summary>
        public ExportCurrenciesV2() : base("currencies")
        {
            this.Name = "Export Currencies";
        }

        //  Main task run method
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            // The runtime's result is returned unchanged as this task's output.
            return new ExportCurrenciesV2Runtime().Run(this, progress, log, input);
        }

        #endregion
    }
}
