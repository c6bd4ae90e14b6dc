using System.Collections.Specialized;
using Quaberia.Core.Attributes;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.ManoMano.API;
using Quaberia.Ecommerce.ManoMano.API.Model.Offers;

namespace Quaberia.Ecommerce.ManoMano.Tasks
{
    /// <summary>
    /// This task exports products from Mano Mano.
    /// </summary>
    [HelpLink("mano-mano/export-products.html")]
    [Task("Export Products", "Workflow")]
    public class ExportProducts : BaseManoManoExportTask<Product>
    {
        #region Constructors

        /// <summary>
        /// Next links may point at this path. It is rewritten to the resource used for the first
        /// page, so every page hits the same endpoint.
        /// </summary>
        private const string NextLinkFind = "offer-management/api/v1/inbound-offers";

        /// <summary>
        /// Instantiates a new instance of the ExportProducts class.
        /// </summary>
        public ExportProducts() : base("products")
        {
            this.Name = "Export Products";
        }
        #endregion

        #region ProtectedMethods
        /// <summary>
        ///     Gets the query parameters to be used when making the request.
        /// </summary>
        /// <returns></returns>
        protected override NameValueCollection GetQueryParameters()
        {
            NameValueCollection nvc = new NameValueCollection();
            // Always starts at page 1 with 50 records per page; later pages come from the next
            // link. This task applies no date filter.
            nvc.Add("seller_contract_id", base.Connection.SellerContractID.ToString());
            nvc.Add("limit", "50");
            nvc.Add("page", "1");

            return nvc;
        }

        /// <summary>
        /// Gets the query parameters to use when using the next link.
        /// </summary>
        /// <param name="nextLink"></param>
        /// <returns></returns>
        protected override NameValueCollection GetQueryParametersFromNextLink(string nextLink)
        {
            if (nextLink.Contains(NextLinkFind))
            {
                nextLink = nextLink.Replace(NextLinkFind, "api/v1/offer-information/offers");
            }

            return base.GetQueryParametersFromNextLink(nextLink);
        }

        /// <summary>
        /// Gets the resource to exectue the call against.
        /// </summary>
        /// <returns></returns>
        protected override string GetResource()
        {
            return "api/v1/offer-information/offers";
        }

        /// <summary>
        /// Gets the resource to execute the call against when using the next link.
        /// </summary>
        /// <param name="nextLink"></param>
        /// <returns></returns>
        protected override string GetResourceFromNextLink(string nextLink)
        {
            if (nextLink.Contains(NextLinkFind))
            {
                nextLink = nextLink.Replace(NextLinkFind, "api/v1/offer-information/offers");
            }

            return base.GetResourceFromNextLink(nextLink);
        }
        #endregion
    }
}
