/*
 * Per-line helpers used when totalling a group of transactions: one decides whether a line runs
 * against the group's overall type, the other gives the line's tax amount.
 */
using WeltaFen.Objects;

namespace WeltaFen.Sage200V10.Helpers
{
    public static class TransactionExtensions
    {

        /// <summary>
        /// A line counts negative when it runs opposite to the group type. In a SalesInvoice group
        /// that means SalesCredit and ProformaCredit lines, and in a SalesCredit group SalesInvoice
        /// and ProformaInvoice lines. In a PurchaseInvoice group it means PurchaseCredit and
        /// ProformaInvoice lines, and in a PurchaseCredit group PurchaseInvoice and ProformaCredit
        /// lines. Every other pairing stays positive.
        /// </summary>
        public static bool IsNegativeTransactionAmount(this Transaction transaction, TransactionType transactionGroupType)
        {
            return ((transactionGroupType == TransactionType.SalesInvoice || transactionGroupType == TransactionType.PurchaseCredit) && transaction.TransactionType == TransactionType.ProformaCredit ||
                    (transactionGroupType == TransactionType.SalesCredit || transactionGroupType == TransactionType.PurchaseInvoice) && transaction.TransactionType == TransactionType.ProformaInvoice ||
                    (transactionGroupType == TransactionType.SalesInvoice) && transaction.TransactionType == TransactionType.SalesCredit ||
                    (transactionGroupType == TransactionType.SalesCredit) && transaction.TransactionType == TransactionType.SalesInvoice ||
                    (transactionGroupType == TransactionType.PurchaseInvoice) && transaction.TransactionType == TransactionType.PurchaseCredit ||
                    (transactionGroupType == TransactionType.PurchaseCredit) && transaction.TransactionType == TransactionType.PurchaseInvoice);
        }

        public static double GetTaxValue(this Transaction transaction)
        {
            double calculatedTaxValue = 0;

            // An explicit TaxAmount wins; otherwise tax comes from the net amount and a percentage
            // rate, e.g. net 200 at rate 20 gives 200 * 20 / 100 = 40.
            if (transaction.TaxAmount != null)
            {
                calculatedTaxValue = (double)transaction.TaxAmount;
            }
            else
            {
                calculatedTaxValue = ((double)transaction.NetAmount * (double)transaction.TaxRate) / 100;
            }
            return calculatedTaxValue;
        }
    }
}
