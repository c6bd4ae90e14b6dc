/*
 * Declares the Export Countries workflow task, built with the base key "countries", which hands
 * each run to a new ExportCountriesRuntime along with itself, the progress, the log and the input.
 */
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace WeltaFen.Sage200V12
{
    [System.Serializable]
    [Task("Export Countries", "Workflow")]
    [HelpLink("sage-200/export-countries.html")]
    public class ExportCountries : BaseSdkExportTask
    {
        public ExportCountries() : base("countries")
        {
            Name = "Export Countries";
        }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            return new ExportCountriesRuntime().Run(this, progress, log, input);
        }
    }
}
