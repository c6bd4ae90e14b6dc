/*
 * Registers the Sage 200 locations export as a workflow task, passing "locations" to the base
 * task; each run hands itself, progress, log and input to a new ExportLocationsRuntime.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace WeltaFen.Sage200V12
{
    [Serializable]
    [Task("Export Locations", "Workflow")]
    [HelpLink("sage-200/export-locations.html")]
    public class ExportLocations : BaseSdkExportTask
    {
        public ExportLocations() : base("locations")
        {
            Name = "Export Locations";
        }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            return new ExportLocationsRuntime().Run<ExportLocations>(this, progress, log, input);
        }
    }
}
