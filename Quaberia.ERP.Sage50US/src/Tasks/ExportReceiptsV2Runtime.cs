/*
 * Exports receipts from Sage 50 US over ODBC in two passes. BuildQuery selects receipt headers and
 * ProcessRow turns each header row into a Receipt. ProcessBatch then queries the journal rows for
 * a batch of those receipts and attaches sales lines, invoice lines, the discount account and
 * sales tax. While rows are read, WorkingDateTimeModified tracks the latest LastPostedAt seen.
 * After a successful run, RunSageInternal copies it to DateTimeModified and to the task, so the
 * next Modified export starts from there.
 */
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Database.SqlBuilder;
using Quaberia.Database.SqlBuilder.Enums;
using Quaberia.Database.SqlBuilder.Objects;
using Quaberia.ERP.Sage50US.Objects;
using Join = Quaberia.Database.SqlBuilder.Objects.Join;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Linq;
using System.Text;

namespace Quaberia.ERP.Sage50US.Tasks
{
    public class ExportReceiptsV2Runtime : BaseOdbcExportRuntime<Receipt>
    {
        /// <summary>
        /// High-water mark of LastPostedAt for the current run. ProcessRow raises it, and it is
        /// kept apart from DateTimeModified so a failed run leaves the saved value as it was.
        /// </summary>
        private DateTime WorkingDateTimeModified;
        public DateTime DateTimeModified { get; set; }
        protected override QuaberiaObject RunSageInternal<T>(T task, IProgress progress, ILog log, QuaberiaObject input)
        {
            // Seed the working mark before the base run, because ProcessRow only ever raises it;
            // without this it would start from whatever an earlier run left in the field.
            WorkingDateTimeModified = DateTimeModified;
            var result = base.RunSageInternal(task, progress, log, input);

            // The new mark is stored only when the run succeeded, both on this runtime and on the
            // task, which is cast to ExportReceiptsV2.
            if (LastResult.Success())
            {
                DateTimeModified = WorkingDateTimeModified;
                (task as ExportReceiptsV2).DateTimeModified = WorkingDateTimeModified;
            }

            return result;
        }
        /// <summary>
        /// Selects receipt headers with their customer, cash account and sales rep. The joins are
        /// left joins, so a header that has no matching customer, chart account or employee record
        /// is exported without it.
        /// </summary>
        protected override SelectQuery BuildQuery()
        {
            // ProcessRow reads every column by name except JournalGUID, which it reads by ordinal
            // 0, so that column must stay the first one added.
            var query = new SelectQuery();

            // Columns
            query.Columns.Add("JrnlHdr.JournalGUID");
            query.Columns.Add("JrnlHdr.PostOrder");

            query.Columns.Add("JrnlHdr.Reference");
            query.Columns.Add("JrnlHdr.TransactionDate");
            query.Columns.Add("JrnlHdr.MainAmount");
            query.Columns.Add("JrnlHdr.LastPostedAt");
            query.Columns.Add("JrnlHdr.TrxIsPosted");
            query.Columns.Add("JrnlHdr.ReceiptNum");
            query.Columns.Add("JrnlHdr.SalesTaxCode");
            query.Columns.Add("JrnlHdr.DepositTicketID");
            query.Columns.Add("JrnlHdr.TrxName");
            query.Columns.Add("JrnlHdr.TrxAddress1");
            query.Columns.Add("JrnlHdr.TrxAddress2");
            query.Columns.Add("JrnlHdr.TrxCity");
            query.Columns.Add("JrnlHdr.TrxState");
            query.Columns.Add("JrnlHdr.TrxZIP");
            query.Columns.Add("JrnlHdr.TrxCountry");
            query.Columns.Add("JrnlHdr.PaymentMethod");
            query.Columns.Add("Customers.CustomerID");
            query.Columns.Add("Chart.AccountID AS GlAccount");
            query.Columns.Add("Employee.EmployeeID AS SalesRep");

            query.Tables.Add("JrnlHdr");
            query.Joins.Add(new Join()
            {
                JoinType = JoinTypeEnum.LeftJoin,
                FromTable = "JrnlHdr",
                FromColumn = "CustVendId",
                ToTable = "Customers",
                ToColumn = "CustomerRecordNumber"
            });
            query.Joins.Add(new Join()
            {
                JoinType = JoinTypeEnum.LeftJoin,
                FromTable = "JrnlHdr",
                FromColumn = "GLAcntNumber",
                ToTable = "Chart",
                ToColumn = "GLAcntNumber"
            });
            query.Joins.Add(new Join()
            {
                JoinType = JoinTypeEnum.LeftJoin,
                FromTable = "JrnlHdr",
                FromColumn = "EmpRecordNumber",
                ToTable = "Employee",
                ToColumn = "EmpRecordNumber"
            });

            // All conditions go into one WhereClause. The two fixed conditions below are marked
            // literal, while the Modified timestamp further down is passed as a parameter.
            WhereClause whereClause = new WhereClause();

            whereClause.Where.Add(new Where()
            {
                FieldName = "JrnlHdr.JournalEx",
                Comparison = ComparisonEnum.Equals,
                LiteralValue = true,
                Value = (short)3,
            });

            whereClause.Where.Add(new Where()
            {
                FieldName = "JrnlHdr.PayCustOrRecVend",
                Comparison = ComparisonEnum.Equals,
                LiteralValue = true,
                Value = (short)0,
            });

			// For Modified, only headers posted after the saved timestamp are read. The value is
			// sent as a parameter and is formatted to whole seconds.
			if (ExportType == ExportTypeEnum.Modified)
			{
				whereClause.Where.Add(new Where()
				{
					FieldName = "JrnlHdr.LastPostedAt",
					Comparison = ComparisonEnum.GreaterThan,
					LiteralValue = false,
					Value = DateTimeModified.ToString(@"yyyy-MM-dd HH:mm:ss"),
				});
			}

			query.WhereClause.Add(whereClause);

            return query;
        }
        /// <summary>
        /// Builds a Receipt from one header row only. Lines and sales tax are left to ProcessBatch,
        /// and DiscountAccountReference starts empty until a type 4 row sets it there.
        /// </summary>
        protected override Receipt ProcessRow(OdbcDataReader row)
        {
            // Read once and used both as the receipt's LastSavedAt and to raise the high-water
            // mark.
            DateTime cldDTMod = row.GetDateTime("LastPostedAt");

            var @record = new Receipt
            {
                Key = ReadGuid((byte[])row[0]),
                PostOrder = row.GetLong("PostOrder"),
                IsPosted = row.GetBool("TrxIsPosted"),
                ReferenceNumber = row.GetString("Reference"),
                Date = row.GetDateTime("TransactionDate"),
                AccountReference = row.GetString("GlAccount"),
                Amount = Math.Round(row.GetDecimal("MainAmount"), 2),
                ReceiptNumber = row.GetString("ReceiptNum"),
                CustomerReference = row.GetString("CustomerID"),
                DiscountAccountReference = string.Empty,
                SalesRepresentativeReference = row.GetString("SalesRep"),
                SalesTaxCodeReference = row.GetString("SalesTaxCode"),
                DepositTicketID = row.GetString("DepositTicketID"),
                MainAddress = GetNameAndAddress(row),
                PaymentMethod = row.GetString("PaymentMethod"),
				LastSavedAt = cldDTMod,
			};


            // Keeps the latest timestamp whatever the row order: with a saved mark of 10:00 and
            // rows at 10:05 and then 10:03, the mark ends at 10:05.
            if (cldDTMod > WorkingDateTimeModified) WorkingDateTimeModified = cldDTMod;

            return @record;
        }
        /// <summary>
        /// Name and address come from the header's own Trx columns rather than the customer record,
        /// and SalesTaxCode is left empty.
        /// </summary>
        private NameAndAddress GetNameAndAddress(OdbcDataReader row)
        {
            var nameAndAddress = new NameAndAddress()
            {
                Name = row.GetString("TrxName"),
                Address = new Address()
                {
                    Address1 = row.GetString("TrxAddress1"),
                    Address2 = row.GetString("TrxAddress2"),
                    City = row.GetString("TrxCity"),
                    State = row.GetString("TrxState"),
                    Zip = row.GetString("TrxZIP"),
                    Country = row.GetString("TrxCountry"),
                    SalesTaxCode = string.Empty
                }
            };

            return nameAndAddress;
        }
        /// <summary>
        /// Loads the journal rows for all receipts in the batch with one query matched on
        /// PostOrder. It fills in each receipt's lines and sales tax, then derives AmountPaid for
        /// every invoice line.
        /// </summary>
        protected override void ProcessBatch(List<Receipt> batch)
        {
            // PostOrder values become the IN list; for example, receipts 12 and 15 give "12, 15".
            var postOrders = string.Join(", ", batch.Select(r => r.PostOrder));

            // The ORDER BY matters. A receipt's rows arrive together, and within a receipt the
            // type 0 rows come before type 4, so invoice lines are already in the map when their
            // discount rows are read.
            var sql = string.Format(@"SELECT JrnlRow.PostOrder,
                    JrnlRow.RowNumber,
                    JrnlRow.RowType,
                    Chart.AccountID,
                    JrnlRow.Amount, 
                    JrnlRow.RowDescription, 
                    LineItem.ItemID,
                    Jobs.JobID,
                    JrnlRow.Quantity,
                    JrnlRow.SalesTaxType,
                    JrnlRow.UnitCost,
                    JrnlRow.InvNumForThisTrx
                FROM JrnlRow 
                    LEFT OUTER JOIN Chart ON JrnlRow.GLAcntNumber = Chart.GLAcntNumber
                    LEFT OUTER JOIN LineItem ON JrnlRow.ItemRecordNumber = LineItem.ItemRecordNumber
                    LEFT OUTER JOIN Jobs ON JrnlRow.JobRecordNumber = Jobs.JobRecordNumber
                WHERE JrnlRow.PostOrder IN ({0})
                ORDER BY JrnlRow.PostOrder, JrnlRow.RowType, JrnlRow.RowNumber", postOrders);

            Receipt receipt = null;
            Dictionary<int, ReceiptInvoiceLine> invoiceLinesByRowNumber = null;

            using (var command = CreateOdbcCommand(Connection.DbConnection as OdbcConnection, sql))
            using (var lineReader = command.ExecuteReader())
            {
                while (lineReader.Read())
                {
                    var postOrder = lineReader.GetLong("PostOrder");
                    var rowType = lineReader.GetInt("RowType");
                    var rowNumber = lineReader.GetShort("RowNumber");

                    // A new PostOrder starts a new receipt. Its SalesTaxAmount is reset before
                    // type 5 rows add to it, and the row-number map starts empty so discounts
                    // cannot reach another receipt's lines.
                    if (receipt == null || receipt.PostOrder != postOrder)
                    {
                        receipt = batch.FirstOrDefault(r => r.PostOrder == postOrder);
                        receipt.SalesTaxAmount = 0m;
                        invoiceLinesByRowNumber = new Dictionary<int, ReceiptInvoiceLine>();
                    }

                    if (receipt == null)
                        continue; // Skip this row, shouldn't actually hit here

                    // Row type 0 is a sales line
                    // Row type 4 is discount account line
                    // Row type 5 is sales tax account line

                    if (rowType == 0)
                    {
                        var invoiceNumber = lineReader.GetString("InvNumForThisTrx");

                        if (rowNumber > 0)
                        {
                            // A type 0 row that names an invoice in InvNumForThisTrx pays that
                            // invoice; a row without one is a direct sales line.
                            if (string.IsNullOrEmpty(invoiceNumber))
                            {
                                // Sales Line
                                receipt.ReceiptSalesLines.Add(GetReceiptSalesLine(lineReader));
                            }
                            else
                            {
                                // Invoice Line
                                var invoiceLine = GetReceiptInvoiceLine(lineReader);
                                receipt.ReceiptInvoiceLines.Add(invoiceLine);
                                // Keyed by row number so that a type 4 row with the same number
                                // can set this line's discount.
                                invoiceLinesByRowNumber[rowNumber] = invoiceLine;
                            }
                        }
                    }
                    else if (rowType == 4)
                    {
                        receipt.DiscountAccountReference = lineReader.GetString("AccountID");

                        // Every invoice line read so far for this receipt gets the discount
                        // account, whether or not a discount row matches it. Only a row whose
                        // number matches an invoice line also sets an amount.
                        foreach (var invoiceLine in invoiceLinesByRowNumber.Values)
                        {
                            invoiceLine.DiscountAccountReference = receipt.DiscountAccountReference;
                        }

                        if (invoiceLinesByRowNumber.ContainsKey(rowNumber))
                        {
                            invoiceLinesByRowNumber[rowNumber].DiscountAmount = Math.Round(lineReader.GetDecimal("Amount"), 2);
                        }
                    }
                    else if (rowType == 5)
                    {
                        // Tax rows are summed with the sign flipped; for example, amounts of -1.50
                        // and -0.25 give a SalesTaxAmount of 1.75.
                        receipt.SalesTaxAmount += Math.Round(lineReader.GetDecimal("Amount"), 2) * -1;
                    }
                }
            }

            // Calculate the AmountPaid values for the invoice lines now we have all the details
            foreach (var invoiceLine in batch.SelectMany(r => r.ReceiptInvoiceLines))
            {
                // Runs after all rows so that discounts are known. An invoice line of 100.00 with
                // a 2.00 discount pays 98.00, and a line with no discount row pays its full
                // amount.
                invoiceLine.AmountPaid = invoiceLine.Amount - invoiceLine.DiscountAmount;
            }
        }
        /// <summary>
        /// The amount is negated, so a stored -25.00 exports as 25.00. SalesTaxType is shifted up
        /// by one, so 0 becomes 1.
        /// </summary>
        private ReceiptSalesLine GetReceiptSalesLine(OdbcDataReader row)
        {
            return new ReceiptSalesLine()
            {
                AccountReference = row.GetString("AccountID"),
                Amount = Math.Round(row.GetDecimal("Amount"), 2) * -1,
                Description = row.GetString("RowDescription"),
                InventoryItemReference = row.GetString("ItemID"),
                JobReference = row.GetString("JobID"),
                Quantity = Math.Round(row.GetDecimal("Quantity"), 2),
                SalesTaxType = row.GetInt("SalesTaxType") + 1,
                UnitPrice = Math.Round(row.GetDecimal("UnitCost"), 2)
            };
        }
        /// <summary>
        /// The amount is negated as in sales lines. The discount fields start empty and zero, and
        /// ProcessBatch sets them when a type 4 row matches.
        /// </summary>
        private ReceiptInvoiceLine GetReceiptInvoiceLine(OdbcDataReader row)
        {
            return new ReceiptInvoiceLine()
            {
                AccountReference = row.GetString("AccountID"),
                Amount = Math.Round(row.GetDecimal("Amount"), 2) * -1,
                Description = row.GetString("RowDescription"),
                DiscountAccountReference = string.Empty,
                DiscountAmount = 0m, // Populated later
                InvoiceReference = row.GetString("InvNumForThisTrx"),
                JobReference = row.GetString("JobID"),
            };
        }
    }
}
