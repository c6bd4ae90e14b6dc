/*
 * Defines the "Export Bank Accounts" task, with its help link, on top of the modified-records
 * export base, supplying only the resource name and the company's bank account list.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using WeltaFen.SageOne.Api.Objects;
using WeltaFen.SageOne.Api.Objects.BankAccount;
using Quaberia.Core.Attributes;

namespace WeltaFen.SageOne.Tasks
{
    /// <summary>
    /// Exports bank accounts. GetCollection gives the company list that the results go into.
    /// </summary>
    [Serializable]
    [Task("Export Bank Accounts")]
    [HelpLink("sage-business-cloud/export-bank-accounts.html")]
    public class ExportBankAccounts : SageOneBaseModifiedExport<BankAccount>
    {
        public ExportBankAccounts()
            : base("bank_accounts")
        {
            this.Name = "Export Bank Accounts";
        }

        /// <summary>
        /// Returns the company's own list reference rather than building a new list.
        /// </summary>
        protected override List<BankAccount> GetCollection(SageOneCompany company)
        {
            return company.bank_accounts;
        }

        /// <summary>
        /// Returns the same string the constructor hands to the base.
        /// </summary>
        protected override string GetResource()
        {
            return "bank_accounts";
        }
    }
}
