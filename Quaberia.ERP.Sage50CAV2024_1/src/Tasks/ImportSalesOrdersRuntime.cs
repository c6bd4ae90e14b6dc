using Quaberia.ERP.Sage50CAV2024_1.Model;
using Quaberia.ERP.Sage50CAV2024_1.Objects;
using SimplySDK.ReceivableModule;

namespace Quaberia.ERP.Sage50CAV2024_1.Tasks
{
    /// <summary>
    /// Enters each sales order in the sales journal, with its job site and deposit.
    /// </summary>
    public class ImportSalesOrdersRuntime : ImportSalesDocumentsRuntime<SalesOrder>
    {
        protected override DocumentTypeEnum GetTransactionType()
        {
            return DocumentTypeEnum.Order;
        }

        protected override void SetDocumentTypeSpecificFields(SalesJournal salesJournal, SalesOrder record)
        {
            if (!string.IsNullOrEmpty(record.JobSite))
                salesJournal.SelectProject(record.JobSite);

            if (record.Payment != null)
            {
                if (!string.IsNullOrEmpty(record.Payment.Method))
                    salesJournal.SelectPaidByType(record.Payment.Method);

                if (!string.IsNullOrEmpty(record.Payment.Account) && salesJournal.ShowPaidDepositAcct)
                    salesJournal.SelectPaidDepositAccount(record.Payment.Account);

                if (!string.IsNullOrEmpty(record.Payment.ChequeNumber) && salesJournal.ShowChequeNumber)
                    salesJournal.ChequeNumber = record.Payment.ChequeNumber;

                if (record.Payment.DepositApplied.HasValue)
                    salesJournal.PrePayAmount = record.Payment.DepositApplied.Value;
            }
        }
    }
}
