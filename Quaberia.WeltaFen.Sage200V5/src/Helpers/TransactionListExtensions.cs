/*
 * Totals a group of transactions to two decimal places. GetTransactionType first decides whether
 * the group nets to an invoice or a credit note, on the sales or purchase side. NetValue and
 * TaxValue then add up the lines, giving each the sign that IsNegativeTransactionAmount returns
 * for that type, and GrossValue adds the two totals. Each total works out the group type again for
 * itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WeltaFen.Objects;

namespace WeltaFen.Sage200V5.Helpers
{
  public static class TransactionListExtensions
  {
    public static TransactionType GetTransactionType(this List<Transaction> transactionGroup)
    {
      int invoiceCount = transactionGroup.Where(t => t.TransactionType == TransactionType.Invoice).Count();
      int creditNoteCount = transactionGroup.Where(t => t.TransactionType == TransactionType.CreditNote).Count();
      int purchaseInvoiceCount = transactionGroup.Where(t => t.TransactionType == TransactionType.PurchaseInvoice).Count();
      int purchaseCreditNoteCount = transactionGroup.Where(t => t.TransactionType == TransactionType.PurchaseCreditNote).Count();
      // When the group holds a credit note, purchase invoice or purchase credit note, the type
      // comes from the signed balance, where credit notes, purchase credit notes and postal
      // charges subtract. Invoice 100 and credit note 30 give 70, so Invoice; a zero balance gives
      // the credit-note type.
      if (creditNoteCount > 0 || creditNoteCount > 0 || purchaseInvoiceCount > 0 || purchaseCreditNoteCount > 0)
      {
        decimal balance = 0;
        foreach (Transaction transaction in transactionGroup)
        {
          balance += Convert.ToDecimal(((transaction.TransactionType != TransactionType.PurchaseCreditNote && transaction.TransactionType != TransactionType.CreditNote &&
            transaction.TransactionType != TransactionType.PostalCharge) ? transaction.TotalAmount : transaction.TotalAmount * -1).Value);
        }

        // A sales invoice or credit note anywhere in the group gives a sales type; otherwise the
        // result is a purchase type.
        if (invoiceCount > 0 || creditNoteCount > 0)
          return balance > 0 ? TransactionType.Invoice : TransactionType.CreditNote;

        return balance > 0 ? TransactionType.PurchaseInvoice : TransactionType.PurchaseCreditNote;
      }
      else
      {
        // Otherwise the first line's type is used. On an empty list, First() throws.
        return transactionGroup.First().TransactionType;
      }
    }

    public static double GrossValue(this List<Transaction> transactions)
    {
      return 0 + transactions.NetValue() + transactions.TaxValue();
    }

    public static double NetValue(this List<Transaction> transactions)
    {
      double netValue = 0;
      TransactionType transactionGroupType = transactions.GetTransactionType();

      foreach (Transaction transaction in transactions)
      {
        // Lines with no net amount are skipped. Postal charges and payments still count here, and
        // only the final total is rounded away from zero.
        if (transaction.NetAmount.HasValue)
        {
          double amount = transaction.NetAmount.Value;
          if (transaction.IsNegativeTransactionAmount(transactionGroupType))
            amount *= -1;
          netValue += amount;
        }
      }

      return Math.Round(netValue, 2, MidpointRounding.AwayFromZero);
    }

    public static double TaxValue(this List<Transaction> transactions)
    {
      double taxValue = 0;
      TransactionType transactionGroupType = transactions.GetTransactionType();

      var taxCodeGroups = transactions.GroupBy(t => t.TaxCode);
      foreach (var taxCodeGroup in taxCodeGroups)
      {
        double taxAmount = 0;
        // Postal charges and payments add no tax. Each tax code's total is rounded to two places
        // before the codes are summed, so the result can differ from rounding the overall sum
        // once.
        foreach (var trx in taxCodeGroup.Where(t => t.TransactionType != TransactionType.PostalCharge && t.TransactionType != TransactionType.Payment))
        {
          double amount = trx.GetTaxValue();
          if (trx.IsNegativeTransactionAmount(transactionGroupType))
            amount *= -1;
          taxAmount += amount;
        }
        taxValue += (double)Math.Round(Convert.ToDecimal(taxAmount), 2, MidpointRounding.AwayFromZero);
      }

      return taxValue;
    }
  }
}
