/*
 * Defines a workflow task that exports product price rows from Sage 200 Online on the plain
 * download base, without date filtering, sorting each request by price identifier.
 */
using System.Collections.Generic;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.ERP.Sage200Online.ApiClient;
using Quaberia.ERP.Sage200Online.Objects;

namespace Quaberia.ERP.Sage200Online.Tasks
{
    [Task("Export Price Bands", "Workflow")]
    [HelpLink("sage-200-online/export-price-bands.html")]
    public class DownloadPriceBands : BaseDownloadTask<ProductPriceView>
    {
        public DownloadPriceBands() : base("price_bands") { Name = "Export Price Bands"; }

        #region Interface

        protected override IEnumerable<ProductPriceView> GetRecords(ODataParameters parameters)
        {
            // Overwrites any ordering already in the parameters with a fixed sort on
            // product_price_id before the product_price_views resource is read.
            parameters.OrderBy = "product_price_id";
            return Client.Get<ProductPriceView>("product_price_views", parameters);
        }

        #endregion
    }
}
