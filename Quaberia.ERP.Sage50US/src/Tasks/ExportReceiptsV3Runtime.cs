/*
 * Turns receipts read through the Sage COM import/export object into Receipt records. The base
 * runtime is given the Receipt object group and the field ids from GetFieldIds. ProcessRecord maps
 * each PAWReceipt it yields, splitting the receipt's rows into invoice lines and sales lines.
 * Unlike the ODBC runtime, no last-modified timestamp is tracked here.
 */
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.ERP.Sage50US.Objects;
using Quaberia.ERP.Sage50US.Objects.COM;
using Interop.PeachwServer;
using System;
using System.Collections.Generic;

namespace Quaberia.ERP.Sage50US.Tasks
{
    public class ExportReceiptsV3Runtime : BaseComExportRuntime<PAWReceipt, PAWReceiptFilterFieldEnum, Receipt>
    {
        protected override PeachwIEObj ImportObject => Peachtree_IE_ObjectGroup.Receipt;
        /// <summary>
        /// Adds nothing to the base run; the result is passed through unchanged.
        /// </summary>
        protected override QuaberiaObject RunSageInternal<T>(T task, IProgress progress, ILog log, QuaberiaObject input)
        {
            var result = base.RunSageInternal(task, progress, log, input);

            return result;
        }
        /// <summary>
        /// Returns a fixed list of 28 field ids, built fresh on each call and kept in the order
        /// listed.
        /// </summary>
        protected override IEnumerable<short> GetFieldIds()
        {
            var fieldList = new List<short>()
            {
                3,
                4,
                6,
                7,
                32,
                1,
                11,
                8,
                9,
                0,
                34,
                35,
                36,
                37,
                38,
                39,
                40,
                5,
                21,
                24,
                20,
                17,
                16,
                28,
                19,
                18,
                23,
                22,
            };

            return fieldList;
        }
        /// <summary>
        /// The header amount goes through RoundNullableDecimal with 2 places. Key, PostOrder,
        /// IsPosted, LastSavedAt and SalesTaxAmount are not set here.
        /// </summary>
        protected override Receipt ProcessRecord(PAWReceipt receipt)
        {
            var result = new Receipt()
            {
                ReferenceNumber = receipt.ReferenceNumber,
                Date = receipt.Date,
                AccountReference = receipt.CashAccount,
                Amount = RoundNullableDecimal(receipt.CashAmount, 2),
                ReceiptNumber = receipt.ReceiptNumber,
                CustomerReference = receipt.CustomerID,
                DiscountAccountReference = receipt.DiscountAccount,
                SalesRepresentativeReference = receipt.SalesRepID,
                SalesTaxCodeReference = receipt.SalesTaxCode,
                DepositTicketID = receipt.DepositTicketID,
                MainAddress = GetNameAndAddress(receipt),
                PaymentMethod = receipt.PaymentMethod
            };

            // A row that names an invoice in InvoicePaid becomes an invoice line; a row whose
            // InvoicePaid is null or empty becomes a sales line.
            foreach (var receiptRow in receipt.ReceiptRows)
            {
                if (!string.IsNullOrEmpty(receiptRow.InvoicePaid))
                {
                    result.ReceiptInvoiceLines.Add(GetReceiptInvoiceLine(receiptRow));
                }
                else
                {
                    result.ReceiptSalesLines.Add(GetReceiptSalesLine(receiptRow));
                }
            }

            return result;
        }

        /// <summary>
        /// Name and address come from the credit card fields. Unlike the ODBC runtime, the address
        /// also carries the receipt's SalesTaxCode.
        /// </summary>
        private NameAndAddress GetNameAndAddress(PAWReceipt record)
        {
            var nameAndAddress = new NameAndAddress()
            {
                Name = record.CreditCardName,
                Address = new Address()
                {
                    Address1 = record.CreditCardAddressLine1,
                    Address2 = record.CreditCardAddressLine2,
                    City = record.CreditCardAddressCity,
                    State = record.CreditCardAddressState,
                    Zip = record.CreditCardAddressZip,
                    Country = record.CreditCardAddressCountry,
                    SalesTaxCode = record.SalesTaxCode
                }
            };

            return nameAndAddress;
        }
        /// <summary>
        /// The amount keeps its sign. The discount amount comes from the row itself rather than
        /// from a separate discount row, and no discount account is set.
        /// </summary>
        private ReceiptInvoiceLine GetReceiptInvoiceLine(PAWReceiptRow line)
        {
            return new ReceiptInvoiceLine()
            {
                AccountReference = line.GLAccount,
                Amount = RoundNullableDecimal(line.Amount, 2),
                Description = line.Description,
                DiscountAmount = RoundNullableDecimal(line.DiscountAmount, 2),
                InvoiceReference = line.InvoicePaid,
                JobReference = line.JobID
            };
        }
        /// <summary>
        /// The amount is made positive after RoundNullableDecimal, so a negative row amount exports
        /// as positive. TaxType is shifted up by one, so 0 becomes 1, and a null TaxType stays
        /// null.
        /// </summary>
        private ReceiptSalesLine GetReceiptSalesLine(PAWReceiptRow line)
        {
            return new ReceiptSalesLine()
            {
                AccountReference = line.GLAccount,
                Amount = AbsNullableDecimal(RoundNullableDecimal(line.Amount, 2)),
                Description = line.Description,
                InventoryItemReference = line.ItemID,
                JobReference = line.JobID,
                Quantity = RoundNullableDecimal(line.Quantity, 2),
                SalesTaxType = line.TaxType == null ? null : line.TaxType + 1,
                UnitPrice = RoundNullableDecimal(line.UnitPrice, 2)
            };
        }
    }
}
