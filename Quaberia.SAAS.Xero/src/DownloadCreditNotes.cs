/*
 * Task that exports Xero credit notes as XeroCreditNote objects. It plugs the credit notes
 * endpoint into the date-filterable download base, and its default output is
 * xero_export_credit_notes.xml.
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
using XCreditNote = Quaberia.SAAS.Xero.Objects.XeroCreditNote;

namespace Quaberia.SAAS.Xero
{
    [Serializable]
    [Task("Export Credit Notes", "Workflow")]
    [HelpLink("xero/export-credit-notes.html")]
    public class DownloadCreditNotes : BaseXeroDateFilterableDownload<XCreditNote, ICreditNotesEndpoint, CreditNotesEndpoint, CreditNote, CreditNotesResponse>
    {
        #region Constructors

        public DownloadCreditNotes() : base("credit_notes")
        {
            Name = "Export Credit Notes";
        }

        #endregion Constructors

        #region GetDateFilterableEndpoint

        /// <summary>
        /// Returns the endpoint with no settings of its own, unlike the contacts task, which
        /// applies IncludeArchived.
        /// </summary>
        public override IXeroReadEndpoint<CreditNotesEndpoint, CreditNote, CreditNotesResponse> GetDateFilterableEndpoint()
        {
            return XeroApi.CreditNotes;
        }

        #endregion GetDateFilterableEndpoint
    }
}
