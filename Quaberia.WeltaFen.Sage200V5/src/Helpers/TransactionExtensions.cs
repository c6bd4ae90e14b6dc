/*
 * Sign and tax helpers for one transaction inside a group whose overall type is passed in.
 * IsNegativeTransactionAmount says which lines count against the group's direction. GetTaxValue
 * gives a line's tax, and the list totals use both.
 */
using Sage.Accounting.Commercials;
using WeltaFen.Objects;

namespace WeltaFen.Sage200V5.Helpers
{
  public static class TransactionExtensions
  {
    /// <summary>
    /// Invoice-type groups negate postal charges, and credit-note-type groups negate payments. Each
    /// group also negates its opposite document in the same ledger, so a credit note inside an
    /// Invoice group counts as negative.
    /// </summary>
    public static bool IsNegativeTransactionAmount(this Transaction transaction, TransactionType transactionGroupType)
    {
      if ((transactionGroupType == TransactionType.Invoice || transactionGroupType == TransactionType.PurchaseInvoice) && transaction.TransactionType == TransactionType.PostalCharge)
        return true;

      if ((transactionGroupType == TransactionType.CreditNote || transactionGroupType == TransactionType.PurchaseCreditNote) && transaction.TransactionType == TransactionType.Payment)
        return true;

      if (transactionGroupType == TransactionType.Invoice && transaction.TransactionType == TransactionType.CreditNote)
        return true;

      if (transactionGroupType == TransactionType.CreditNote && transaction.TransactionType == TransactionType.Invoice)
        return true;

      if (transactionGroupType == TransactionType.PurchaseInvoice && transaction.TransactionType == TransactionType.PurchaseCreditNote)
        return true;

      if (transactionGroupType == TransactionType.PurchaseCreditNote && transaction.TransactionType == TransactionType.PurchaseInvoice)
        return true;

      return false;
    }

    public static double GetTaxValue(this Transaction transaction)
    {
      var taxValue = 0d;

      // An explicit tax amount takes precedence. Otherwise tax is the net amount times the rate as
      // a percentage, so a net of 200 at rate 20 gives 40.
      if (transaction.TaxAmount.HasValue)
        taxValue = transaction.TaxAmount.Value;
      else
        taxValue = transaction.NetAmount.Value * transaction.TaxRate.Value / 100;

      return taxValue;
    }
  }
}
