using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace WeltaFen.Sage200V12
{
    /// <summary>
    /// Exports price bands as price lists with their item prices; the work is done by ExportPriceBandsV3Runtime.
    /// </summary>
    [System.Serializable]
    [Task("Export Price Bands", "Workflow")]
    [HelpLink("sage-200/export-price-bands.html")]
    public class ExportPriceBandsV3 : BaseSdkExportTask
    {
        public ExportPriceBandsV3() : base("price_bands")
        {
            Name = "Export Price Bands";
        }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            return new ExportPriceBandsV3Runtime().Run<ExportPriceBandsV3>(this, progress, log, input);
        }
    }
}
