/*
 * Exports suppliers by reusing the trader download pipeline from DownloadTraders, bound to the
 * supplier object types. It reads the "suppliers" resource and adds the supplier's bank to the
 * properties expanded for each trader.
 */
using Quaberia.Core.Attributes;
using Quaberia.ERP.Sage200Online.ApiClient;

namespace Quaberia.ERP.Sage200Online.Tasks
{
    [Task("Export Suppliers", "Workflow")]
    [HelpLink("sage-200-online/export-suppliers.html")]
    public class DownloadSuppliers : DownloadTraders<Objects.Supplier, Objects.SupplierContact, Objects.SupplierAddress, Objects.SupplierEmail, Objects.SupplierTelephone, Objects.SupplierMobile, Objects.SupplierFax, Objects.SupplierWebsite>
    {
        public DownloadSuppliers()
            : base("suppliers")
        {
            Name = "Export Suppliers";
        }

        /// <summary>
        /// The base call has to come first because DownloadTraders assigns a new Expand list;
        /// calling Add before it runs could hit a null list or be overwritten.
        /// </summary>
        protected override ODataParameters GetRequestParameters()
        {
            var parameters = base.GetRequestParameters();

            parameters.Expand.Add("bank");

            return parameters;
        }

        /// <summary>
        /// The base GetRecords reads from the resource named here.
        /// </summary>
        protected override string GetApiResourceName()
        {
            return "suppliers";
        }
    }
}
