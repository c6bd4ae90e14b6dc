/*
 * Registers the sales allocation session export as a workflow task. The base class receives
 * "saes_allocation_sessions", giving a default output of
 * sage_200_export_saes_allocation_sessions.xml. Each run is delegated to a new
 * ExportAllocationSessionsV2Runtime.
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
    [Task("Export Sales Allocation Sessions", "Workflow"),
    HelpLink("sage-200/export-allocations.html")]
    public class ExportAllocationSessionsV2 : BaseSdkExportTask
    {
        #region Public Methods

        /// <summary>
        /// Class constructor
        /// </summary>
        public ExportAllocationSessionsV2() : base("saes_allocation_sessions")
        {
            this.Name = "Export Sales Allocation Sessions";
        }

        //  Main task run method
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            // A new runtime is built on every call, so nothing held in it carries over between
            // runs.
            return new ExportAllocationSessionsV2Runtime().Run(this, progress, log, input);
        }

        #endregion
    }
}
