/*
 * Export task for B2B Wave price lists: it hands price_lists to the shared export base and reads
 * pricelists.json, adding no query parameters of its own.
 */
using Quaberia.Ecommerce.B2BWave.Objects;
using Quaberia.Core.Attributes;
using System;

namespace Quaberia.Ecommerce.B2BWave.Tasks
{
    [Serializable]
    [Task("Export Price Lists", "Workflow")]
    [HelpLink("b2b-wave/export-price-lists.html")]
    public class ExportPriceLists : B2BWaveBaseExportTask<PriceList>
    {
        public ExportPriceLists() : base("price_lists")
        {
            this.Name = "Export Price Lists";
        }

        protected override string Resource()
        {
            return "pricelists.json";
        }
    }
}
