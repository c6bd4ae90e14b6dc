/*
 * Adds a selectable transaction type to scalar query elements, together with the editor attribute
 * that exposes it. Subclasses put the two-letter code from GetTransactionType into their
 * AUDIT_HEADER.TYPE filter.
 */
namespace Quaberia.Dashboards.Sage50.DashboardElements
{
    using Quaberia.Dashboards.Core.Attributes;
    using Quaberia.Dashboards.Sage50.UI;

    [DashboardElementEditor(typeof(TransactionDashboardElementEditor))]
    public abstract class TransactionDashboardElement : ScalarQueryDashboardElement
    {
        /// <summary>
        /// Chosen through the editor. Each subclass passes it to GetTransactionType when building
        /// Query.
        /// </summary>
        public TransactionTypeEnum TransactionType { get; set; }

        /// <summary>
        /// Maps each listed enum value to the two-letter AUDIT_HEADER.TYPE code that subclass
        /// queries embed in quotes. The method takes the type as a parameter instead of reading
        /// TransactionType, so any value can be looked up.
        /// </summary>
        public string GetTransactionType(TransactionTypeEnum transactionType)
        {
            string returnValue = string.Empty;

            // Fourteen enum values have a case. Any other value leaves returnValue as
            // string.Empty, which then goes into the query as TYPE = ''.
            switch (transactionType)
            {
                case TransactionTypeEnum.SalesInvoice:
                    returnValue = "SI";
                    break;
                case TransactionTypeEnum.SalesCredit:
                    returnValue = "SC";
                    break;
                case TransactionTypeEnum.SalesReceipt:
                    returnValue = "SR";
                    break;
                case TransactionTypeEnum.SalesReceiptOnAccount:
                    returnValue = "SA";
                    break;
                case TransactionTypeEnum.SalesPayment:
                    returnValue = "SP";
                    break;
                case TransactionTypeEnum.PurchaseInvoice:
                    returnValue = "PI";
                    break;
                case TransactionTypeEnum.PurchaseCredit:
                    returnValue = "PC";
                    break;
                case TransactionTypeEnum.PurchaseReceipt:
                    returnValue = "PR";
                    break;
                case TransactionTypeEnum.PurchasePayment:
                    returnValue = "PP";
                    break;
                case TransactionTypeEnum.PurchasePaymentOnAccount:
                    returnValue = "PA";
                    break;
                case TransactionTypeEnum.BankPayment:
                    returnValue = "BP";
                    break;
                case TransactionTypeEnum.BankReceipt:
                    returnValue = "BR";
                    break;
                case TransactionTypeEnum.JournalDebit:
                    returnValue = "JD";
                    break;
                case TransactionTypeEnum.JournalCredit:
                    returnValue = "JC";
                    break;
            }

            return returnValue;
        }
    }
}
