/*
 * Task that exports Xero repeating invoices as XeroRepeatingInvoice objects. It uses the generic
 * download base directly instead of the date-filterable one, so its only criteria come from the
 * Filter setting. It writes to xero_export_repeating_invoices.xml by default.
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
using XRepeatingInvoice = Quaberia.SAAS.Xero.Objects.XeroRepeatingInvoice;

namespace Quaberia.SAAS.Xero
{
    [Serializable]
    [Task("Export Repeating Invoices", "Workflow")]
    [HelpLink("xero/export-repeating-invoices.html")]
    public class DownloadRepeatingInvoices : BaseXeroDownload<XRepeatingInvoice, IRepeatingInvoicesEndpoint, RepeatingInvoicesEndpoint, RepeatingInvoice, RepeatingInvoicesResponse>
    {
        #region Constructors

        public DownloadRepeatingInvoices() : base("repeating_invoices")
        {
            Name = "Export Repeating Invoices";
        }

        #endregion Constructors

        #region GetEndpoint

        /// <summary>
        /// Supplies the repeating invoices endpoint unchanged; mapping to XeroRepeatingInvoice and
        /// the external id step happen in the base.
        /// </summary>
        public override IXeroReadEndpoint<RepeatingInvoicesEndpoint, RepeatingInvoice, RepeatingInvoicesResponse> GetEndpoint()
        {
            return XeroApi.RepeatingInvoices;
        }

        #endregion GetEndpoint
    }
}
