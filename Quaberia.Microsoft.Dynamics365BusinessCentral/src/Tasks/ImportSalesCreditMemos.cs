/*
 * Imports sales credit memos through the shared sales document import. After each import it can
 * post the memo, send it, or do both in a single call. The two flags choose one of three API
 * calls, and a failure is logged as a warning that names the action, not thrown.
 * GetListRootElement always returns the same fixed name, whatever type is passed in.
 */
using System;
using System.ComponentModel;
using Quaberia.Core.Attributes;
using Quaberia.Microsoft.Dynamics365BusinessCentral.ApiClient;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Model;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Tasks
{
    [Task("Import Sales Credit Memos", "Workflow")]
    [HelpLink("https://docs.quaberia.com/workflow/documentation/dynamics-365-business-central/import-sales-credit-memos.html")]
    public class ImportSalesCreditMemos : BaseSalesDocumentImport<SalesCreditMemo, SalesCreditMemoLine, SalesCreditMemoApi, SalesCreditMemoLineApi>
    {
        #region Properties


        [Category("Import Settings")]
        [DisplayName("Auto Post")]
        [Description("Set to true to automatically post each sales credit memo.")]
        public bool AutoPost { get; set; }

        [Category("Import Settings")]
        [DisplayName("Auto Send")]
        [Description("Set to true to automatically send each sales credit memo.")]
        public bool AutoSend { get; set; }

        #endregion

        #region Constructors
        public ImportSalesCreditMemos() : base("sales_credit_memos")
        {
            Name = "Import Sales Credit Memos";
            AutoPost = false;
            AutoSend = false;
        }

        #endregion

        #region BaseImportTask Overrides

        protected override SalesCreditMemoApi GetApi()
        {
            return Client.SalesCreditMemos;
        }

        protected override SalesCreditMemoLineApi GetLineApi()
        {
            return Client.SalesCreditMemoLines;
        }

        /// <summary>
        /// Ignores the type argument and always returns "SalesCreditMemos".
        /// </summary>
        protected override string GetListRootElement(Type type)
        {
            return "SalesCreditMemos";
        }

        /// <summary>
        /// The flags map to calls as follows: both set gives one PostAndSend call, not Post
        /// followed by Send; only AutoPost gives Post; only AutoSend gives Send; neither flag set
        /// does nothing.
        /// </summary>
        protected override void PostProcessRecord(SalesCreditMemo importedRecord)
        {
            if (AutoPost || AutoSend)
            {
                // The action is set before each API call, so a warning names the step that failed,
                // for example "could not be posted and sent".
                string action = null;
                try
                {
                    if (AutoPost && AutoSend)
                    {
                        action = "posted and sent";
                        Client.SalesCreditMemos.PostAndSend(importedRecord.Id);
                    }
                    else if (AutoPost)
                    {
                        action = "posted";
                        Client.SalesCreditMemos.Post(importedRecord.Id);
                    }
                    else 
                    {
                        action = "sent";
                        Client.SalesCreditMemos.Send(importedRecord.Id);
                    }
                    Parent.Log.Debug($"Successfully {action} the {importedRecord.GetFriendlyIdentifier()}");
                }
                catch (Exception e)
                {
                    Parent.Log.Warning($"The {importedRecord.GetFriendlyIdentifier()} could not be {action}: {e.Message}");
                }

            }


        }

        #endregion
    }
}
