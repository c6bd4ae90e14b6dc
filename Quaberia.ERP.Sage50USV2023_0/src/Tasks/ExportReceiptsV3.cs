/*
 * Exports receipts from Sage 50 US through its COM import/export interface into Receipt objects,
 * which go to an XML output file. The task class holds the user settings: output file, export type
 * and filters. On each run it copies them into a fresh runtime object, which does the work. The
 * runtime names the receipt interface object and the field ids to request. Its ProcessRecord turns
 * each PAWReceipt into a Receipt and splits its rows into invoice-payment lines and sales lines.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using Interop.PeachwServer;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.ERP.Sage50USV2023_0.Objects;
using Quaberia.ERP.Sage50USV2023_0.Objects.COM;

namespace Quaberia.ERP.Sage50USV2023_0.Tasks
{
    /// <summary>
    /// This version reads receipts through the import/export interface instead of ODBC.
    /// </summary>
    [HelpLinkAttribute("sage-50-us/export-receipts.html")]
    public class ExportReceiptsV3 : BaseComExport<PAWReceiptFilterFieldEnum>
    {
        /// <summary>
        /// Sets the task's display name and its default output file name.
        /// </summary>
        public ExportReceiptsV3()
        {
            Name = "Export Receipts";
            OutputFile.Value = "sage_50_us_export_receipts.xml";
        }

        /// <summary>
        /// The converter lets component-model editors and serializers handle the filter list, which
        /// is typed by the receipt filter field enum.
        /// </summary>
        [TypeConverter(typeof(ComExportFilterListConverter<PAWReceiptFilterFieldEnum>))]
        public override List<ComExportFilter<PAWReceiptFilterFieldEnum>> Filters { get; set; }

        /// <summary>
        /// A new runtime is built on every run, so the settings it gets are the ones current at run
        /// time. The runtime receives this task along with the progress, log and input, and its
        /// result becomes the task's result.
        /// </summary>
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            var runtime = new ExportReceiptsV3Runtime
            {
                OutputFile = OutputFile,
                ExportType = ExportType,
                Filters = Filters,
            };

            return runtime.Run(this, progress, log, input);
        }
    }

    /// <summary>
    /// ProcessRecord maps each PAWReceipt record it is given to one Receipt. The receipt filter
    /// field enum types the filters it applies.
    /// </summary>
    public class ExportReceiptsV3Runtime : BaseComExportRuntime<PAWReceipt, PAWReceiptFilterFieldEnum, Receipt>
    {
        /// <summary>
        /// Selects the receipt/payment object of the import/export interface.
        /// </summary>
        protected override PeachwIEObj ImportObject => PeachwIEObj.peIEObjReceipts;
        /// <summary>
        /// Adds nothing to the base run; it only forwards the call with the same arguments.
        /// </summary>
        protected override QuaberiaObject RunSageInternal<T>(T task, IProgress progress, ILog log, QuaberiaObject input)
        {
            return base.RunSageInternal(task, progress, log, input);
        }

        /// <summary>
        /// These are the interface field ids requested for each receipt. The order may decide the
        /// layout the base class reads, so keep it as it is.
        /// </summary>
        protected override IEnumerable<short> GetFieldIds()
        {
            return new List<short>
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
                22
            };
        }

        /// <summary>
        /// Header fields are copied as read, and only the cash amount is rounded, with precision
        /// two. The payer address comes from GetNameAndAddress. Each row then goes into exactly one
        /// of the two line lists.
        /// </summary>
        protected override Receipt ProcessRecord(PAWReceipt receipt)
        {
            var result = new Receipt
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

            foreach (var line in receipt.ReceiptRows)
            {
                // A row with InvoicePaid set pays an invoice; any other row becomes a sales line.
                if (!string.IsNullOrEmpty(line.InvoicePaid))
                {
                    result.ReceiptInvoiceLines.Add(GetReceiptInvoiceLine(line));
                }
                else
                {
                    result.ReceiptSalesLines.Add(GetReceiptSalesLine(line));
                }
            }

            return result;
        }

        private NameAndAddress GetNameAndAddress(PAWReceipt record)
        {
            // The payer name and address come from the credit-card fields. Unlike the ODBC path,
            // the tax code is filled in here.
            return new NameAndAddress
            {
                Name = record.CreditCardName,
                Address = new Address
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
        }

        /// <summary>
        /// Amount and discount keep their sign and are rounded with precision two. When called from
        /// ProcessRecord, the only caller, InvoiceReference holds the InvoicePaid value that sent
        /// the row here, so it is never null or empty.
        /// </summary>
        private ReceiptInvoiceLine GetReceiptInvoiceLine(PAWReceiptRow line)
        {
            return new ReceiptInvoiceLine
            {
                AccountReference = line.GLAccount,
                Amount = RoundNullableDecimal(line.Amount, 2),
                Description = line.Description,
                DiscountAmount = RoundNullableDecimal(line.DiscountAmount, 2),
                InvoiceReference = line.InvoicePaid,
                JobReference = line.JobID,
            };
        }

        /// <summary>
        /// Amount, quantity and unit price are rounded with precision two. The amount is also
        /// passed through AbsNullableDecimal after rounding, unlike the invoice line's amount.
        /// </summary>
        private ReceiptSalesLine GetReceiptSalesLine(PAWReceiptRow line)
        {
            // TaxType is shifted up by one, so a row with TaxType 0 is written with SalesTaxType
            // 1.
            var result = new ReceiptSalesLine
            {
                AccountReference = line.GLAccount,
                Amount = AbsNullableDecimal(RoundNullableDecimal(line.Amount, 2)),
                Description = line.Description,
                InventoryItemReference = line.ItemID,
                JobReference = line.JobID,
                Quantity = RoundNullableDecimal(line.Quantity, 2),
                SalesTaxType = line.TaxType + 1, //sage50 considers 0 to be N/A, 1 to be taxable, 2 to be exempt
                                                 //Sage 40 considers 0 to be taxable, 1 to be Exempt, 2 to be N/A
                UnitPrice = RoundNullableDecimal(line.UnitPrice, 2),
            };

            return result;
        }
    }
}
