/*
 * Reads customer receipts from the accounting database over ODBC and turns each into a Receipt
 * with its sales, invoice, discount and tax details. BuildQuery supplies the header query and
 * ProcessRow maps each header row. ProcessBatch then reads the journal rows for a batch of
 * receipts in one query and attaches them, matched by PostOrder. A modified-since timestamp is
 * shared across these steps: ProcessRow advances a working copy, and RunSageInternal saves it only
 * after a successful run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Odbc;
using System.Linq;
using System.Xml.Serialization;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Database.SqlBuilder;
using Quaberia.Database.SqlBuilder.Enums;
using Quaberia.Database.SqlBuilder.Objects;
using Quaberia.ERP.Sage50USV2023_0.Objects;
using Quaberia.ERP.Sage50USV2023_0.Objects.COM;
using ExportTypeEnum = Quaberia.Core.Objects.ExportTypeEnum;

namespace Quaberia.ERP.Sage50USV2023_0.Tasks
{
	public class ExportReceiptsV2Runtime : BaseOdbcExportRuntime<Receipt>
	{
		/// <summary>
		/// Starts each run at DateTimeModified and is raised by ProcessRow to the newest
		/// LastPostedAt seen, so the public value does not move while the run is still in progress.
		/// </summary>
		private DateTime WorkingDateTimeModified;
		public DateTime DateTimeModified { get; set; }

		protected override QuaberiaObject RunSageInternal<T>(T task, IProgress progress, ILog log, QuaberiaObject input)
		{
			WorkingDateTimeModified = DateTimeModified;
			var result = base.RunSageInternal(task, progress, log, input);

			// Committing only on success means a failed run leaves both this runtime and the task
			// at the old timestamp, so the next Modified export reads the same receipts again; for
			// example, a start of 10:00 with rows posted at 10:05 and 10:20 stores 10:20 after
			// success.
			if (LastResult.Success())
			{
				DateTimeModified = WorkingDateTimeModified;
				var exportTask = task as ExportReceiptsV2;
				// Writing back to the task makes the new timestamp the starting point of that
				// task's next run.
				exportTask!.DateTimeModified = WorkingDateTimeModified;
			}

			return result;
		}

		protected override SelectQuery BuildQuery()
		{
			var selectQuery = new SelectQuery
			{
				Columns =
				{
					"JrnlHdr.JournalGUID",
					"JrnlHdr.PostOrder",
					"JrnlHdr.Reference",
					"JrnlHdr.TransactionDate",
					"JrnlHdr.MainAmount",
					"JrnlHdr.LastPostedAt",
					"JrnlHdr.TrxIsPosted",
					"JrnlHdr.ReceiptNum",
					"JrnlHdr.SalesTaxCode",
					"JrnlHdr.DepositTicketID",
					"JrnlHdr.TrxName",
					"JrnlHdr.TrxAddress1",
					"JrnlHdr.TrxAddress2",
					"JrnlHdr.TrxCity",
					"JrnlHdr.TrxState",
					"JrnlHdr.TrxZIP",
					"JrnlHdr.TrxCountry",
					"JrnlHdr.PaymentMethod",
					"Customers.CustomerID",
					"Chart.AccountID AS GlAccount",
					"Employee.EmployeeID AS SalesRep",
				},
				Tables = { "JrnlHdr" },
			};

			// Left joins keep receipts that lack a matching customer, account or employee; the
			// joined ID columns then come back null.
			selectQuery.Joins.Add(new Join
			{
				JoinType = JoinTypeEnum.LeftJoin,
				FromTable = "JrnlHdr",
				FromColumn = "CustVendId",
				ToTable = "Customers",
				ToColumn = "CustomerRecordNumber",
			});

			selectQuery.Joins.Add(new Join
			{
				JoinType = JoinTypeEnum.LeftJoin,
				FromTable = "JrnlHdr",
				FromColumn = "GLAcntNumber",
				ToTable = "Chart",
				ToColumn = "GLAcntNumber",
			});

			selectQuery.Joins.Add(new Join
			{
				JoinType = JoinTypeEnum.LeftJoin,
				FromTable = "JrnlHdr",
				FromColumn = "EmpRecordNumber",
				ToTable = "Employee",
				ToColumn = "EmpRecordNumber",
			});

			var whereClause = new WhereClause();
			whereClause.Where.Add(new Where { FieldName = "JrnlHdr.JournalEx", Comparison = ComparisonEnum.Equals, LiteralValue = true, Value = 3 });
			whereClause.Where.Add(new Where { FieldName = "JrnlHdr.PayCustOrRecVend", Comparison = ComparisonEnum.Equals, LiteralValue = true, Value = 0 });

			// Only Modified exports filter by LastPostedAt; other export types read every
			// receipt.
			if (ExportType == ExportTypeEnum.Modified)
			{
				// Greater-or-equal against a 24-hour timestamp means a receipt posted exactly at
				// the saved time is read again on the next run.
				whereClause.Where.Add(new Where { FieldName = "JrnlHdr.LastPostedAt", Comparison = ComparisonEnum.GreaterOrEquals, LiteralValue = false, Value = DateTimeModified.ToString("yyyy-MM-dd HH:mm:ss") });
			}

			selectQuery.WhereClause.Add(whereClause);
			return selectQuery;
		}

		protected override Receipt ProcessRow(OdbcDataReader row)
		{
			var lastPostedAt = row.GetDateTime("LastPostedAt");

			var result = new Receipt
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
				LastSavedAt = lastPostedAt,
			};

			// Keeping the maximum makes row order irrelevant: rows at 10:20 then 10:05 still leave
			// 10:20.
			if (lastPostedAt > WorkingDateTimeModified)
			{
				WorkingDateTimeModified = lastPostedAt;
			}

			return result;
		}

		private NameAndAddress GetNameAndAddress(OdbcDataReader row)
		{
			return new NameAndAddress
			{
				Name = row.GetString("TrxName"),
				Address = new Address
				{
					Address1 = row.GetString("TrxAddress1"),
					Address2 = row.GetString("TrxAddress2"),
					City = row.GetString("TrxCity"),
					State = row.GetString("TrxState"),
					Zip = row.GetString("TrxZIP"),
					Country = row.GetString("TrxCountry"),
					SalesTaxCode = string.Empty,
				}
			};
		}

		protected override void ProcessBatch(List<Receipt> batch)
		{
			// PostOrder values are joined into the IN list, giving one line query per batch rather
			// than one per receipt.
			var receiptIds = string.Join(", ", batch.Select(r => r.PostOrder));
			var query = $@"SELECT JrnlRow.PostOrder,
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
                WHERE JrnlRow.PostOrder IN ({receiptIds})
                ORDER BY JrnlRow.PostOrder, JrnlRow.RowType, JrnlRow.RowNumber";

			// The ORDER BY keeps each receipt's rows together and puts item rows (type 0) ahead of
			// discount (4) and tax (5) rows, so invoice lines are already in the dictionary when
			// discounts are matched to them by row number.
			Receipt? currentReceipt = null;
			Dictionary<int, ReceiptInvoiceLine>? invoiceLinesDictionary = null;
			using (var command = CreateOdbcCommand((OdbcConnection)Connection.DbConnection!, query))
			using (var reader = command.ExecuteReader())
			{
				while (reader.Read())
				{
					var postOrder = reader.GetLong("PostOrder");
					var rowType = reader.GetInt("RowType");
					var rowNumber = reader.GetShort("RowNumber");

					// A new PostOrder starts a fresh receipt: its tax total is reset and a new
					// row-number map of invoice lines begins.
					if (currentReceipt == null || currentReceipt.PostOrder != postOrder)
					{
						currentReceipt = batch.FirstOrDefault(r => r.PostOrder == postOrder);
						currentReceipt!.SalesTaxAmount = 0; //will add line item sales tax up in the loop
						invoiceLinesDictionary = new Dictionary<int, ReceiptInvoiceLine>();
					}

					if (currentReceipt != null)
					{
						if (rowType == 0) //Item
						{
							var invoiceNumber = reader.GetString("InvNumForThisTrx");

							// Item rows numbered 0 are skipped; rows with an invoice number become
							// invoice lines, the rest become sales lines.
							if (rowNumber > 0)
							{
								if (string.IsNullOrEmpty(invoiceNumber))
								{
									currentReceipt.ReceiptSalesLines.Add(GetReceiptSalesLine(reader));
								}
								else
								{
									var invoiceLine = GetReceiptInvoiceLine(reader);
									currentReceipt.ReceiptInvoiceLines.Add(invoiceLine);
									invoiceLinesDictionary[rowNumber] = invoiceLine;
								}
							}
						}

						if (rowType == 4) //discount
						{
							currentReceipt.DiscountAccountReference = reader.GetString("AccountID");

							// Every invoice line already read for this receipt takes the discount
							// account, while only the line with the same row number takes the
							// discount amount.
							foreach (var invoiceLine in invoiceLinesDictionary.Values)
							{
								invoiceLine.DiscountAccountReference = currentReceipt.DiscountAccountReference;
							}

							if (invoiceLinesDictionary.ContainsKey(rowNumber))
							{
								invoiceLinesDictionary[rowNumber].DiscountAmount = Math.Round(reader.GetDecimal("Amount"), 2);
							}
						}
						else if (rowType == 5) //sales tax
						{
							// Tax rows are negated and summed, e.g. rows of -1.25 and -0.50 give
							// 1.75.
							currentReceipt.SalesTaxAmount += Math.Round(reader.GetDecimal("Amount"), 2) * -1;
						}
					}
				}
			}

			//Amount paid has to be calculated for invoice lines
			foreach (var invoiceLine in batch.SelectMany(r => r.ReceiptInvoiceLines))
			{
				// Runs after all rows are read so discounts are in place; an invoice line of
				// 100.00 with a 2.00 discount is paid 98.00, and a line with no discount row keeps
				// its full amount.
				invoiceLine.AmountPaid = invoiceLine.Amount - invoiceLine.DiscountAmount;
			}
		}

		/// <summary>
		/// Builds a line for an item row with no invoice number; amount, quantity and unit price
		/// are rounded to two places, and the tax type is shifted by one, e.g. 2 becomes 3.
		/// </summary>
		private ReceiptSalesLine GetReceiptSalesLine(OdbcDataReader row)
		{
			var result = new ReceiptSalesLine
			{
				AccountReference = row.GetString("AccountID"),
				Amount = Math.Round(row.GetDecimal("Amount"), 2) * -1, //positive amounts in Sage are debits, but Sage40 is the other way around
				Description = row.GetString("RowDescription"),
				InventoryItemReference = row.GetString("ItemID"),
				JobReference = row.GetString("JobID"),
				Quantity = Math.Round(row.GetDecimal("Quantity"), 2),
				SalesTaxType = row.GetInt("SalesTaxType") + 1, //sage50 considers 0 to be N/A, 1 to be taxable, 2 to be exempt
															   //Sage 40 considers 0 to be taxable, 1 to be Exempt, 2 to be N/A
				UnitPrice = Math.Round(row.GetDecimal("UnitCost"), 2),
			};

			return result;
		}

		/// <summary>
		/// Discount fields start empty and zero here and are filled later by ProcessBatch from type
		/// 4 rows; AmountPaid is set after the read loop.
		/// </summary>
		private ReceiptInvoiceLine GetReceiptInvoiceLine(OdbcDataReader row)
		{
			var result = new ReceiptInvoiceLine
			{
				AccountReference = row.GetString("AccountID"),
				Amount = Math.Round(row.GetDecimal("Amount"), 2) * -1, //positive amounts in Sage are debits, but Sage40 is the other way around
				Description = row.GetString("RowDescription"),
				DiscountAccountReference = string.Empty,
				DiscountAmount = 0m, //discounts show up in lines of type 4
				InvoiceReference = row.GetString("InvNumForThisTrx"),
				JobReference = row.GetString("JobID"),
			};

			return result;
		}
	}
}
