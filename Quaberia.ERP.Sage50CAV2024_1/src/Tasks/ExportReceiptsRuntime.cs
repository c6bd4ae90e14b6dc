/*
 * Exports receipts in two steps and folds each receipt's rows into one Receipt record.
 * BuildIdQuery selects receipt header IDs that are not reversed and fall in the chosen journals
 * and date range. BuildRecordQuery loads full rows for a given set of those IDs, joining each
 * header to its payment, discount and invoice detail rows and its currency, sorted by lChqId.
 * ProcessRow relies on that sort to tell where one receipt ends and the next begins.
 */
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Database.SqlBuilder;
using Quaberia.Database.SqlBuilder.Enums;
using Quaberia.Database.SqlBuilder.Objects;
using Quaberia.ERP.Sage50CAV2024_1.Helpers;
using Quaberia.ERP.Sage50CAV2024_1.Model;
using System;
using System.Collections.Generic;
using System.Data;

namespace Quaberia.ERP.Sage50CAV2024_1.Tasks
{
	class ExportReceiptsRuntime : BaseExportTaskRuntime<Receipt>
	{
		/// <summary>
		/// When true, headers with nJournal 9 are exported alongside journal 14. ProcessRow gives
		/// those records header data only, with no lines.
		/// </summary>
		public bool ExportUpfrontInvoicePayments { get; set; } = true;

		protected override SelectQuery BuildIdQuery()
		{
			var query = new SelectQuery
			{
				Columns = {
					"tRcptHdr.lChqId"
				},
				Tables = {
					"tRcptHdr"
				}
			};
			// Excludes any header whose bReversed equals 1.
			var reversedFilterWhere = new WhereClause
			{
				LogicOperator = LogicOperatorEnum.And,
				Where =
				{
					new Where
					{
						FieldName = "tRcptHdr.bReversed",
						Comparison = ComparisonEnum.NotEqualTo,
						LiteralValue = true,
						Value = 1
					}
				}
			};
			query.WhereClause.Add(reversedFilterWhere);
			var journalNoFilterWhere = new WhereClause
			{
				LogicOperator = LogicOperatorEnum.And
			};
			// With the default true setting the journal filter keeps 9 and 14; otherwise only
			// journal 14 is kept.
			if (ExportUpfrontInvoicePayments)
			{
				journalNoFilterWhere.Where.Add(new Where
				{
					FieldName = "tRcptHdr.nJournal",
					Comparison = ComparisonEnum.In,
					LiteralValue = true,
					Value = "9, 14"
				});
			}
			else
			{
				journalNoFilterWhere.Where.Add(new Where
				{
					FieldName = "tRcptHdr.nJournal",
					Comparison = ComparisonEnum.EqualTo,
					LiteralValue = true,
					Value = 14
				});
			}
			query.WhereClause.Add(journalNoFilterWhere);
			query.WhereClause.AddRange(BuildDateFilterWhereClause("tRcptHdr"));
			query.OrderBy.Add(new OrderBy
			{
				FieldName = "tRcptHdr.lChqId",
				SortOrder = SortingEnum.Ascending
			});
			return query;
		}

		protected override SelectQuery BuildRecordQuery(IEnumerable<string> recordIds)
		{
			return new SelectQuery
			{
				Columns = {
					"tRcptHdr.lChqId",
					"tRcptHdr.sSource",
					"tRcptHdr.nJournal",
					"tRcptHdr.nPdType",
					"tRcptHdr.sChqNum",
					"tRcptHdr.sName",
					"tRcptHdr.sAddr1",
					"tRcptHdr.sAddr2",
					"tRcptHdr.sAddr3",
					"tRcptHdr.sAddr4",
					"tRcptHdr.sAddr5",
					"tRcptHdr.dtDate",
					"tRcptHdr.dAmount AS totalRecieved",
					"tCurrncy.sCurrCode",
					"payment.lBnkAcctId",
					"invoice.dtDate AS invDate",
					"invoice.sSource AS invNo",
					"invoice.dAmount AS invAmount",
					"payment.dAmtOwg AS amountOwing",
					"discount.dAmtOwg AS discountAvailable",
					"discount.dAmount AS discountTaken",
					"payment.dAmount AS amountRecieved",
					"tRcptHdr.sComment",
					"tRcptHdr.dtASDate",
					"tRcptHdr.tmASTime"
				},
				Tables = {
					"tRcptHdr"
				},
				Joins = {
					new Join
					{
						// Each detail join extends its ON condition by appending predicates after
						// the column name. Payment rows have nTranType 1, discount rows have
						// nTranType 2 for the payment's lCusTrId, and invoice rows have nTranType
						// 0 for that same lCusTrId. A header with two payment rows yields two
						// result rows.
						JoinType = JoinTypeEnum.LeftJoin,
						FromTable = "tRcptHdr",
						FromColumn = "lChqId",
						ToTable = "tCusTrDt",
						ToTableAlias = "payment",
						ToColumn = "lChqId AND payment.nTranType = 1"
					},
					new Join
					{
						JoinType = JoinTypeEnum.LeftJoin,
						FromTable = "tRcptHdr",
						FromColumn = "lChqId",
						ToTable = "tCusTrDt",
						ToTableAlias = "discount",
						ToColumn = "lChqId AND discount.lCusTrId = payment.lCusTrId AND discount.nTranType = 2"
					},
					new Join
					{
						JoinType = JoinTypeEnum.LeftJoin,
						FromTable = "payment",
						FromColumn = "lCusTrId",
						ToTable = "tCusTrDt",
						ToTableAlias = "invoice",
						ToColumn = "lCusTrId AND invoice.nTranType = 0"
					},
					new Join
					{
						JoinType = JoinTypeEnum.Inner,
						FromTable = "tRcptHdr",
						FromColumn = "lCurrId",
						ToTable = "tCurrncy",
						ToColumn = "lId"
					}
				},
				WhereClause =
				{
					BuildRecordIdFilter("tRcptHdr.lChqId", recordIds)
				},
				OrderBy =
				{
					new OrderBy
					{
						// ProcessRow depends on this ordering, because all rows for one lChqId
						// must arrive together.
						FieldName = "tRcptHdr.lChqId",
						SortOrder = SortingEnum.Ascending
					}
				}
			};
		}

