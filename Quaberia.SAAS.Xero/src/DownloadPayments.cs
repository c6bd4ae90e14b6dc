/*
 * Task that exports Xero payments as XeroPayment objects through the date-filterable download
 * base, with xero_export_payments.xml as the default output file.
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
using XPayment = Quaberia.SAAS.Xero.Objects.XeroPayment;

namespace Quaberia.SAAS.Xero
{
    [Serializable]
    [Task("Export Payments", "Workflow")]
    [HelpLink("xero/export-payments.html")]
    public class DownloadPayments : BaseXeroDateFilterableDownload<XPayment, IPaymentsEndpoint, PaymentsEndpoint, Payment, PaymentsResponse>
    {
        #region Constructors

        public DownloadPayments() : base("payments")
        {
            Name = "Export Payments";
        }

        #endregion Constructors

        #region GetDateFilterableEndpoint

        /// <summary>
        /// Returns the payments endpoint unchanged, with no per-task settings applied.
        /// </summary>
        public override IXeroReadEndpoint<PaymentsEndpoint, Payment, PaymentsResponse> GetDateFilterableEndpoint()
        {
            return XeroApi.Payments;
        }

        #endregion GetDateFilterableEndpoint
    }
}
