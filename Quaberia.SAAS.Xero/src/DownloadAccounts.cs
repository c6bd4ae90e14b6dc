/*
 * Task that exports Xero accounts through the generic download base. It writes XeroAccount
 * objects, mapped from the Xero Account model, to xero_export_accounts.xml by default.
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
using XAccount = Quaberia.SAAS.Xero.Objects.XeroAccount;

namespace Quaberia.SAAS.Xero
{
    [Serializable]
    [Task("Export Accounts", "Workflow")]
    [HelpLink("xero/export-accounts.html")]
    public class DownloadAccounts : BaseXeroDownload<XAccount, IAccountsEndpoint, AccountsEndpoint, Account, AccountsResponse>
    {
        #region Constructors

        public DownloadAccounts() : base("accounts")
        {
            Name = "Export Accounts";
        }

        #endregion Constructors

        #region GetEndpoint

        /// <summary>
        /// Returns the accounts endpoint without extra settings, so the Filter setting is the only
        /// thing that narrows the records.
        /// </summary>
        public override IXeroReadEndpoint<AccountsEndpoint, Account, AccountsResponse> GetEndpoint()
        {
            return XeroApi.Accounts;
        }

        #endregion GetEndpoint
    }
}