		protected override void ProcessRow(DataRow row)
		{
            var journalType = (short)row["nJournal"];

			// A new lChqId means the previous receipt has all its lines, so it is emitted before
			// the header fields are overwritten. Example: two rows for receipt 101, each paying an
			// invoice, then rows for 102. Record 101 is emitted with two lines when the first 102
			// row arrives.
			if (CurrentRecord.InternalId != row["lChqId"].ToString())
			{
				OutputCurrentRecord();

				CurrentRecord.Id = row["lChqId"].ToString();
				CurrentRecord.ReceiptNo = (string)row["sSource"];
                // Journal 9 is tagged "Sales"; every other journal, in practice 14 given the ID
                // filter, is tagged "Receipts".
                CurrentRecord.JournalModuleType = journalType == 9 ? "Sales" : "Receipts";
				CurrentRecord.PaidBy = ParsePaymentType(row["nPdType"]);
				CurrentRecord.DepositTo = GeneralHelper.ParseAccountNumber(row["lBnkAcctId"]);
				CurrentRecord.Cheque = (string)row["sChqNum"];
				CurrentRecord.From = (string)row["sName"];
				CurrentRecord.Address = new DocumentAddress
				{
					Address1 = (string)row["sAddr1"],
					Address2 = (string)row["sAddr2"],
					Address3 = (string)row["sAddr3"],
					Address4 = (string)row["sAddr4"],
					Address5 = (string)row["sAddr5"]
				};
				CurrentRecord.Date = (DateTime)row["dtDate"];
				CurrentRecord.Amount = (double)row["totalRecieved"];
				CurrentRecord.CurrencyCode = (string)row["sCurrCode"];
				// A fresh list for each receipt keeps lines from carrying over from the previous
				// one.
				CurrentRecord.Lines = new List<ReceiptLine>();
				CurrentRecord.Comment = (string)row["sComment"];

				UpdateWorkingModifiedDate(row, "dtASDate", "tmASTime");
			}

			// Journal 9 receipts keep header data only, and their detail rows add no lines.
			if (journalType == 9)
			{
				return;
			}

			// Only the discount columns are checked for DBNull. The invoice and payment columns
			// are cast directly, so any row reaching here needs them present.
			var discountAvailableIsNull = row.IsNull("discountAvailable");
			var discountTakenIsNull = row.IsNull("discountTaken");

			CurrentRecord.Lines.Add(new ReceiptLine
			{
				InvoiceDate = (DateTime)row["invDate"],
				InvoiceNumber = (string)row["invNo"],
				OriginalAmount = (double)row["invAmount"],
				AmountOwing = (double)row["amountOwing"],
				DiscountAvailable = discountAvailableIsNull ? default(double?) : (double)row["discountAvailable"],
				DiscountTaken = discountTakenIsNull ? default(double?) : Math.Abs((double)row["discountTaken"]),
				AmountReceived = Math.Abs((double)row["amountRecieved"])
			});
		}

		/// <summary>
		/// Maps the nPdType code to a label; for example, 1 gives "Cheque". Any code not listed
		/// returns null, which leaves PaidBy null. The value must be a boxed short or the cast
		/// throws.
		/// </summary>
		private string ParsePaymentType(object dbValue)
		{
			switch ((short)dbValue)
			{
				case 0:
					return "Cash";
				case 1:
					return "Cheque";
				case 2:
					return "AMEX";
				case 3:
					return "MasterCard";
				case 4:
					return "VISA";
				case 10000:
					return "Pre-Authorized Debit (PAD)";
				case 10001:
					return "Online Payment";
			}

			return default(string);
		}
	}
}
