/*
 * Task that exports Xero invoices as XeroInvoice objects through the date-filterable download
 * base. It writes to xero_export_invoices.xml unless another output file is set.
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
using XInvoice = Quaberia.SAAS.Xero.Objects.XeroInvoice;

namespace Quaberia.SAAS.Xero
{
    [Serializable]
    [Task("Export Invoices", "Workflow")]
    [HelpLink("xero/export-invoices.html")]
    public class DownloadInvoices : BaseXeroDateFilterableDownload<XInvoice, IInvoicesEndpoint, InvoicesEndpoint, Invoice, InvoicesResponse>
    {
        #region Constructors

        public DownloadInvoices() : base("invoices")
        {
            Name = "Export Invoices";
        }

        #endregion Constructors

        #region GetDateFilterableEndpoint

        /// <summary>
        /// Returns the invoices endpoint with no extra settings, such as the archived option the
        /// contacts task applies.
        /// </summary>
        public override IXeroReadEndpoint<InvoicesEndpoint, Invoice, InvoicesResponse> GetDateFilterableEndpoint()
        {
            return XeroApi.Invoices;
        }

        #endregion GetDateFilterableEndpoint
    }
}
