/*
 * Task that exports Xero tax rates as XeroTaxRate objects through the generic download base. It
 * writes them under an ArrayOfXeroTaxRate root in xero_export_tax_rates.xml by default.
 */
using AutoMapper;
using System;
using Quaberia.Core.Attributes;
using Quaberia.Core.Editors;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.SAAS.Xero.Extensions;
using Xero.Api.Common;
using Xero.Api.Core.Endpoints;
using Xero.Api.Core.Model;
using Xero.Api.Core.Response;
using XTaxRate = Quaberia.SAAS.Xero.Objects.XeroTaxRate;

namespace Quaberia.SAAS.Xero
{
    [Serializable]
    [Task("Export Tax Rates", "Workflow")]
    [HelpLink("xero/export-tax-rates.html")]
    public class DownloadTaxRates : BaseXeroDownload<XTaxRate, ITaxRatesEndpoint, TaxRatesEndpoint, TaxRate, TaxRatesResponse>
    {
        #region Constructors

        public DownloadTaxRates() : base("tax_rates")
        {
            Name = "Export Tax Rates";
        }

        #endregion Constructors

        #region GetEndpoint

        /// <summary>
        /// Returns the tax rates endpoint with no extra settings. Records reach the file only after
        /// mapping, and they get an external id only when their Id is non-empty.
        /// </summary>
        public override IXeroReadEndpoint<TaxRatesEndpoint, TaxRate, TaxRatesResponse> GetEndpoint()
        {
            return XeroApi.TaxRates;
        }

        #endregion GetEndpoint
    }
}
