/*
 * Totals a group of transaction lines as one document. GetTransactionType settles the group's
 * overall type from the signed sum of its lines. NetValue and TaxValue each work that type out
 * again, flip lines that run opposite to it through IsNegativeTransactionAmount, and round to two
 * decimals. GrossValue adds the two rounded results.
 */
using System.Collections.Generic;
using System.Linq;
using WeltaFen.Objects;
using System;

namespace WeltaFen.Sage200V10.Helpers
{
    internal class TaxLine
    {
        public double NetAmount { get; set; }
        public double TaxAmount { get; set; }
        public TaxLine() {
            NetAmount = 0;
            TaxAmount = 0;
        }
    }

    public static class TransactionListExtensions
    {
        public static TransactionType GetTransactionType(this List<Transaction> transactionGroup)
        {
            int invoiceCount = transactionGroup.Where(t => t.TransactionType == TransactionType.SalesInvoice).Count();
            int creditNoteCount = transactionGroup.Where(t => t.TransactionType == TransactionType.SalesCredit).Count();
            int purchaseInvoiceCount = transactionGroup.Where(t => t.TransactionType == TransactionType.PurchaseInvoice).Count();
            int purchaseCreditCount = transactionGroup.Where(t => t.TransactionType == TransactionType.PurchaseCredit).Count();


            // Only a group holding at least one sales or purchase invoice or credit is decided by
            // value; a group made only of other types, such as proforma lines, takes its first
            // line's type.
            if (!(invoiceCount <= 0 && creditNoteCount <= 0 && purchaseInvoiceCount <= 0 && purchaseCreditCount <= 0))
            {
                //Retrieve the transaction type from the transaction lines
                decimal totalValue = 0;

                foreach (var line in transactionGroup)
                {
                    // Sales credits, purchase invoices and proforma credits are subtracted and
                    // every other line adds. Example: a sales invoice of 100 and a sales credit of
                    // 30 sum to 70, so the group is a SalesInvoice; a purchase invoice of 100 and
                    // a purchase credit of 30 sum to -70, so it is a PurchaseInvoice.
                    totalValue += (decimal)(
                    line.TransactionType == TransactionType.SalesCredit ||
                    line.TransactionType == TransactionType.PurchaseInvoice ||
                    line.TransactionType == TransactionType.ProformaCredit
                    ? line.TotalAmount * -1 : line.TotalAmount);
                }

                // Any sales line makes the group a sales document even if purchase lines are
                // present; a total of exactly zero gives SalesCredit or PurchaseInvoice.
                if (invoiceCount > 0 || creditNoteCount > 0)
                {
                    return totalValue > 0 ? TransactionType.SalesInvoice : TransactionType.SalesCredit;
                }
                else
                {
                    return totalValue > 0 ? TransactionType.PurchaseCredit : TransactionType.PurchaseInvoice;
                }
            }
            else
            {
                return transactionGroup.First().TransactionType;
            }
        }

        public static double GrossValue(this List<Transaction> transactions)
        {
            double total = 0;

            // Net is rounded once and tax is rounded per tax code, so the gross is the sum of
            // those already rounded parts.
            total += transactions.NetValue();
            total += transactions.TaxValue();

            return total;
        }

        public static double NetValue(this List<Transaction> transactions)
        {
            double total = 0;

            TransactionType groupType = GetTransactionType(transactions);

            //Lines
            foreach (Transaction transactionLine in transactions)
            {
                // Lines without a net amount contribute nothing.
                if (transactionLine.NetAmount.HasValue)
                {
                    double lineValue = transactionLine.NetAmount.Value;

                    if (transactionLine.IsNegativeTransactionAmount(groupType))
                    {
                        lineValue = lineValue * -1;
                    }

                    total += lineValue;
                }
            }

            // Rounding happens once on the signed sum, with midpoints going away from zero.
            return Math.Round(total, 2, MidpointRounding.AwayFromZero);
        }

        public static double TaxValue(this List<Transaction> transactions)
        {
            double total = 0;

            TransactionType groupType = GetTransactionType(transactions);

            // Tax is summed and rounded per tax code, e.g. two codes each totalling 1.005 give
            // 1.01 + 1.01 = 2.02, where rounding their sum would give 2.01.
            foreach (var g in transactions.GroupBy(t => t.TaxCode))
            {
                double taxTotal = 0;
                // Proforma lines add nothing to tax, though they still count in the net total.
                foreach (Transaction transactionLine in g.Where(t => t.TransactionType != TransactionType.ProformaInvoice && t.TransactionType != TransactionType.ProformaCredit))
                {
                    double lineValue = transactionLine.GetTaxValue();

                    if (transactionLine.IsNegativeTransactionAmount(groupType))
                    {
                        lineValue = lineValue * -1;
                    }
                    taxTotal += lineValue;
                }
                // Rounding is done in decimal, so the away-from-zero midpoint rule applies to the
                // subtotal's decimal value.
                total += (double)Math.Round((decimal)taxTotal, 2, MidpointRounding.AwayFromZero);
            }
            return total;
        }
    }
}
