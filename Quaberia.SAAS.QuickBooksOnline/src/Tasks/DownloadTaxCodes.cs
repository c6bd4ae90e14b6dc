/*
 * Declares the tax code export task, binding the generic base download task to TaxCode with the
 * key "tax_codes" and setting its name; it has no ProcessRecord override.
 */
using Intuit.Ipp.Data;
using Intuit.Ipp.DataService;
using Quaberia.Core.Attributes;

namespace Quaberia.SAAS.QuickBooksOnline.Tasks
{
    /// <summary>
    /// Downloads TaxCode data from QuickBooks Online.
    /// </summary>
    [TaskAttribute("Export Tax Codes", "Workflow")]
    [HelpLink("quickbooks-online/export-tax-codes.html")]
    public class DownloadTaxCodes : BaseDownloadTask<TaxCode>
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public DownloadTaxCodes()
            : base("tax_codes")
        {
            this.Name = "Export Tax Codes";
        }
    }
}
