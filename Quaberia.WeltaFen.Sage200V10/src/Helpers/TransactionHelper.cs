/*
 * Validates and posts integration transactions into Sage 200 ledgers and imports allocation
 * sessions against posted trader entries. ValidateTransaction fills in tax codes, rounded amounts
 * and default nominal analysis, and collects errors. ValidateTransactionGroup checks groups whose
 * first transaction acts as header. Each Post method builds one Sage instrument from a group,
 * commits it inside a persistent-object transaction and returns its URN; allocation and
 * PostProcessTradingTransaction, which sets custom fields, can follow. Allocation sessions are
 * validated against a shared map of remaining availability before ImportAllocationSession applies
 * them, and four static settings are shared by every call.
 */
using Sage.Accounting;
using Sage.Accounting.CashBook;
using Sage.Accounting.Common;
using Sage.Accounting.Exceptions;
using Sage.Accounting.NominalLedger;
using Sage.Accounting.PurchaseLedger;
using Sage.Accounting.SalesLedger;
using Sage.Accounting.SystemManager;
using Sage.Accounting.TaxModule;
using Sage.Accounting.TradeLedger;
using Sage.ObjectStore;
using System;
using System.Collections.Generic;
using System.Linq;
using Transaction = WeltaFen.Objects.Transaction;
using TransactionType = WeltaFen.Objects.TransactionType;
using Sage.Accounting.ProjectCosting.Integration;
using Sage.Accounting.ProjectCosting;

namespace WeltaFen.Sage200V10.Helpers
{
	public static class TransactionHelper
	{
		/// <summary>
		/// When true, a successful trading post is followed by Allocate whenever the group's first
		/// transaction has a PaymentReference. An allocation failure then adds an Allocation error
		/// but does not undo the posting.
		/// </summary>
		public static bool AllocateTransactions { get; set; }
		/// <summary>
		/// Selects the strategy used by Allocate. True lets Sage match all outstanding debits and
		/// credits of the trader automatically. False matches only the posted document against the
		/// one named by PaymentReference.
		/// </summary>
		public static bool AutoAllocate { get; set; }
		/// <summary>
		/// When not blank, the counterpart side of a reference-based allocation is filtered to
		/// entries whose UserName equals this value, so only entries carrying that user can be
		/// matched.
		/// </summary>
		public static string UserName { get; set; }
		/// <summary>
		/// Gates the check in ValidateTransaction that looks for an already posted Sage entry with
		/// the same kind and Reference. When false, only the Id and workflow based duplicate check
		/// can reject a transaction.
		/// </summary>
		public static bool LogWarnings { get; set; }


		/// <summary>
		/// The sales and purchase sets are disjoint. Nominal, cash, project and opening-balance
		/// types fall in neither, so callers treat them as having no trader account.
		/// </summary>
		public static bool IsSales(TransactionType t)
		{
			return t == TransactionType.SalesInvoice ||
				t == TransactionType.SalesReceiptSalesAllocation ||
				t == TransactionType.SalesCredit ||
				t == TransactionType.SalesReceipt ||
				t == TransactionType.SalesPayment ||
				t == TransactionType.SalesDiscount;
		}

		public static bool IsPurchase(TransactionType t)
		{
			return t == TransactionType.PurchaseInvoice ||
				t == TransactionType.PurchasePaymentPurchaseAllocation ||
				t == TransactionType.PurchaseCredit ||
				t == TransactionType.PurchaseReceipt ||
				t == TransactionType.PurchasePayment ||
				t == TransactionType.PurchaseDiscount;
		}

		/// <summary>
		/// Journals and trader receipts or payments count as non-taxable and get the exempt code in
		/// ValidateTransaction. Every other type, including nominal receipts and payments, counts
		/// as taxable here, although ValidateTransaction skips its tax block for nominal receipts
		/// and payments.
		/// </summary>
		public static bool TaxableTransaction(Transaction transaction)
		{
			return transaction.TransactionType != TransactionType.NominalJournalCredit &&
				transaction.TransactionType != TransactionType.NominalJournalDebit &&
				transaction.TransactionType != TransactionType.SalesReceipt &&
				transaction.TransactionType != TransactionType.SalesPayment &&
				transaction.TransactionType != TransactionType.PurchaseReceipt &&
				transaction.TransactionType != TransactionType.PurchasePayment;
		}

		/// <summary>
		/// Checks one transaction against Sage and normalises it in place: it may set
		/// AccountReference, TaxCode, TaxRate, rounded NetAmount and TaxAmount, and default nominal
		/// analysis. Every check runs even after a failure, so all problems are collected in Errors
		/// and the result is false if any was found. The posting methods depend on these filled-in
		/// values, such as a TaxCode on every taxable line.
		/// </summary>
		public static bool ValidateTransaction(Transaction transaction, Application mmsApp, string workflowId, bool preventDuplicates, Quaberia.Core.Interfaces.ILog log)
		{
			bool validated = true;
			// Replaces the error list so that validating the same object again does not carry
			// errors from an earlier run.
			transaction.Errors = new WeltaFen.Objects.ErrorCollection();

			// Trading accounts
			Trader t = null;
			if (IsSales(transaction.TransactionType))
			{
				// The ledger lookup can write AccountReference from the CustomerId mapping, which
				// is why the messages below inspect AccountReference again after the lookup.
				t = GetSalesLedgerAccount(mmsApp, transaction, workflowId);
			}
			else if (IsPurchase(transaction.TransactionType))
			{
				t = GetPurchaseLedgerAccount(mmsApp, transaction, workflowId);
			}
			// A sales or purchase type without a resolvable trader is an error. The message says
			// whether neither identifier was given, the CustomerId had no mapped reference, or the
			// reference itself is unknown.
			if ((IsSales(transaction.TransactionType) || IsPurchase(transaction.TransactionType)) && t == null)
			{
				if (string.IsNullOrEmpty(transaction.AccountReference))
				{
					if (string.IsNullOrEmpty(transaction.CustomerId))
					{
						transaction.Errors.Add(new WeltaFen.Objects.Error("Validation Error", "No AccountReference or CustomerId provided"));
					}
					else
					{
						transaction.Errors.Add(new WeltaFen.Objects.Error("Validation Error", string.Format("An account reference was not found for customer ID {0}", transaction.CustomerId)));
					}
				}
				else
				{
					transaction.Errors.Add(new WeltaFen.Objects.Error("Validation Error", string.Format("The account reference {0} does not exist in Sage", transaction.AccountReference)));
				}
				validated = false;
			}

			// Tax
			bool taxableTotalsValidated = true;
			// A missing amount is read as 0 and passes; only NaN is rejected. Either rejection
			// also skips the whole tax block below.
			if (double.IsNaN(transaction.NetAmount.GetValueOrDefault(0)))
			{
				transaction.Errors.Add(new WeltaFen.Objects.Error("Validation Error", "Net amount must be a numeric value."));
				validated = taxableTotalsValidated = false;
			}
			if (double.IsNaN(transaction.TaxAmount.GetValueOrDefault(0)))
			{
				transaction.Errors.Add(new WeltaFen.Objects.Error("Validation Error", "Tax amount must be a numeric value."));
				validated = taxableTotalsValidated = false;
			}
			// Nominal receipts and payments keep no tax code from here and skip the tax block, so
			// this method does not round their NetAmount.
			if (transaction.TransactionType == TransactionType.NominalReceipt || transaction.TransactionType == TransactionType.NominalPayment)
			{
				transaction.TaxCode = null;
				taxableTotalsValidated = false;
			}
			if (taxableTotalsValidated)
			{
				TaxCode taxCode = null;
				// Non-taxable types always take the exempt code. TaxRate is cleared so that it is
				// refilled from that code's rate a few steps below.
				if (!TaxableTransaction(transaction))
				{
					taxCode = TaxCodeFactory.Factory.FetchExemptTaxCode();
					transaction.TaxRate = null;
				}
				else {
					// For taxable types the code is chosen in this order: the supplied TaxCode,
					// then the trader's default, then the first non-zero-rated code. A supplied
					// code that Sage does not know yields null and the error below.
					if (transaction.TaxCode.HasValue)
					{
						taxCode = TaxCodeFactory.Factory.FetchTaxCodeWithCode((short)transaction.TaxCode.Value);
					}
					else
					{
						if (t != null)
						{
							taxCode = t.DefaultTaxCode;
						}
						else
						{
							taxCode = TaxCodeFactory.Factory.FetchFirstNonZeroRatedTaxCode();
						}
					}
				}
				if (taxCode != null) {
					transaction.TaxCode = taxCode.Code;
				}
				else
				{
					validated = false;
					transaction.Errors.Add(new WeltaFen.Objects.Error("Validation Error", "Invalid tax code provided."));
				}
				// A TaxRate that was already supplied is kept even when it differs from the chosen
				// code's rate; only a missing one is taken from the code.
				if (taxCode != null && !transaction.TaxRate.HasValue)
				{
					transaction.TaxRate = (double)taxCode.Rate;
				}

				//Fix imports for VAT inclusive transactions that are defined as exclusive
				double? taxDelta = null;
				// For VAT-inclusive input, NetAmount holds the gross. The gross is rounded to 2
				// places and the net is backed out of it: a gross of 10.00 at rate 20 gives 10 /
				// 120 * 100 = 8.3333. NetAmount and TaxRate must have values here, otherwise Value
				// throws.
				if (transaction.VatInclusive == true)
				{
					taxDelta = (double)Math.Round((decimal)transaction.NetAmount.Value, 2, MidpointRounding.AwayFromZero);
					transaction.NetAmount = taxDelta / (100 + transaction.TaxRate).Value * 100;
				}

				// The net is rounded to 2 places away from zero for every transaction that reaches
				// this block, so 8.3333 becomes 8.33 and 2.345 becomes 2.35.
				transaction.NetAmount = (double)Math.Round((decimal)transaction.NetAmount.Value, 2, MidpointRounding.AwayFromZero);
				if (taxDelta.HasValue)
				{
					// Tax is the rounded gross less the rounded net, so net plus tax comes back to
					// the gross: 10.00 - 8.33 gives 1.67. Without the inclusive flag, TaxAmount is
					// left as supplied.
					transaction.TaxAmount = (double)Math.Round((decimal)(taxDelta.Value - transaction.NetAmount.Value), 2, MidpointRounding.ToEven);
				}
			}

			//Project transactions
			NominalSpecification projectNominalSpec = null;
			// A project transaction must name an existing project and project item. When both are
			// found, the item's default revenue nominal becomes a fallback for the nominal
			// analysis below, used only when no NominalCode was supplied.
			if (transaction.IsProjectTransaction())
			{
				var pccvs = PCCostRevenueSummaryViews.CreateNew(CostRevenueAnalysisEnum.Cost, ProjectEnquiryGroupingEnum.ProjectItem);
				// The summary view is searched only by parent project code and item code, and the
				// first match supplies the project item ID.
				pccvs.Query.Filters.Clear();
				pccvs.Query.Filters.Add(new Filter("ParentProjectItemCode", transaction.ProjectRef));
				pccvs.Query.Filters.Add(new Filter("ProjectItemCode", transaction.ProjectItem));
				pccvs.Find();
				PCProject project = PCProjectFactory.Factory.Fetch(transaction.ProjectRef);
				if (pccvs.First != null && project != null) {
					var projectCostItem = PCProjectCostItemFactory.Factory.Fetch(pccvs.First.PCProjectItemID);
					projectNominalSpec = GeneralHelper.GetNominalSpecification(mmsApp, projectCostItem.DefaultRevenueNominalCode.Reference, projectCostItem.DefaultRevenueNominalCode.CostCentre, projectCostItem.DefaultRevenueNominalCode.Department);
				}
				else
				{
					validated = false;
					transaction.Errors.Add(new WeltaFen.Objects.Error("Validation Error", string.Format("Project or Project Item not found: {0}/{1}", transaction.ProjectRef, transaction.ProjectItem)));
				}
			}

			//Nominal analysis
			if (transaction.TransactionType != TransactionType.SalesReceipt &&
				transaction.TransactionType != TransactionType.SalesPayment &&
				transaction.TransactionType != TransactionType.PurchaseReceipt && 
				transaction.TransactionType != TransactionType.PurchasePayment)
			{
				// Nominal analysis applies to every type except the four trader receipts and
				// payments. The sources are tried in order: a supplied NominalCode, which must
				// exist and is never replaced, then the project's revenue nominal, the trader's
				// default nominal, and finally the sales or purchase control account.
				if (!string.IsNullOrEmpty(transaction.NominalCode))
				{
					if (GeneralHelper.GetNominalSpecification(mmsApp,transaction.NominalCode, transaction.CostCentre, transaction.Department) == null)
					{
						validated = false;
						transaction.Errors.Add(new WeltaFen.Objects.Error("Validation Error", "Nominal specification not valid."));
					}
				}
				else if (projectNominalSpec != null)
				{
					transaction.NominalCode = projectNominalSpec.Reference;
					transaction.CostCentre = projectNominalSpec.CostCentre;
					transaction.Department = projectNominalSpec.Department;
				}
				else if (!string.IsNullOrEmpty(t?.DefaultNominalAccountNumber))
				{
					transaction.NominalCode = t.DefaultNominalAccountNumber;
					transaction.CostCentre = t.DefaultNominalCostCentre;
					transaction.Department = t.DefaultNominalDepartment;
				}
				else if (IsSales(transaction.TransactionType) || IsPurchase(transaction.TransactionType))
				{
					ControlNominalCodes codes = ControlNominalCodesFactory.Factory.CreateNew();
					ControlNominalCodeTypeEnum type;
					if (IsSales(transaction.TransactionType))
					{
						type = ControlNominalCodeTypeEnum.SalesControlAccount;
					}
					else
					{
						type = ControlNominalCodeTypeEnum.PurchaseControlAccount;
					}
					// If no control code of that type exists, the null-conditional chain leaves
					// NominalCode null, and the check below turns that into an error.
					ControlNominalCode code = codes[type];
					transaction.NominalCode = code?.NominalSpecification?.Reference;
					transaction.CostCentre = code?.NominalSpecification?.CostCentre;
					transaction.Department = code?.NominalSpecification?.Department;
				}
				// This check runs after every source has been tried. Non-trader types such as
				// journals or cash sales have no default, so they fail here unless they supplied a
				// code or are project transactions.
				if (string.IsNullOrEmpty(transaction.NominalCode))
				{
					validated = false;
					transaction.Errors.Add(new WeltaFen.Objects.Error("Validation Error", "A nominal specification was not provided and no default could be found in Sage."));
				}
			}
			else if (
				!string.IsNullOrEmpty(transaction.NominalCode) ||
				!string.IsNullOrEmpty(transaction.Department) ||
				!string.IsNullOrEmpty(transaction.CostCentre))
			{
				// Trader receipts and payments cannot carry nominal analysis. Rather than failing
				// the transaction, the supplied values are logged as a warning, identified by Id
				// or else Reference, and then cleared.
				log.Warning(
					string.Format(
						"It is not valid to provide nominal analysis for {0} transactions. Transaction {1}",
						transaction.TransactionType,
						!string.IsNullOrEmpty(transaction.Id) ? transaction.Id : transaction.Reference));
				transaction.NominalCode = null;
				transaction.Department = null;
				transaction.CostCentre = null;
			}

			//Banks
			if (!(transaction.TransactionType != TransactionType.SalesReceipt &&
				transaction.TransactionType != TransactionType.SalesPayment &&
				transaction.TransactionType != TransactionType.PurchaseReceipt && 
				transaction.TransactionType != TransactionType.PurchasePayment && 
				transaction.TransactionType != TransactionType.CashPurchase) || 
				transaction.TransactionType == TransactionType.CashSale)
			{
				// The bank check covers the four trader receipts and payments plus cash purchases
				// and cash sales. Each of those types must name a bank account.
				if (string.IsNullOrEmpty(transaction.BankReference))
				{
					validated = false;
					transaction.Errors.Add(new WeltaFen.Objects.Error("Validation Error", "Bank account not specified"));
				}
				else
				{
					try
					{
						// The returned bank is not used; any exception from the lookup is taken to
						// mean the account does not exist.
						GeneralHelper.GetBank(transaction.BankReference, mmsApp);
					}
					catch (Exception)
					{
						validated = false;
						transaction.Errors.Add(new WeltaFen.Objects.Error("Validation Error", "Bank account does not exist"));
					}
				}
			}
			
			// Looks for an already posted Sage entry of the matching kind whose reference equals
			// this Reference. Each helper returns false for an empty reference, and a type without
			// a case leaves exists false.
			if (LogWarnings)
			{
				bool exists = false;

				switch (transaction.TransactionType)
				{
					case TransactionType.SalesInvoice:
						exists = SalesEntryExists(TradingAccountEntryTypeEnum.Invoice, transaction.Reference);
						break;
					case TransactionType.SalesCredit:
						exists = SalesEntryExists(TradingAccountEntryTypeEnum.CreditNote, transaction.Reference);
						break;
					case TransactionType.SalesReceipt:
						// Sage files receipts and payments under entry types named for both
						// ledgers. A sales receipt is therefore searched under
						// PurchasePaymentSalesReceipt, and a purchase payment under the same type
						// in the purchase ledger.
						exists = SalesEntryExists(TradingAccountEntryTypeEnum.PurchasePaymentSalesReceipt, transaction.Reference);
						break;
					case TransactionType.SalesPayment:
						exists = SalesEntryExists(TradingAccountEntryTypeEnum.PurchaseReceiptSalesPayment, transaction.Reference);
						break;
					case TransactionType.PurchaseInvoice:
						exists = PurchaseEntryExists(TradingAccountEntryTypeEnum.Invoice, transaction.Reference);
						break;
					case TransactionType.PurchaseCredit:
						exists = PurchaseEntryExists(TradingAccountEntryTypeEnum.CreditNote, transaction.Reference);
						break;
					case TransactionType.PurchaseReceipt:
						exists = PurchaseEntryExists(TradingAccountEntryTypeEnum.PurchaseReceiptSalesPayment, transaction.Reference);
						break;
					case TransactionType.PurchasePayment:
						exists = PurchaseEntryExists(TradingAccountEntryTypeEnum.PurchasePaymentSalesReceipt, transaction.Reference);
						break;
					case TransactionType.CashPurchase:
					case TransactionType.NominalPayment:
						exists = BankEntryExists(mmsApp, BankEntryTypeEnum.BankPayment, transaction.Reference);
						break;
					case TransactionType.CashSale:
					case TransactionType.NominalReceipt:
						exists = BankEntryExists(mmsApp, BankEntryTypeEnum.BankReceipt, transaction.Reference);
						break;
					case TransactionType.NominalJournalDebit:
					case TransactionType.NominalJournalCredit:
						exists = NominalEntryExists(mmsApp, JournalEntryTypeEnum.ManualJournalEntry, transaction.Reference);
						break;
					case TransactionType.ProjectOpeningBalanceCredit:
						exists = ProjectOpeningEntryExists(mmsApp, 20, transaction.Reference);
						break;
					case TransactionType.ProjectOpeningBalanceDebit:
						exists = ProjectOpeningEntryExists(mmsApp, 21, transaction.Reference);
						break;
				}
				if (exists)
				{
					validated = false;
					transaction.Errors.Add(new WeltaFen.Objects.Error("Validation Error", "Transaction already exists"));
				}
			}

			//Using unique integration id and workflowId
			if (preventDuplicates && !string.IsNullOrEmpty(transaction.Id) && Quaberia.Core.RunTime.Truth.RecordExistsWithExternalId(transaction, transaction.Id, workflowId))
			{
				validated = false;
				transaction.Errors.Add(new WeltaFen.Objects.Error("Validation", "Duplicate transaction id"));
			}

			return validated;
		}

		/// <summary>
		/// Validates a group in which the first transaction acts as header. It merges custom fields
		/// onto that transaction, checks project adjustment totals and checks that journal lines
		/// balance, adding any error to the first transaction only. An empty list returns true.
		/// </summary>
		public static bool ValidateTransactionGroup(List<Transaction> transactions)
		{
			bool validated = true;
			Transaction transaction = null;
			if (transactions.Count > 0)
			{
				transaction = transactions.First();
			}
			if (transaction != null)
			{
				double additionalAmount = 0;
				switch (transaction.TransactionType)
				{
					case TransactionType.SalesInvoice:
					case TransactionType.SalesCredit:
					case TransactionType.SalesReceipt:
					case TransactionType.SalesPayment:
					case TransactionType.PurchaseInvoice:
					case TransactionType.PurchaseCredit:
					case TransactionType.PurchaseReceipt:
					case TransactionType.PurchasePayment:
						foreach (var t in transactions)
						{
							if (t != transaction)
							{
								foreach (WeltaFen.Objects.CustomField field in t.CustomFields)
								{
									// Fields already on the header win on a name clash. A missing
									// name is taken from the earliest later transaction that has
									// it.
									if (!transaction.CustomFields.Contains(field.Name))
									{
										transaction.CustomFields.Add(field);
									}
								}
							}
						}
						break;
				}
				switch (transaction.TransactionType)
				{
					case TransactionType.ProjectAdjustmentCredit:
					case TransactionType.ProjectAdjustmentDebit:
						foreach (Transaction t in transactions)
						{
							// Project adjustment net amounts must sum to zero once rounded to 2
							// places. 100.00 and -99.996 give 0.004, which rounds to 0.00 and
							// passes, while 100 and -99.99 fail. Missing amounts count as 0.
							additionalAmount += t.NetAmount.GetValueOrDefault();
						}
						if (Math.Round(Math.Abs(additionalAmount), 2, MidpointRounding.AwayFromZero) != 0)
						{
							validated = false;
							transaction.Errors.Add(new WeltaFen.Objects.Error("Validation Error", "Project adjustment totals must be zero."));
						}
						break;
				}

				additionalAmount = 0;

				switch (transaction.TransactionType)
				{
					case TransactionType.SalesInvoice:
					case TransactionType.SalesCredit:
					case TransactionType.PurchaseInvoice:
					case TransactionType.PurchaseCredit:
						//checking for all, or no analysis
						int analysisCount = transactions.Where(t => t.TransactionType == TransactionType.NominalJournalDebit || t.TransactionType == TransactionType.NominalJournalCredit).Count();
						if (analysisCount > 0)
						{
							foreach (Transaction t in transactions)
							{
								if (t.TransactionType == TransactionType.NominalJournalDebit)
								{
									additionalAmount += t.NetAmount.GetValueOrDefault();
								}
								else if (t.TransactionType == TransactionType.NominalJournalCredit)
								{
									additionalAmount -= t.NetAmount.GetValueOrDefault();
								}
							}
							if (additionalAmount != 0)
							{
								validated = false;
								transaction.Errors.Add(new WeltaFen.Objects.Error("Validation Error", "Journal totals must be zero."));
							}
						}
						break;
				}
			}
			return validated;
		}

		/// <summary>
		/// Returns false without querying when the reference is empty, so a transaction without a
		/// Reference is never flagged as a duplicate by reference.
		/// </summary>
		private static bool SalesEntryExists(TradingAccountEntryTypeEnum type, string reference)
		{
			if (string.IsNullOrEmpty(reference))
			{
				return false;
			}
			// The using block disposes the posted entries collection after its single query.
			using (PostedTradingAccountEntries postedEntries = SalesModuleFactory.Factory.Fetch().PostedEntries)
			{
				return TraderEntryExists(postedEntries, type, reference);
			}
		}

		private static bool PurchaseEntryExists(TradingAccountEntryTypeEnum type, string reference)
		{
			if (string.IsNullOrEmpty(reference))
			{
				return false;
			}
			using (PostedTradingAccountEntries postedEntries = PurchaseModuleFactory.Factory.Fetch().PostedEntries)
			{
				return TraderEntryExists(postedEntries, type, reference);
			}
		}

		/// <summary>
		/// Clears any filters left on the collection, then requires both the entry type and the
		/// instrument number to match. A single matching entry is enough to count as existing.
		/// </summary>
		private static bool TraderEntryExists(PostedTradingAccountEntries postedEntries, TradingAccountEntryTypeEnum type, string reference)
		{
			postedEntries.Query.Filters.Clear();
			postedEntries.Query.Filters.LogicalOperator = Sage.Common.Data.LogicalOperator.And;
			postedEntries.Query.Filters.Add(new Filter("EntryType", type));
			postedEntries.Query.Filters.Add(new Filter("InstrumentNo", reference));
			postedEntries.Query.Find();
			return postedEntries.First != null;
		}

		/// <summary>
		/// Matches the cash book transaction type and the transaction reference of posted bank
		/// entries. An empty reference returns false without a query.
		/// </summary>
		private static bool BankEntryExists(Application mmsApp, BankEntryTypeEnum type, string reference)
		{
			bool exists = false;
			if (!string.IsNullOrEmpty(reference))
			{
				using (var postedEntries = PostedBankAccountEntriesFactory.Factory.CreateNew())
				{
					postedEntries.Query.Filters.Clear();
					postedEntries.Query.Filters.LogicalOperator = Sage.Common.Data.LogicalOperator.And;
					postedEntries.Query.Filters.Add(new Filter("CBTranTypeID", type));
					postedEntries.Query.Filters.Add(new Filter("TransactionReference", reference));
					postedEntries.Query.Find();
					if (postedEntries.First != null) {
						exists = true;
					}
				}
			}
			return exists;
		}

		/// <summary>
		/// Same pattern against posted nominal entries, matching the nominal transaction type and
		/// Reference.
		/// </summary>
		private static bool NominalEntryExists(Application mmsApp, JournalEntryTypeEnum type, string reference)
		{
			bool exists = false;
			if (!string.IsNullOrEmpty(reference))
			{
				using (var postedEntries = NominalModuleFactory.Factory.Fetch().PostedEntries)
				{
					postedEntries.Query.Filters.Clear();
					postedEntries.Query.Filters.LogicalOperator = Sage.Common.Data.LogicalOperator.And;
					postedEntries.Query.Filters.Add(new Filter("NLNominalTranTypeID", type));
					postedEntries.Query.Filters.Add(new Filter("Reference", reference));
					postedEntries.Query.Find();
					if (postedEntries.First != null)
					{
						exists = true;
					}
				}
			}
			return exists;
		}

		/// <summary>
		/// The type argument is compared directly with PCProjectEntryDescriptorID of posted project
		/// entries.
		/// </summary>
		private static bool ProjectOpeningEntryExists(Application mmsApp, int type, string reference)
		{
			bool exists = false;
			if (!string.IsNullOrEmpty(reference))
			{
				using (var postedEntries = Sage.Accounting.ProjectCosting.PCProjectEntriesFactory.Factory.CreateNew())
				{
					postedEntries.Query.Filters.Clear();
					postedEntries.Query.Filters.LogicalOperator = Sage.Common.Data.LogicalOperator.And;
					postedEntries.Query.Filters.Add(new Filter("PCProjectEntryDescriptorID", type));
					postedEntries.Query.Filters.Add(new Filter("Reference", reference));
					postedEntries.Query.Find();
					if (postedEntries.First != null)
					{
						exists = true;
					}
				}
			}
			return exists;
		}


		/// <summary>
		/// Maps a trading entry type name to a transaction type, using isSales to pick the ledger.
		/// Names are compared exactly, so 'Credit Note' needs its space, and any unknown name
		/// returns the enum's zero value. The opening-balance names map to one type whatever
		/// isSales is.
		/// </summary>
		public static TransactionType GetTransactionType(string tradingAccountEntryTypeEnum, bool isSales)
		{
			TransactionType transactionType = 0;
			switch (tradingAccountEntryTypeEnum)
			{
				case "Invoice":
					transactionType = isSales ? TransactionType.SalesInvoice : TransactionType.PurchaseInvoice;
					break;
				case "Credit Note":
					transactionType = isSales ? TransactionType.SalesCredit : TransactionType.PurchaseCredit;
					break;
				case "PurchasePaymentSalesReceipt":
					transactionType = isSales ? TransactionType.SalesReceipt : TransactionType.PurchasePayment;
					break;
				case "PurchaseReceiptSalesPayment":
					transactionType = isSales ? TransactionType.SalesPayment : TransactionType.PurchaseReceipt;
					break;
				case "Opening Balance Invoice":
					transactionType = TransactionType.OpeningBalanceInvoice;
					break;
				case "Opening Balance Credit Note":
					transactionType = TransactionType.OpeningBalanceCreditNote;
					break;
			}
			return transactionType;
		}

		/// <summary>
		/// Each of these eight wrappers only chooses the Sage instrument type and the ledger
		/// lookup, sales or purchase, and passes everything else to PostSalesPurchaseTransaction.
		/// </summary>
		public static bool PostSalesInvoice(Application mmsApp, List<Transaction> transactions, Quaberia.Core.Interfaces.ILog log, string workflowId, out long urn)
		{
			return PostSalesPurchaseTransaction(mmsApp, transactions, log, CreateInstrumentTypeEnum.SalesInvoice, GetSalesLedgerAccount, workflowId, out urn);
		}

		public static bool PostSalesCredit(Application mmsApp, List<Transaction> transactions, Quaberia.Core.Interfaces.ILog log, string workflowId, out long urn)
		{
			return PostSalesPurchaseTransaction(mmsApp, transactions, log, CreateInstrumentTypeEnum.SalesCreditNote, GetSalesLedgerAccount, workflowId, out urn);
		}

		public static bool PostSalesReceipt(Application mmsApp, List<Transaction> transactions,  Quaberia.Core.Interfaces.ILog log, string workflowId, out long urn)
		{
			return PostSalesPurchaseTransaction(mmsApp, transactions, log, CreateInstrumentTypeEnum.SalesBankReceipt, GetSalesLedgerAccount, workflowId, out urn);
		}

		public static bool PostSalesPayment(Application mmsApp, List<Transaction> transactions, Quaberia.Core.Interfaces.ILog log, string workflowId, out long urn)
		{
			return PostSalesPurchaseTransaction(mmsApp, transactions, log, CreateInstrumentTypeEnum.SalesBankPayment, GetSalesLedgerAccount, workflowId, out urn);
		}

		public static bool PostPurchaseInvoice(Application mmsApp, List<Transaction> transactions, Quaberia.Core.Interfaces.ILog log, string workflowId, out long urn)
		{
			return PostSalesPurchaseTransaction(mmsApp, transactions, log, CreateInstrumentTypeEnum.PurchaseInvoice, GetPurchaseLedgerAccount, workflowId, out urn);
		}

		public static bool PostPurchaseCredit(Application mmsApp, List<Transaction> transactions,  Quaberia.Core.Interfaces.ILog log, string workflowId, out long urn)
		{
			return PostSalesPurchaseTransaction(mmsApp, transactions, log, CreateInstrumentTypeEnum.PurchaseCreditNote, GetPurchaseLedgerAccount, workflowId, out urn);
		}

		public static bool PostPurchaseReceipt(Application mmsApp, List<Transaction> transactions,  Quaberia.Core.Interfaces.ILog log, string workflowId, out long urn)
		{
			return PostSalesPurchaseTransaction(mmsApp, transactions, log, CreateInstrumentTypeEnum.PurchaseBankReceipt, GetPurchaseLedgerAccount, workflowId, out urn);
		}

		public static bool PostPurchasePayment(Application mmsApp, List<Transaction> transactions, Quaberia.Core.Interfaces.ILog log, string workflowId, out long urn)
		{
			return PostSalesPurchaseTransaction(mmsApp, transactions, log, CreateInstrumentTypeEnum.PurchaseBankPayment, GetPurchaseLedgerAccount, workflowId, out urn);
		}

		/// <summary>
		/// The four nominal wrappers differ only in the bank journal instrument they create: tax
		/// receipt, tax payment, and the plain receipt and payment journals for the NonTaxable
		/// variants. PostNominalTransaction disposes the instrument whatever the outcome.
		/// </summary>
		public static bool PostNominalReceipt(Application mmsApp, List<Transaction> transactions, Quaberia.Core.Interfaces.ILog log, out long urn)
		{
			return PostNominalTransaction(mmsApp, log, BankTaxReceiptJournalInstrumentFactory.Factory.CreateNew(), transactions, out urn);
		}

		public static bool PostNominalPayment(Application mmsApp, List<Transaction> transactions, Quaberia.Core.Interfaces.ILog log, out long urn)
		{
			return PostNominalTransaction(mmsApp, log, BankTaxPaymentJournalInstrumentFactory.Factory.CreateNew(), transactions, out urn);
		}

		public static bool PostNominalNonTaxableReceipt(Application mmsApp, List<Transaction> transactions, Quaberia.Core.Interfaces.ILog log, out long urn)
		{
			return PostNominalTransaction(mmsApp, log, BankReceiptJournalInstrumentFactory.Factory.CreateNew(), transactions, out urn);
		}

		public static bool PostNominalNonTaxablePayment(Application mmsApp, List<Transaction> transactions, Quaberia.Core.Interfaces.ILog log, out long urn)
		{
			return PostNominalTransaction(mmsApp, log, BankPaymentJournalInstrumentFactory.Factory.CreateNew(), transactions, out urn);
		}

		/// <summary>
		/// Posts a group as one manual journal. The first transaction supplies the narrative,
		/// dates, instrument number and batch reference, and every transaction becomes one line. If
		/// anything fails, the method returns false with the exception message on the first
		/// transaction's Errors, and urn stays 0.
		/// </summary>
		public static bool PostNominalJournal(Application mmsApp, List<Transaction> transactions, Quaberia.Core.Interfaces.ILog log, out long urn)
		{
			bool posted = false;
			NominalManualJournalInstrument instrument = null;
			urn = 0;
			Transaction transaction = null;
			try
			{
				transaction = transactions.First();

				instrument = (NominalManualJournalInstrument)NominalModuleFactory.Factory.Fetch().CreateInstrument(CreateInstrumentTypeEnum.NominalManualJournal);
				instrument.InstrumentItemNarrative = transaction.Details;
				SetTransactionDates(instrument, transaction);

				// A null Reference keeps the number Sage assigned to the new instrument. The same
				// rule applies to the batch reference.
				instrument.InstrumentNo = transaction.Reference ?? instrument.InstrumentNo;
				instrument.BatchReference = transaction.Reference ?? instrument.BatchReference;

				foreach (Transaction t in transactions)
				{
					NominalJournalInstrumentItem item = instrument.CreateNewInstrumentItem();
					item.NominalSpecification = GeneralHelper.GetNominalSpecification(mmsApp, t.NominalCode, t.CostCentre, t.Department);
					item.Narrative = t.Details;
					// Casting the nullable TaxCode throws when it is null, so these lines rely on
					// ValidateTransaction having given journals the exempt code.
					item.TaxCode = TaxCodeFactory.Factory.FetchTaxCodeWithCode((short)t.TaxCode);
					// The analysis code comes from the header transaction, so every line shares
					// it.
					item.TransactionAnalysisCode = transaction.AnalysisCode ?? string.Empty;
					// Amounts use TotalAmount. A line whose type is neither journal debit nor
					// journal credit is added with no amount set.
					switch (t.TransactionType)
					{
						case TransactionType.NominalJournalDebit:
							item.DebitAmount = (decimal)t.TotalAmount;
							break;
						case TransactionType.NominalJournalCredit:
							item.CreditAmount = (decimal)t.TotalAmount;
							break;
					}
				}

				// Validate runs before the persistent-object transaction opens. Update and Commit
				// run inside it, and any exception skips Commit and lands in the catch.
				instrument.Validate();
				using (var persistentObjectTransaction = new PersistentObjectTransaction())
				{
					instrument.Update();
					persistentObjectTransaction.Commit();
				}
				// The URN is read only after a successful commit, so urn stays 0 on every failure
				// path.
				urn = instrument.PostingReference.URN;
				posted = true;
			}
			catch (Exception ex)
			{
				// A failure before the first transaction is taken, such as an empty list, reaches
				// only the log.
				if (transaction != null) {
					transaction.Errors.Add(new WeltaFen.Objects.Error("Import Error", ex.Message));
				}
				log.Error(ex);
			}
			finally
			{
				// The instrument is disposed on every path, including after a successful post.
				if (instrument != null)
				{
					instrument.Dispose();
					instrument = null;
				}
			}
			return posted;
		}

		/// <summary>
		/// Each project wrapper creates its adjustment coordinator from a different factory.
		/// PostProjectTransaction fills, posts and disposes it.
		/// </summary>
		public static bool PostProjectCostAdjustment(List<Transaction> transactions, Quaberia.Core.Interfaces.ILog log, out long urn)
		{
			PCProjectItemAdjustmentCoordinator instrument = PCProjectCostAdjustmentFactory.Factory.CreateNew();
			return PostProjectTransaction(transactions, log, instrument, out urn);
		}

		public static bool PostProjectRevenueAdjustment(List<Transaction> transactions, Quaberia.Core.Interfaces.ILog log, out long urn)
		{
			PCProjectItemAdjustmentCoordinator instrument = PCProjectRevenueAdjustmentFactory.Factory.CreateNew();
			return PostProjectTransaction(transactions, log, instrument, out urn);
		}

		public static bool PostProjectCostOpeningBalance(List<Transaction> transactions, Quaberia.Core.Interfaces.ILog log, out long urn)
		{
			PCProjectItemAdjustmentCoordinator instrument = PCProjectCostOpeningBalanceFactory.Factory.CreateNew();
			return PostProjectTransaction(transactions, log, instrument, out urn);
		}

		public static bool PostProjectRevenueOpeningBalance(List<Transaction> transactions, Quaberia.Core.Interfaces.ILog log, out long urn)
		{
			PCProjectItemAdjustmentCoordinator instrument = PCProjectRevenueOpeningBalanceFactory.Factory.CreateNew();
			return PostProjectTransaction(transactions, log, instrument, out urn);
		}

		/// <summary>
		/// Posts a group as one project adjustment or opening balance. The first transaction
		/// supplies the date and reference. Each transaction whose project and item are found
		/// becomes one adjustment item; any other transaction adds neither an item nor an error.
		/// </summary>
		private static bool PostProjectTransaction(List<Transaction> transactions, Quaberia.Core.Interfaces.ILog log, PCProjectItemAdjustmentCoordinator instrument, out long urn)
		{
			bool posted = false;
			urn = 0;
			Transaction transaction = null;
			try
			{
				transaction = transactions.First();

				instrument.AdjustmentDate = transaction.TransactionDate.HasValue ? transaction.TransactionDate.Value.Date : instrument.AdjustmentDate;
				instrument.Reference = transaction.Reference ?? instrument.Reference;

				foreach (Transaction t in transactions)
				{
					PCCostRevenueSummaryViews pccvs = PCCostRevenueSummaryViews.CreateNew(CostRevenueAnalysisEnum.Cost, ProjectEnquiryGroupingEnum.ProjectItem);
					pccvs.Query.Filters.Clear();
					pccvs.Query.Filters.Add(new Filter("ParentProjectItemCode", t.ProjectRef));
					pccvs.Query.Filters.Add(new Filter("ProjectItemCode", t.ProjectItem));
					pccvs.Find();
					PCProject project = PCProjectFactory.Factory.Fetch(t.ProjectRef);
					if (pccvs.First != null && project != null)
					{
						PCProjectAdjustmentItem item = (PCProjectAdjustmentItem)instrument.ProjectAdjustmentItems.AddNew();
						if (t.TaxCode.HasValue)
						{
							item.TaxCode = TaxCodeFactory.Factory.FetchTaxCodeWithCode((short)t.TaxCode.Value);
						}
						// The sign of the net amount goes into Quantity while the rates stay
						// positive. A net of -50 gives Quantity -1, GoodsValue -50 and a rate of
						// 50, so quantity times rate matches the goods value.
						decimal quantityPolarity = Decimal.One;
						decimal netAmount;
						decimal netAmountPositive;
						netAmount = (decimal)t.NetAmount.GetValueOrDefault();
						netAmountPositive = Math.Abs(netAmount);

						if (t.NetAmount.GetValueOrDefault() < 0)
						{
							quantityPolarity = Decimal.MinusOne;
						}
						item.Quantity = quantityPolarity;
						item.Narrative = t.Details;
						item.Project = project;
						item.ProjectCostItem = PCProjectCostItemFactory.Factory.Fetch(pccvs.First.PCProjectItemID);
						item.GoodsValue = netAmount;
						// Cost instruments set cost rate, charge rate and value to bill, while
						// revenue instruments set only the revenue rate. Which item class the cast
						// expects depends on the instrument's type.
						if (instrument is PCProjectCostAdjustment || instrument is PCProjectCostOpeningBalance)
						{
							((PCProjectCostAdjustmentItem)item).CostRate = netAmountPositive;
							((PCProjectCostAdjustmentItem)item).ChargeRate = netAmountPositive;
							((PCProjectCostAdjustmentItem)item).ValueToBill = netAmount;
						}
						else if (instrument is PCProjectRevenueAdjustment || instrument is PCProjectRevenueOpeningBalance)
						{
							((PCProjectRevenueAdjustmentItem)item).RevenueRate = netAmountPositive;
						}
					}
				}

				instrument.Validate();
				using (var persistentObjectTransaction = new PersistentObjectTransaction())
				{
					// Project instruments are posted with Post rather than Update, inside the same
					// commit pattern as the other posts.
					instrument.Post();
					persistentObjectTransaction.Commit();
				}
				// The URN is read through the instrument's named Fields rather than through typed
				// properties. If the posting strategy or posting reference is missing, urn stays 0
				// while the method still reports success.
				PCProjectItemAdjustmentPostingStrategy postingStrategy = instrument.Fields["PostingStrategy"].Value as PCProjectItemAdjustmentPostingStrategy;
				if (postingStrategy != null)
				{
					PostingReference postingReference = postingStrategy.Fields["PostingReference"].Value as PostingReference;
					if (postingReference != null)
					{
						urn = postingReference.URN;
						postingReference = null;
					}
					postingStrategy = null;
				}
				posted = true;
			}
			catch (Exception ex)
			{
				if (transaction != null)
				{
					transaction.Errors.Add(new WeltaFen.Objects.Error("Import Error", ex.Message));
				}
				log.Error(ex);
			}
			finally
			{
				if (instrument != null)
				{
					instrument.Dispose();
					instrument = null;
				}
			}
			return posted;
		}

		/// <summary>
		/// Allocates the just-posted document for its trader inside a separate commit. On failure
		/// it returns false and records an Allocation error plus a log warning; the posting it
		/// follows has already been committed and stays.
		/// </summary>
		private static bool Allocate(Trader trader, Transaction transaction, Quaberia.Core.Interfaces.ILog log)
		{
			bool allocated = false;
			TradingAllocationAdjustment adjustment = null;
			try
			{

				if (trader is Customer)
				{
					adjustment = SalesAllocationAdjustmentFactory.Factory.CreateNew();
				}
				else
				{
					adjustment = PurchaseAllocationAdjustmentFactory.Factory.CreateNew();
				}
				// The warnings handler is attached only for the length of this call and is removed
				// in finally, even when allocation fails.
				adjustment.Warnings += adjustment_Warnings;
				adjustment.Trader = trader;
				adjustment.AllocationDate = transaction.TransactionDate.HasValue ? transaction.TransactionDate.Value.Date : adjustment.AllocationDate;
				// Automatic allocation runs only when the trader has both outstanding debits and
				// outstanding credits. Otherwise nothing is marked, and Allocate below runs with
				// nothing selected.
				if (AutoAllocate)
				{
					if (adjustment.DebitEntries.Count > 0 && adjustment.CreditEntries.Count > 0) {
						adjustment.Automatic();
					}
				}
				else
				{
					// Debit-type documents use their own Reference as the debit and
					// PaymentReference as the credit to match; credit-type documents swap the
					// roles. Any other type falls through with nothing marked.
					switch (transaction.TransactionType)
					{
						case TransactionType.SalesInvoice:
						case TransactionType.PurchaseInvoice:
						case TransactionType.SalesPayment:
						case TransactionType.PurchaseReceipt:
							AllocateDebits(adjustment, transaction.Reference, transaction.PaymentReference);
							break;
						case TransactionType.SalesCredit:
						case TransactionType.SalesReceipt:
						case TransactionType.PurchaseCredit:
						case TransactionType.PurchasePayment:
							AllocateCredits(adjustment, transaction.PaymentReference, transaction.Reference);
							break;
					}
				}
				adjustment.Validate();
				using (var persistentObjectTransaction = new PersistentObjectTransaction())
				{
					adjustment.Allocate();
					persistentObjectTransaction.Commit();
				}
				allocated = true;
			}
			catch (Exception ex)
			{
				transaction.Errors.Add(new WeltaFen.Objects.Error("Allocation", ex.Message));
				log.Warning(ex.Message);
			}
			finally
			{
				if (adjustment != null)
				{
					adjustment.Warnings -= adjustment_Warnings;
				}
			}
			return allocated;
		}

		/// <summary>
		/// When allocating from a debit, the UserName filter goes on the credit side, so only the
		/// counterpart is restricted. It is added before the InstrumentNo filter on that side.
		/// </summary>
		private static void AllocateDebits(TradingAllocationAdjustment adjustment, string debitReference, string creditReference)
		{
			if (!string.IsNullOrWhiteSpace(UserName)) {
				adjustment.CreditEntries.Query.Filters.Add(new Filter("UserName", UserName));
			}
			Allocate(adjustment, debitReference, creditReference);
		}

		/// <summary>
		/// Mirror of AllocateDebits: here the UserName filter restricts the debit side.
		/// </summary>
		private static void AllocateCredits(TradingAllocationAdjustment adjustment, string debitReference, string creditReference)
		{
			if (!string.IsNullOrWhiteSpace(UserName)) {
				adjustment.DebitEntries.Query.Filters.Add(new Filter("UserName", UserName));
			}
			Allocate(adjustment, debitReference, creditReference);
		}

		/// <summary>
		/// Finds one debit and one credit entry by instrument number and marks the same amount on
		/// both. Only the first match on each side is used, and a missing side throws so that
		/// Allocate records the error.
		/// </summary>
		private static void Allocate(TradingAllocationAdjustment adjustment, string debitReference, string creditReference)
		{
			string queriedFlag = string.Empty;
			adjustment.DebitEntries.Query.Filters.Add(new Filter("InstrumentNo", debitReference));
			adjustment.DebitEntries.Find();
			// After each Find, the ledger-specific allocation handler is reset with the refreshed
			// entries before the first entry's values are read.
			if (adjustment is SalesAllocationAdjustment)
			{
				((SalesAllocationAdjustment)adjustment).ResetDebitAllocationHandler(((SalesAllocationAdjustment)adjustment).SalesDebitEntries);
			}
			else
			{
				((PurchaseAllocationAdjustment)adjustment).ResetDebitAllocationHandler(((PurchaseAllocationAdjustment)adjustment).PurchaseDebitEntries);
			}
			if (adjustment.DebitEntries.First == null)
			{
				throw new Exception(string.Format("Debit transaction not found {0}", debitReference));
			}
			decimal debitAvailable = default(decimal);
			decimal creditAvailable = default(decimal);
			debitAvailable = Math.Abs(adjustment.DebitEntries.First.DocumentOutstandingValue);
			queriedFlag = adjustment.DebitEntries.First.Queried;

			adjustment.CreditEntries.Query.Filters.Add(new Filter("InstrumentNo", creditReference));
			adjustment.CreditEntries.Find();
			if (adjustment is SalesAllocationAdjustment)
			{
				((SalesAllocationAdjustment)adjustment).ResetCreditAllocationHandler(((SalesAllocationAdjustment)adjustment).SalesCreditEntries);
			}
			else
			{
				((PurchaseAllocationAdjustment)adjustment).ResetCreditAllocationHandler(((PurchaseAllocationAdjustment)adjustment).PurchaseCreditEntries);
			}
			if (adjustment.CreditEntries.First == null)
			{
				throw new Exception(string.Format("Credit transaction not found {0}", creditReference));
			}
			creditAvailable = Math.Abs(adjustment.CreditEntries.First.DocumentOutstandingValue);
			// The amount is the smaller of the two absolute outstanding values: a debit of 100
			// against a credit of 40 allocates 40, leaving 60 outstanding on the debit.
			decimal allocationValue = (debitAvailable > creditAvailable) ? creditAvailable : debitAvailable;

			try
			{
				adjustment.DebitEntries.First.AllocateThisTime = allocationValue;
				adjustment.CreditEntries.First.AllocateThisTime = allocationValue;
			}
			catch (Sage.Accounting.Exceptions.Ex10039Exception ex)
			{
				// The disputed-transaction exception is rethrown with the debit entry's instrument
				// number and its query flag added to the message.
				string msg = ex.Message + " - The query flag of the disputed transaction with instrument no {0} is '{1}'";
				msg = string.Format(msg, adjustment.DebitEntries.First.InstrumentNo, adjustment.DebitEntries.First.Queried);
				throw new Exception(msg);
			}
		}

		/// <summary>
		/// Handles warnings raised by allocation adjustments. One Sage exception type makes it
		/// reduce credit allocations, and another makes it generate a discount instrument. The
		/// whole handler sits in a catch that discards any exception, so a failed response never
		/// escapes into the raising code.
		/// </summary>
		private static void adjustment_Warnings(object businessObject, Sage.Common.DataAccess.WarningArgs args)
		{
			try
			{
				if (args.ExceptionFailureIndicator.FailureException is SageAccountingException && businessObject is TradingAllocationAdjustment)
				{
					SageAccountingException sageException = args.ExceptionFailureIndicator.FailureException as SageAccountingException;

					if (sageException is Ex10279Exception)
					{
						//Reduce credits allocations
						((TradingAllocationAdjustment)businessObject).TradingAllocationAdjustmentHelper.ReduceCreditAllocations();

					}
					else if (sageException is Ex10280Exception)
					{
						//Generate promote settlement discount
						((TradingAllocationAdjustment)businessObject).GenerateDiscountInstrument();
					}
				}
			}
			catch (Exception)
			{
			}
		}

        /// <summary>
        /// Checks one allocation line and resolves it to exactly one posted entry. The shared
        /// dictionary holds, per posted entry key, what is still available after earlier lines of
        /// the same session. It is updated on success, so the order of the lines matters. On
        /// success, the line's missing identifiers and, if absent, the session's AccountReference
        /// are filled from the entry.
        /// </summary>
        public static bool ValidateAllocationTransactionForImport(Quaberia.Core.Interfaces.ITruth truth, WeltaFen.Objects.AllocationSession quaberiaAllocationSession, WeltaFen.Objects.AllocationTransaction quaberiaAllocationTransaction, Dictionary<string, decimal> absoluteAvailableAllocationValuesInSage)
        {
            bool hasErrors = false;
                                  
            // Check the allocation is valid for this transaction type
            if (quaberiaAllocationTransaction.AllocationValue == null)
            {
                quaberiaAllocationTransaction.Errors.Add(new WeltaFen.Objects.Error("Prevalidation", "There is no AllocationValue specified, this is a required field."));
                hasErrors = true;
            }

            // A null value has already been reported above. Null compares false here and in the
            // sign checks below, so it produces only the one error.
            if (quaberiaAllocationTransaction.AllocationValue == 0)
            {
                quaberiaAllocationTransaction.Errors.Add(new WeltaFen.Objects.Error("Prevalidation", "The provided AllocationValue is invalid, this can't be 0."));
                hasErrors = true;
            }

            // Debit types must be positive and credit types negative, so a session of one invoice
            // and one receipt reads, for example, 100 and -100.
            switch (quaberiaAllocationTransaction.TransactionType)
            {
                case TransactionType.SalesInvoice:
                case TransactionType.PurchaseInvoice:
                case TransactionType.SalesPayment:
                case TransactionType.PurchaseReceipt:
                    if (quaberiaAllocationTransaction.AllocationValue < 0)
                    {
                        quaberiaAllocationTransaction.Errors.Add(new WeltaFen.Objects.Error("Prevalidation", "The provided AllocationValue is invalid for this type, this should be a positive value."));
                        hasErrors = true;
                    }
                    break;

                case TransactionType.SalesCredit:
                case TransactionType.SalesReceipt:
                case TransactionType.SalesReceiptSalesAllocation:
                case TransactionType.PurchaseCredit:
                case TransactionType.PurchasePayment:
                case TransactionType.PurchasePaymentPurchaseAllocation:
                    if (quaberiaAllocationTransaction.AllocationValue > 0)
                    {
                        quaberiaAllocationTransaction.Errors.Add(new WeltaFen.Objects.Error("Prevalidation", "The provided AllocationValue is invalid for this type, this should be a negative value."));
                        hasErrors = true;
                    }
                    break;

                default:
                    // Any other type is rejected, including the cash, nominal and project types.
                    quaberiaAllocationTransaction.Errors.Add(new WeltaFen.Objects.Error("Prevalidation", string.Format("The provided {0} is invalid, this should be a {1}, {2}, {3}, {4}, {5}, {6}, {7}, {8}.",
						"TransactionType",
						TransactionType.SalesInvoice,
						TransactionType.SalesCredit,
						TransactionType.SalesReceipt,
						TransactionType.SalesPayment,
						TransactionType.PurchaseInvoice,
						TransactionType.PurchaseCredit,
						TransactionType.PurchasePayment,
						TransactionType.PurchaseReceipt)));
                    hasErrors = true;
                    break;
            }
            

            // At least one identifier is needed to search. Without one, the lookup is skipped
            // entirely.
            if (string.IsNullOrEmpty(quaberiaAllocationTransaction.Id) &&
                string.IsNullOrEmpty(quaberiaAllocationTransaction.UniqueId) &&
                string.IsNullOrEmpty(quaberiaAllocationTransaction.TransactionNumber) &&
                string.IsNullOrEmpty(quaberiaAllocationTransaction.Reference) &&
                string.IsNullOrEmpty(quaberiaAllocationTransaction.SecondReference))
            {
                // You haven't specified enough information to find the trading transaction
                quaberiaAllocationTransaction.Errors.Add(new WeltaFen.Objects.Error("Prevalidation", "You must specify at least one of the following to identify the transaction to allocate; Id, UniqueId, TransactionNumber, Reference, SecondReference."));
                hasErrors = true;
            }
            else
            {
                // Validate and update quaberiaAllocationTransaction
                PersistentSYSTraderTranType traderTransactionType = GetSysTraderTranType(quaberiaAllocationTransaction.TransactionType);
                // The short name is used only in messages. Sales types read the sales name and all
                // other types read the purchase name.
                string sageTransactionTypeName = IsSales(quaberiaAllocationTransaction.TransactionType) ? traderTransactionType.SalesShortName : traderTransactionType.PurchaseShortName;
                
                // Find the matching posted trading account transactin
                Transaction tempTransaction = quaberiaAllocationTransaction.ToTransaction();
                tempTransaction.AccountReference = quaberiaAllocationSession.AccountReference;
                PostedTradingAccountEntry[] matchingTransactions = GetTradingAccountTransactionEntriesFromQuaberiaTransaction(truth, tempTransaction);

                if (matchingTransactions == null || matchingTransactions.Length == 0)
                {
                    quaberiaAllocationTransaction.Errors.Add(new WeltaFen.Objects.Error("Prevalidation", string.Format("Failed to find a matching {0}.", sageTransactionTypeName)));
                    hasErrors = true;
                }
                else
                {
                    // Ignore those with no available or and which are queried, neither will work for allocation
                    PostedTradingAccountEntry[] matchingTransactionsWithoutBalanceOrQueried = matchingTransactions.Where(t => t.DocumentOutstandingValue != decimal.Zero && t.IsQueried == false).ToArray();
					
					if (matchingTransactionsWithoutBalanceOrQueried.Length == 0)
                    {
						quaberiaAllocationTransaction.Errors.Add(new WeltaFen.Objects.Error("Prevalidation", string.Format("Failed to find a matching {0} which is not already allocated and is not queried.", sageTransactionTypeName)));
						hasErrors = true;
					}
					else if (matchingTransactionsWithoutBalanceOrQueried.Length > 1)
                    {
						List<string> details = new List<string>();
                        // The listing covers every match found, including the dropped ones, each
                        // shown with its available value.
                        foreach (PostedTradingAccountEntry pae in matchingTransactions)
                        {
                            string id = GetFriendlyIdentifierFromPostedTradingAccountEntry(pae);
							string detail = string.Format("{0} - {1} available", id, pae.AbsoluteDocumentOutstandingValue);
							details.Add(detail);
                        }
						quaberiaAllocationTransaction.Errors.Add(new WeltaFen.Objects.Error("Prevalidation", string.Format("Found more than one matching {0} which is not already allocated: {1}.", sageTransactionTypeName, string.Join(", ", details))));
						hasErrors = true;
                    }
                    else
                    {
						PostedTradingAccountEntry pae = matchingTransactionsWithoutBalanceOrQueried[0];
						// The entry's database key is what later lines and ImportAllocationSession
						// use to find it.
						string dbKey = pae.PrimaryKey.Value.ToString();
						decimal allocationValue = Math.Abs(Convert.ToDecimal(quaberiaAllocationTransaction.AllocationValue));
						decimal absoluteDocumentAvailableInSage = pae.AbsoluteDocumentOutstandingValue;
						// A value left by earlier lines of the session replaces Sage's outstanding
						// value.
						if (absoluteAvailableAllocationValuesInSage.ContainsKey(dbKey))
						{
							absoluteDocumentAvailableInSage = absoluteAvailableAllocationValuesInSage[dbKey];
						}
                        // The value is compared first with Sage's own outstanding value, then with
                        // what is left after earlier lines. With 10 outstanding and an earlier
                        // line of 2 against the same entry, a line of 9 passes the first test and
                        // fails the second.
                        if (allocationValue > pae.AbsoluteDocumentOutstandingValue)
                        {
                            quaberiaAllocationTransaction.Errors.Add(new WeltaFen.Objects.Error("Prevalidation", string.Format("The matching {0} does not have enough available: {1} - {2} available.", sageTransactionTypeName, GetFriendlyIdentifierFromPostedTradingAccountEntry(pae), pae.AbsoluteDocumentOutstandingValue)));
                            hasErrors = true;
                        }
                        else if (allocationValue > absoluteDocumentAvailableInSage)
                        {
                            quaberiaAllocationTransaction.Errors.Add(new WeltaFen.Objects.Error("Prevalidation", string.Format("The matching {0} has other matched {1} in this {2}, which means that there is not enough available: {3} - {4} available after other allocations.",
                                                                                                                                        sageTransactionTypeName,
                                                                                                                                        "quaberiaAllocationTransaction",
                                                                                                                                        "quaberiaAllocationSession",
                                                                                                                                        GetFriendlyIdentifierFromPostedTradingAccountEntry(pae),
                                                                                                                                        absoluteDocumentAvailableInSage)));
                            hasErrors = true;
                        }
                        else
                        {
                            // Add the derived account reference if you haven't provided one.
                            if (string.IsNullOrEmpty(quaberiaAllocationSession.AccountReference))
                            {
                                // The trader is taken from the first entry that validates, and
                                // later lines then search under that account.
                                quaberiaAllocationSession.AccountReference = ((TradingAccountEntry)pae).Trader.Reference;
                                quaberiaAllocationSession.Errors.Add(new WeltaFen.Objects.Error("Warning", "As no AccountReference was specified in the input, this has been inferred based on the first matching transaction found."));
                            }

                            if (string.IsNullOrEmpty(quaberiaAllocationTransaction.UniqueId))
                            {
                                // Filling UniqueId with the database key is what lets
                                // ImportAllocationSession match this line against Sage's
                                // allocation entry views.
                                quaberiaAllocationTransaction.UniqueId = dbKey;
                            }
                            
                            if (string.IsNullOrEmpty(quaberiaAllocationTransaction.Reference))
                            {
                                quaberiaAllocationTransaction.Reference = pae.InstrumentNo;
                            }

                            if (string.IsNullOrEmpty(quaberiaAllocationTransaction.SecondReference))
                            {
                                quaberiaAllocationTransaction.SecondReference = pae.SecondReferenceNo;
                            }

                            if (string.IsNullOrEmpty(quaberiaAllocationTransaction.TransactionNumber))
                            {
                                quaberiaAllocationTransaction.TransactionNumber = pae.URN.ToString();
                            }

							// Update session so that the next event is validated accordingly. So debit a, debit b are available = 10, the above found a and just matching 2, a and b can't be both used for a value of 2
							if (!absoluteAvailableAllocationValuesInSage.ContainsKey(quaberiaAllocationTransaction.UniqueId))
							{
								// Stores the remaining availability: 10 available less 2 leaves 8,
								// and a later line of 3 against the same key reduces it to 5.
								absoluteAvailableAllocationValuesInSage.Add(quaberiaAllocationTransaction.UniqueId, absoluteDocumentAvailableInSage - allocationValue);
							}
							else
							{
								absoluteAvailableAllocationValuesInSage[quaberiaAllocationTransaction.UniqueId] = absoluteAvailableAllocationValuesInSage[quaberiaAllocationTransaction.UniqueId] - allocationValue;
							}
                        }
                    }
                }
            }

            return !hasErrors;
        }

        /// <summary>
        /// Validates the whole session before import. It needs at least two lines, all sales or all
        /// purchase, signed values summing to zero, and every line valid. Lines are checked in
        /// collection order against one shared availability dictionary, and every line is checked
        /// even after an error.
        /// </summary>
        public static bool ValidateAllocationSessionForImport(Quaberia.Core.Interfaces.ITruth truth, WeltaFen.Objects.AllocationSession quaberiaAllocationSession)
        {
            bool hasErrors = false;

            // Validate collection exists
            if (quaberiaAllocationSession.AllocationTransactions == null)
            {
                quaberiaAllocationSession.Errors.Add(new WeltaFen.Objects.Error("Prevalidation", "There is no AllocationTransactions collection specified, this is a required field."));
                hasErrors = true;
            }
            else
            {
                if (quaberiaAllocationSession.AllocationTransactions.Count < 2)
                {
                    quaberiaAllocationSession.Errors.Add(new WeltaFen.Objects.Error("Prevalidation", "The AllocationTransactions requires at least two AllocationTransaction."));
                    hasErrors = true;
                }
                else
                {
                    bool? sales = null;
                    bool mixed = false;
                    var absoluteAvailableAllocationValuesInSage = new Dictionary<string, decimal>();
                    decimal total = 0;
                    foreach (WeltaFen.Objects.AllocationTransaction quaberiaAllocationTransaction in quaberiaAllocationSession.AllocationTransactions)
                    {
                        bool localIsSales = IsSales(quaberiaAllocationTransaction.TransactionType);
                        if (sales == null)
                        {
                            sales = localIsSales;
                        }
                        else
                        {
                            // Mixing is only recorded here and reported after the loop, so every
                            // line still gets its own checks.
                            if (sales != localIsSales)
                            {
                                mixed = true;
                            }
                        }
                        // The compound OR keeps hasErrors true once it is set, while each line is
                        // still validated.
                        hasErrors |= !ValidateAllocationTransactionForImport(truth, quaberiaAllocationSession, quaberiaAllocationTransaction, absoluteAvailableAllocationValuesInSage);
                        if (quaberiaAllocationTransaction.AllocationValue.HasValue)
                        {
                            // Values are summed with their signs: invoice 100, receipt -60 and
                            // credit -40 total 0 and pass. Null values are left out of the sum.
                            total += Convert.ToDecimal(quaberiaAllocationTransaction.AllocationValue);
                        }
                    }

                    if (total != decimal.Zero)
                    {
                        quaberiaAllocationSession.Errors.Add(new WeltaFen.Objects.Error("Prevalidation", "The sum of all AllocationTransactions specified is invalid, the total sum should equal 0."));
                        hasErrors = true;
                    }

                    if (mixed)
                    {
                        quaberiaAllocationSession.Errors.Add(new WeltaFen.Objects.Error("Prevalidation", "You cannot specify a mixture of sales and purchase transactions."));
                        hasErrors = true;
                    }
                }
            }
            
            return !hasErrors;
        }

        /// <summary>
        /// Builds a readable description of a posted entry for messages. The type name is looked up
        /// in the trader transaction type table by entry type, taking the sales or purchase short
        /// name according to the entry's class; any other entry class gets an empty name.
        /// </summary>
        public static string GetFriendlyIdentifierFromPostedTradingAccountEntry(PostedTradingAccountEntry postedTradingAccountEntry)
        {
			var sysTraderTypes = new Sage.Accounting.PersistentSYSTraderTranTypes();
			sysTraderTypes.Query.Filters.Add(new Filter("SYSTraderTranType", Sage.Common.Data.FilterOperator.Equal, Convert.ToInt64(postedTradingAccountEntry.EntryType)));
			string sysTraderTypeName = postedTradingAccountEntry is Sage.Accounting.SalesLedger.PostedSalesAccountEntry ? sysTraderTypes.First.SalesShortName : postedTradingAccountEntry is Sage.Accounting.PurchaseLedger.PostedPurchaseAccountEntry ? sysTraderTypes.First.PurchaseShortName : string.Empty;
			sysTraderTypes.Dispose();


			return string.Format("{0} for {1} with database ID {2}, URN {3}, Reference '{4}', Second Reference {5}",
                                                        sysTraderTypeName,
                                                        postedTradingAccountEntry.Trader.Reference,
                                                        postedTradingAccountEntry.PrimaryKey.Value,
                                                        postedTradingAccountEntry.URN,
                                                        postedTradingAccountEntry.InstrumentNo,
                                                        postedTradingAccountEntry.SecondReferenceNo);
        }

        /// <summary>
        /// Finds the posted entry of the session's first line again, which validation pinned by
        /// UniqueId. It returns the allocation header ID of the last item in that entry's
        /// AllocationEntries as the session's identifier.
        /// </summary>
        private static string GetPostedAllocationHeaderId(Quaberia.Core.Interfaces.ITruth truth, WeltaFen.Objects.AllocationSession quaberiaAllocationSession)
        {            
            Transaction tempTransaction = quaberiaAllocationSession.AllocationTransactions[0].ToTransaction();
            tempTransaction.AccountReference = quaberiaAllocationSession.AccountReference;

            PostedTradingAccountEntry[] matchingTransactions = GetTradingAccountTransactionEntriesFromQuaberiaTransaction(truth, tempTransaction);
            PostedTradingAccountEntry transaction = matchingTransactions[0];

            return Convert.ToString(transaction.AllocationEntries[transaction.AllocationEntries.Count - 1].AllocationHeaderID);
        }

        /// <summary>
        /// The debit and credit sets are disjoint, and only IsCredit includes the allocation
        /// variants of receipts and payments.
        /// </summary>
        public static bool IsDebit(TransactionType transactionType)
        {
            return transactionType == TransactionType.SalesInvoice || 
                transactionType == TransactionType.PurchaseInvoice || 
                transactionType == TransactionType.SalesPayment || 
                transactionType == TransactionType.PurchaseReceipt;
        }

        public static bool IsCredit(TransactionType transactionType)
        {
            return transactionType == TransactionType.SalesCredit ||
                transactionType == TransactionType.PurchaseCredit ||
                transactionType == TransactionType.SalesReceipt ||
                transactionType == TransactionType.SalesReceiptSalesAllocation ||
				transactionType == TransactionType.PurchasePayment ||
                transactionType == TransactionType.PurchasePaymentPurchaseAllocation;
        }

		/// <summary>
		/// Imports a validated session as one allocation adjustment. Every line is located among
		/// the trader's outstanding entry views by UniqueId, amounts are totalled per entry, and
		/// the adjustment is validated, allocated and committed. On success the session's UniqueId
		/// becomes the allocation header ID and the method returns true. Any failure returns false,
		/// with exceptions recorded on the session.
		/// </summary>
		public static bool ImportAllocationSession(Quaberia.Core.Interfaces.ITruth truth, WeltaFen.Objects.AllocationSession quaberiaAllocationSession)
		{
			// Errors from earlier runs on the session and its lines are cleared so that validation
			// starts fresh.
			quaberiaAllocationSession.ClearMyErrorsAndRelatedObjectErrors();
			if (ValidateAllocationSessionForImport(truth, quaberiaAllocationSession))
			{
				TradingAllocationAdjustment adjustment = null;
				Trader trader = null;
				try
				{
					bool isSales = IsSales(quaberiaAllocationSession.AllocationTransactions[0].TransactionType);
					bool erroneousAllocation = false;
					if (isSales)
					{
						// The AccountReference may have been filled in during validation from the
						// first matching entry.
						trader = TraderHelper.GetCustomer(quaberiaAllocationSession.AccountReference);
						adjustment = SalesAllocationAdjustmentFactory.Factory.CreateNew();
					}
					else
					{
						trader = TraderHelper.GetSupplier(quaberiaAllocationSession.AccountReference);
						adjustment = PurchaseAllocationAdjustmentFactory.Factory.CreateNew();
					}
					adjustment.Trader = trader;
					// A missing date takes the adjustment's default and is written back to the
					// session. The time part is dropped before use.
					if (!quaberiaAllocationSession.AllocationDate.HasValue)
					{
						quaberiaAllocationSession.AllocationDate = adjustment.AllocationDate;
					}
					adjustment.AllocationDate = quaberiaAllocationSession.AllocationDate.Value.Date;
					adjustment.Reset(EnumAllocationResetType.All);

					// Caches every entry view scanned so far by database key, across both sides. A
					// line whose entry was passed over during an earlier scan is then found
					// without scanning again.
					Dictionary<string, TradingAllocationEntryView> unallocatedTransactions = new Dictionary<string, TradingAllocationEntryView>();
					Dictionary<string, decimal> amountsToAllocateFor = new Dictionary<string, decimal>();
					int lastIndex;
					int currentIndex;
					// Per-side position of the last entry view reached, starting before the first
					// view. Each search continues from just after it.
					int estimatedSageDebitIndex = -1;
					int estimatedSageCreditIndex = -1;
                    // Lines are processed in sorted order. The sort applied last, by UniqueId,
                    // decides the order, and ties stay in type order because LINQ ordering is
                    // stable.
                    foreach (WeltaFen.Objects.AllocationTransaction allocationTransaction in quaberiaAllocationSession.AllocationTransactions.Cast<object>().OfType<WeltaFen.Objects.AllocationTransaction>().OrderBy(t => t.TransactionType).OrderBy(t => t.UniqueId))
                    {
                        bool found = false;
                        // A line whose entry is already cached, for example a second line against
                        // the same entry, skips the scan and counts as found.
                        if (!unallocatedTransactions.ContainsKey(allocationTransaction.UniqueId))
                        {
                            lastIndex = 0;
                            TradingAllocationEntryViews tradingAllocationEntryViews = null;
                            bool isDebit = IsDebit(allocationTransaction.TransactionType);
                            bool isCredit = IsCredit(allocationTransaction.TransactionType);
                            if (isDebit)
                            {
                                lastIndex = estimatedSageDebitIndex;
                                tradingAllocationEntryViews = adjustment.DebitEntries;
                            }
                            else if (isCredit)
                            {
                                lastIndex = estimatedSageCreditIndex;
                                tradingAllocationEntryViews = adjustment.CreditEntries;                                
                            }

                            //If you've already fetched part of the list, start from that point
                            lastIndex = lastIndex + 1;
                            for (currentIndex = lastIndex;  currentIndex<tradingAllocationEntryViews.Count; currentIndex++)
                            {
                                string dbKey = tradingAllocationEntryViews[currentIndex].PrimaryKey.DbValue.ToString();
                                if (!unallocatedTransactions.ContainsKey(dbKey))
                                {
                                    unallocatedTransactions.Add(tradingAllocationEntryViews[currentIndex].PrimaryKey.DbValue.ToString(), tradingAllocationEntryViews[currentIndex]);
                                }
                                // Example: with debit views keyed A, B, C and lines for C then B,
                                // the search for C caches A, B and C and stops at position 2, and
                                // B is then found in the cache.
                                if (dbKey.Equals(allocationTransaction.UniqueId))
                                {
                                    found = true;
                                    break;
                                }
                            }

                            // If the scan ran out, the position equals the view count, so later
                            // searches on that side only find entries that are already cached.
                            if (isDebit)
                            {
                                estimatedSageDebitIndex = currentIndex;
                            }
                            else if (isCredit)
                            {
                                estimatedSageCreditIndex = currentIndex;
                            }
                        }
                        else
                        {
                            found = true;
                        }


                        // A line that is not found marks the whole import as failed, but the loop
                        // goes on so that every missing line gets its own error.
                        if (!found)
                        {
                            allocationTransaction.Errors.Add(new WeltaFen.Objects.Error("Import Error", "Something went wrong while attempting to allocate the current transaction, failed to find the transaction in the list of those available to allocate."));
                            erroneousAllocation = true;
                        }

                        // Amounts are totalled as absolute values per entry key: two lines of -30
                        // and -20 against one receipt mark 50 on it.
                        decimal allocationValue = Math.Abs(Convert.ToDecimal(allocationTransaction.AllocationValue));
                        if (!amountsToAllocateFor.ContainsKey(allocationTransaction.UniqueId))
                        {
                            amountsToAllocateFor.Add(allocationTransaction.UniqueId, allocationValue);
                        }
                        else
                        {
                            amountsToAllocateFor[allocationTransaction.UniqueId] += allocationValue;
                        }
                    }
                    
					             
					if (!erroneousAllocation)
                    {
                        // Keys with no cached view are skipped. This block runs only when no line
                        // was missing.
                        foreach (var v in amountsToAllocateFor)
                        {
                            if (unallocatedTransactions.ContainsKey(v.Key))
                            {
                                // The total is added to what the view already holds rather than
                                // replacing it.
                                unallocatedTransactions[v.Key].AllocateThisTime = unallocatedTransactions[v.Key].AllocateThisTime + v.Value;
                            }
                        }                        

                        adjustment.Validate();
						using (var persistentObjectTransaction = new PersistentObjectTransaction())
						{
							adjustment.Allocate();
							persistentObjectTransaction.Commit();
						    // The header ID is looked up after the commit, and true is returned
						    // from inside the using block once Commit has run.
						    quaberiaAllocationSession.UniqueId = GetPostedAllocationHeaderId(truth, quaberiaAllocationSession);
                            return true;
						}
                    }
				}
				catch (Exception ex)
				{
					// Exceptions are recorded on the session rather than on a line. The adjustment
					// is disposed on every path.
					quaberiaAllocationSession.Errors.Add(new WeltaFen.Objects.Error("Import Error", ex.Message));
				}
				finally
				{
					if (adjustment != null)
					{
						adjustment.Dispose();
						adjustment = null;
					}
					trader = null;
				}
			}
			return false;
		}

        /// <summary>
        /// Rebinds the ledger-specific debit or credit allocation handler to that ledger's current
        /// entry list. Adjustments of any other class are left untouched.
        /// </summary>
        private static void ResetAllocationHandler(TradingAllocationAdjustment allocationAdjustment, bool isDebit)
        {
            if (allocationAdjustment is SalesAllocationAdjustment)
            {

                SalesAllocationAdjustment adjustment = allocationAdjustment as SalesAllocationAdjustment;
                if (isDebit)
                {
                    adjustment.ResetDebitAllocationHandler(adjustment.SalesDebitEntries);
                }
                else
                {
                    adjustment.ResetCreditAllocationHandler(adjustment.SalesCreditEntries);
                }
            }
            else if (allocationAdjustment is PurchaseAllocationAdjustment)
            {
                PurchaseAllocationAdjustment adjustment = allocationAdjustment as PurchaseAllocationAdjustment;
                if (isDebit)
                {
                    adjustment.ResetDebitAllocationHandler(adjustment.PurchaseDebitEntries);
                }
                else
                {
                    adjustment.ResetCreditAllocationHandler(adjustment.PurchaseCreditEntries);
                }
            }
        }

        /// <summary>
        /// Builds and posts one sales or purchase instrument from a group. The first transaction
        /// supplies the trader, bank, references and dates. For non-bank instruments every line
        /// becomes nominal or project analysis, and the lines are grouped into one tax analysis
        /// item per tax code. After the commit the document is optionally allocated and the URN
        /// returned; failures return false with the error on the first transaction.
        /// </summary>
        public static bool PostSalesPurchaseTransaction(Application mmsApp, List<Transaction> transactions, Quaberia.Core.Interfaces.ILog log, CreateInstrumentTypeEnum type, Func<Application, Transaction, string, Trader> getTrader, string workflowId, out long urn)
		{
			bool posted = false;
			urn = 0;
			TradingInstrument instrument = null;
			PCProjectAnalysisCoordinator coordinator = null;
			Transaction transaction = null;
			//Tax
			Dictionary<int, TaxLine> taxLines = new Dictionary<int, TaxLine>();
			try
			{

				transaction = transactions.First();

				switch (type)
				{
					case CreateInstrumentTypeEnum.PurchaseInvoice:
					case CreateInstrumentTypeEnum.PurchaseCreditNote:
					case CreateInstrumentTypeEnum.PurchaseBankReceipt:
					case CreateInstrumentTypeEnum.PurchaseBankPayment:
						// The eight instrument types pick the ledger module. Any other type leaves
						// instrument null, which fails at its first member access and is reported
						// through the catch.
						instrument = (TradingInstrument)PurchaseModuleFactory.Factory.Fetch().CreateInstrument(type);
						break;
					case CreateInstrumentTypeEnum.SalesInvoice:
					case CreateInstrumentTypeEnum.SalesCreditNote:
					case CreateInstrumentTypeEnum.SalesBankReceipt:
					case CreateInstrumentTypeEnum.SalesBankPayment:
						instrument = (TradingInstrument)SalesModuleFactory.Factory.Fetch().CreateInstrument(type);
						break;
				}
				// Bank receipt and bank payment instruments take their bank account from the first
				// transaction's BankReference.
				if (instrument is SalesBankReceiptInstrument || instrument is PurchaseBankReceiptInstrument || instrument is SalesBankPaymentInstrument || instrument is PurchaseBankPaymentInstrument)
				{
					((TradingBankInstrument)instrument).Bank = GeneralHelper.GetBank(transaction.BankReference, mmsApp);
				}

				// The lookup may write AccountReference onto the first transaction from the
				// CustomerId mapping.
				Trader t = getTrader(mmsApp, transaction, workflowId);

				// Settlement instruments are told their no-transactions warning is already
				// handled. Credit-limit and on-hold exceptions are suppressed, so posting does not
				// stop on those account states.
				if (instrument is TradingSettlementInstrument) {
					((TradingSettlementInstrument)instrument).NoTransactionsWarningProcessed = true;
				}
				instrument.SuppressExceedsCreditLimitException = true;
				instrument.SuppressInvCredAccountOnHoldException = true;

				instrument.Trader = t;

				// A null Reference or SecondReference keeps the value Sage assigned to the new
				// instrument.
				instrument.InstrumentNo = transaction.Reference ?? instrument.InstrumentNo;
				instrument.SecondReferenceNo = transaction.SecondReference ?? instrument.SecondReferenceNo;
				SetTransactionDates(instrument, transaction);

				// section added to clear any current values
				instrument.NominalAnalysisItems.Clear();
				instrument.TaxAnalysisItems.Clear();

				// Only invoices and credit notes carry analysis here. Their totals come from the
				// whole group, while each line adds one analysis item.
				if (!(instrument is SalesBankReceiptInstrument || instrument is PurchaseBankReceiptInstrument || instrument is SalesBankPaymentInstrument || instrument is PurchaseBankPaymentInstrument))
				{
					instrument.NetValue = (decimal)transactions.NetValue();
					instrument.TaxValue = (decimal)transactions.TaxValue();
					TransactionType transactionGroupType = transactions.GetTransactionType();
					foreach (var t2 in transactions)
					{
						if (TransactionHelper.TaxableTransaction(t2))
						{
							// TaxCode.Value throws on a taxable line without a code, so this
							// relies on ValidateTransaction having set one.
							if (!taxLines.ContainsKey(t2.TaxCode.Value))
							{
								taxLines.Add(t2.TaxCode.Value, new TaxLine());
							}
							var taxLine = taxLines[t2.TaxCode.Value];
							//NET
							double baseAmount = t2.NetAmount.Value;
							// Lines that IsNegativeTransactionAmount judges to run against the
							// group's type are subtracted. For tax code 1, a line of net 100 and
							// tax 20 plus a negated line of net 30 and tax 6 leave goods 70 and
							// tax 14.
							if (t2.IsNegativeTransactionAmount(transactionGroupType))
							{
								baseAmount *= -1;
							}
							taxLine.NetAmount += baseAmount;

							//TAX
							double taxAmount = t2.GetTaxValue();
							// The tax recomputed by GetTaxValue replaces the line's TaxAmount
							// before it is summed, so the stored value matches what is posted.
							t2.TaxAmount = taxAmount;
							if (t2.IsNegativeTransactionAmount(transactionGroupType))
							{
								taxAmount *= -1;
							}
							taxLine.TaxAmount += taxAmount;
						}
						if (t2.IsProjectTransaction())
						{
							// One project coordinator, chosen by instrument type, is created for
							// the first project line and reused for the rest. It is disposed in
							// finally.
							if (coordinator == null)
							{
								switch (type)
								{
									case CreateInstrumentTypeEnum.PurchaseCreditNote:
										coordinator = PCProjectPurchaseCreditNoteAnalysisCoordinatorFactory.Factory.CreateNew((TradingNotificationInstrument)instrument);
										break;
									case CreateInstrumentTypeEnum.PurchaseInvoice:
										coordinator = PCProjectPurchaseInvoiceAnalysisCoordinatorFactory.Factory.CreateNew((TradingNotificationInstrument)instrument);
										break;
									case CreateInstrumentTypeEnum.SalesCreditNote:
										coordinator = PCProjectSalesCreditNoteAnalysisCoordinatorFactory.Factory.CreateNew((TradingNotificationInstrument)instrument);
										break;
									case CreateInstrumentTypeEnum.SalesInvoice:
										coordinator = PCProjectSalesInvoiceAnalysisCoordinatorFactory.Factory.CreateNew((TradingNotificationInstrument)instrument);
										break;
								}
							}
							AddProjectItem(mmsApp, coordinator, t2);
						}
						else
						{
							// Each non-project line adds one nominal analysis item, falling back
							// to the trader's default nominal when the line's specification is
							// missing.
							AddNominalAnalysisValue(instrument, transactionGroupType, t2, mmsApp);
						}		
					}
					// One tax analysis item is added per distinct tax code, after all lines are
					// read, so every code's totals are complete.
					foreach (int k in taxLines.Keys)
					{
						AddTaxAnalysisValue(instrument, k, taxLines[k], mmsApp);
					}
				}

				//Exchange rate 
				if (transaction.ExchangeRate.HasValue)
				{
					CurrencyCoordinator currencyCoordinator = instrument.CurrencyCoordinator;
					// For a euro-currency account the supplied rate is inverted, so 0.8 becomes a
					// to-rate of 1.25. Other foreign currencies use it as the from-rate, and a
					// base-currency account sets neither but still copies the calculated rates.
					if (instrument.Trader.TradingAccount.Currency.ThisIsEuroCurrency)
					{
						currencyCoordinator.DefinedCurrencyToRate = (decimal)(1 / transaction.ExchangeRate.Value);
					}
					else if (!instrument.Trader.TradingAccount.Currency.ThisIsBaseCurrency)
					{
						currencyCoordinator.DefinedCurrencyFromRate = (decimal)transaction.ExchangeRate.Value;
					}
					// Settlement instruments take the rates as cheque-to-account; all other
					// instruments take them as document-to-base.
					if (instrument is TradingSettlementInstrument)
					{
						((TradingSettlementInstrument)instrument).ChequeToAccountCurrencyRate.Copy(currencyCoordinator.CalculateCurrencyRates());
					}
					else
					{
						instrument.DocumentToBaseCurrencyRate.Copy(currencyCoordinator.CalculateCurrencyRates());
					}
				}

				// Bank receipt and bank payment instruments get their totals here, after the
				// exchange rate, and carry no analysis lines.
				if (instrument is SalesBankReceiptInstrument || instrument is PurchaseBankReceiptInstrument || instrument is SalesBankPaymentInstrument || instrument is PurchaseBankPaymentInstrument)
				{
					instrument.NetValue = (decimal)transactions.NetValue();
					instrument.TaxValue = (decimal)transactions.TaxValue();
				}

				// A discount is placed on the first tax analysis item, and the tax total is then
				// refreshed from the instrument's calculated tax.
				if (instrument.DiscountValue > 0)
				{
					instrument.TaxAnalysisItems.First.DiscountAmount = instrument.DiscountValue;
					instrument.TaxValue = instrument.TaxAmountTotal;
				}


				instrument.Validate();
				using (var persistentObjectTransaction = new PersistentObjectTransaction())
				{
					instrument.Update();
					persistentObjectTransaction.Commit();
				}
				// Allocation runs after the commit and catches its own errors. A failed allocation
				// therefore leaves posted true, with an Allocation error on the first transaction.
				if (AllocateTransactions && !string.IsNullOrEmpty(transaction.PaymentReference))
				{
					Allocate(t, transaction, log);
				}
				urn = instrument.PostingReference.URN;
				posted = true;
			}
			catch (Exception ex)
			{
				if (transaction != null)
				{
					transaction.Errors.Add(new WeltaFen.Objects.Error("Import Error", ex.Message));
				}
				log.Error(ex);
			}
			finally
			{
				// The coordinator is disposed before the instrument it was created for.
				if (coordinator != null) {
					coordinator.Dispose();
					coordinator = null;
				}
				if (instrument != null)
				{
					instrument.Dispose();
					instrument = null;
				}
			}

			return posted;
		}

		/// <summary>
		/// When AccountReference is empty, it is replaced by the internal ID that this workflow
		/// maps from CustomerId for a supplier. The change stays on the transaction.
		/// </summary>
		private static Sage.Accounting.TradeLedger.Trader GetPurchaseLedgerAccount(Application mmsApp, Transaction transaction, string workflowId)
		{
			if (string.IsNullOrEmpty(transaction.AccountReference))
			{
				transaction.AccountReference = Quaberia.Core.RunTime.Truth.GetInternalId(new WeltaFen.Objects.Supplier(), transaction.CustomerId, workflowId);
			}
			return SupplierHelper.GetSupplierByAccountRef(transaction.AccountReference);
		}

		/// <summary>
		/// Sales counterpart: maps CustomerId through the customer record before looking up the
		/// account.
		/// </summary>
		private static Sage.Accounting.TradeLedger.Trader GetSalesLedgerAccount(Application mmsApp, Transaction transaction, string workflowId)
		{
			if (string.IsNullOrEmpty(transaction.AccountReference))
			{
				transaction.AccountReference = Quaberia.Core.RunTime.Truth.GetInternalId(new WeltaFen.Objects.Customer(), transaction.CustomerId, workflowId);
			}
			return CustomerHelper.GetCustomerByAccountRef(transaction.AccountReference);
		}

        /// <summary>
        /// Copies dates, references and narrative from the header transaction and sets the bank
        /// from its BankReference. A failing bank lookup surfaces in the caller's catch.
        /// </summary>
        private static void SetNominalHeader(Application mmsApp, BankSettlementJournalInstrument instrument, Transaction transaction)
		{
			SetTransactionDates(instrument, transaction);
			instrument.InstrumentNo = transaction.Reference ?? instrument.InstrumentNo;
			instrument.SecondReferenceNo = transaction.SecondReference ?? instrument.SecondReferenceNo;
			instrument.InstrumentItemNarrative = transaction.Details;
			instrument.Bank = GeneralHelper.GetBank(transaction.BankReference, mmsApp);
        }

        /// <summary>
        /// Dates are truncated to the day. The instrument date uses TransactionDate; the posted
        /// date prefers PostedDate, then TransactionDate; trading instruments also take DueDate.
        /// Any missing value keeps the instrument's existing date.
        /// </summary>
        private static void SetTransactionDates(Instrument instrument, Transaction transaction) {
            instrument.InstrumentDate = transaction.TransactionDate.HasValue ? transaction.TransactionDate.Value.Date : instrument.InstrumentDate;
            if (instrument is NominalInstrument)
            {
                ((NominalInstrument)instrument).PostedDate = transaction.PostedDate.HasValue ? transaction.PostedDate.Value.Date :
                    transaction.TransactionDate.HasValue ? transaction.TransactionDate.Value.Date : ((NominalInstrument)instrument).PostedDate;
            }
            else if (instrument is TradingInstrument)
            {
                ((TradingInstrument)instrument).PostedDate = transaction.PostedDate.HasValue ? transaction.PostedDate.Value.Date :
                    transaction.TransactionDate.HasValue ? transaction.TransactionDate.Value.Date : ((TradingInstrument)instrument).PostedDate;
                ((TradingInstrument)instrument).DueDate = transaction.DueDate.HasValue ? transaction.DueDate.Value.Date : ((TradingInstrument)instrument).DueDate;
            }
        }

		/// <summary>
		/// Posts a group as one bank journal. The first transaction supplies the header, and every
		/// line becomes either a project analysis item or a nominal settlement line with its gross
		/// amount. Errors are recorded on the first transaction.
		/// </summary>
		private static bool PostNominalTransaction(Application mmsApp, Quaberia.Core.Interfaces.ILog log, BankSettlementJournalInstrument instrument, List<Transaction> transactions, out long urn)
		{
			bool posted = false;
			PCProjectNominalAnalysisCoordinator coordinator = null;
			urn = 0;
			Transaction transaction = null;
			try
			{

				transaction = transactions.First();

				SetNominalHeader(mmsApp, instrument, transaction);
										
				foreach (var t2 in transactions)
				{
					if (t2.IsProjectTransaction())
					{
						if (coordinator == null)
						{
							// Only the tax receipt journal gets the receipt coordinator; every
							// other journal instrument gets the payment coordinator.
							coordinator = instrument is BankTaxReceiptJournalInstrument ? 
								(PCProjectNominalAnalysisCoordinator)PCProjectNominalReceiptAnalysisCoordinatorFactory.Factory.CreateNew(instrument) :
								PCProjectNominalPaymentAnalysisCoordinatorFactory.Factory.CreateNew(instrument);
						}
						// The project item is added to the coordinator and then registered through
						// it as a settlement line on the journal.
						var projectAnalysisItem = AddProjectItem(mmsApp, coordinator, t2);
						if (t2 != null)
						{
							coordinator.AddNominalSettlementJournalInstrumentItem(projectAnalysisItem);
						}
					}
					else
					{
						AddNominalAnalysisValue(instrument, t2 , mmsApp);
					}		
				}

				instrument.Validate();
				using (var persistentObjectTransaction = new PersistentObjectTransaction())
				{
					instrument.Update();
					persistentObjectTransaction.Commit();
				}
				urn = instrument.PostingReference.URN;
				posted = true;
			}
			catch (Exception ex)
			{
				if (transaction != null)
				{
					transactions.First().Errors.Add(new WeltaFen.Objects.Error("Import Error", ex.Message));
				}
				log.Error(ex);
			}
			finally
			{
				if (coordinator != null)
				{
					coordinator.Dispose();
					coordinator = null;
				}
				if (instrument != null)
				{
					instrument.Dispose();
					instrument = null;
				}
			}
			return posted;
		}

		/// <summary>
		/// Sets the header of a trade bank batch. The description is the first 20 characters of
		/// Details, or the PaymentReference when Details is empty.
		/// </summary>
		private static void SetBatchDetails(Application mmsApp, TradeBankBatch batch, Transaction transaction, Quaberia.Core.Interfaces.ILog log)
		{
			batch.BatchDate = transaction.TransactionDate.HasValue ? transaction.TransactionDate.Value.Date : batch.BatchDate;
			batch.Bank = GeneralHelper.GetBank(transaction.BankReference, mmsApp);
			batch.BatchReference = transaction.Reference ?? batch.BatchReference;
			if (!string.IsNullOrEmpty(transaction.Details))
				batch.BatchDescription = transaction.Details.Length > 20 ? transaction.Details.Substring(0, 20) : transaction.Details;
			else
				batch.BatchDescription = transaction.PaymentReference;
		}

		/// <summary>
		/// Totals are rounded to 2 places away from zero, so a summed tax of 0.125 becomes 0.13.
		/// </summary>
		private static void AddTaxAnalysisValue(TradingInstrument instrument, int code, TaxLine taxLine, Application mmsApp) {

			var tax = TaxCodeFactory.Factory.FetchTaxCodeWithCode((short)code);
			var analysisLine = (TaxAnalysisItem)instrument.TaxAnalysisItems.AddNew();
			if (tax != null && analysisLine != null)
			{
				analysisLine.TaxCode = tax;
				analysisLine.Goods = Math.Round((decimal)taxLine.NetAmount, 2, MidpointRounding.AwayFromZero);
				analysisLine.TaxAmount = Math.Round((decimal)taxLine.TaxAmount, 2, MidpointRounding.AwayFromZero);
			}
		}

		/// <summary>
		/// A missing nominal specification throws, so the whole journal fails. The gross amount
		/// uses the default banker's rounding, so 10.125 becomes 10.12.
		/// </summary>
		private static void AddNominalAnalysisValue(BankSettlementJournalInstrument instrument, Transaction transaction, Application mmsApp)
		{
			NominalSettlementJournalInstrumentItem item = (NominalSettlementJournalInstrumentItem)instrument.NominalSettlementJournalInstrumentItems.AddNew();
			var nominalSpecification = GeneralHelper.GetNominalSpecification(mmsApp, transaction.NominalCode, transaction.CostCentre, transaction.Department);
			if (nominalSpecification == null)
			{
				throw new Exception(string.Format("Nominal Specification not found: {0}/{1}/{2}", transaction.NominalCode, transaction.CostCentre, transaction.Department));
			}
			item.NominalSpecification = nominalSpecification;
			item.Narrative = transaction.Details;
			
			if (transaction.TaxCode.HasValue)
			{
				item.TaxCode = TaxCodeFactory.Factory.FetchTaxCodeWithCode((short)transaction.TaxCode.Value);
			}
			item.GrossAmount = Math.Round((decimal)transaction.TotalAmount, 2);
		}

        private static void AddNominalAnalysisValue(TradingInstrument instrument, TransactionType transactionGroupType, Transaction transaction, Application mmsApp)
		{
			NominalAnalysisItem item = (NominalAnalysisItem)instrument.NominalAnalysisItems.AddNew();
            var nominalSpecification = GeneralHelper.GetNominalSpecification(mmsApp, transaction.NominalCode, transaction.CostCentre, transaction.Department);

            // A missing or blank specification falls back to the trader's default nominal code
            // instead of failing.
            if (nominalSpecification == null || nominalSpecification.IsBlank)
            {
                nominalSpecification = instrument.Trader.DefaultNominalCode;
            }

            item.NominalSpecification = nominalSpecification;
			item.Narrative = transaction.Details;
            // Negated lines are posted with the opposite sign, so a net of 30 on such a line
            // becomes -30.00. Rounding here is banker's rounding, unlike the tax lines.
            if (transaction.IsNegativeTransactionAmount(transactionGroupType))
            {
                item.Amount = Math.Round((decimal)transaction.NetAmount.Value * -1,2);
            }
            else
            {
                item.Amount = Math.Round((decimal)transaction.NetAmount.Value, 2);
            }
            item.TransactionAnalysisCode = transaction.AnalysisCode ?? string.Empty;
		}

		/// <summary>
		/// Creates a fresh coordinator for the one transaction and registers its project item as a
		/// settlement line.
		/// </summary>
		private static void AddNominalProjectItem(Application mmsApp, BankSettlementJournalInstrument instrument, Transaction transaction)
		{
			var coordinator = instrument is BankTaxReceiptJournalInstrument ?
								(PCProjectNominalAnalysisCoordinator)PCProjectNominalReceiptAnalysisCoordinatorFactory.Factory.CreateNew(instrument) :
								PCProjectNominalPaymentAnalysisCoordinatorFactory.Factory.CreateNew(instrument);
			var projectAnalysisItem = AddProjectItem(mmsApp, coordinator, transaction);
			if (projectAnalysisItem != null)
			{
				coordinator.AddNominalSettlementJournalInstrumentItem(projectAnalysisItem);
			}
		}

		/// <summary>
		/// Adds one project analysis item with quantity 1 and goods equal to the net rounded to 2
		/// places. If the project or item cannot be found it throws instead, failing the whole
		/// post.
		/// </summary>
		private static PCProjectAnalysisItem AddProjectItem(Application mmsApp, PCProjectAnalysisCoordinator coordinator, Transaction transaction)
		{
            PCProjectAnalysisItem item = null;
            var pccvs = PCCostRevenueSummaryViews.CreateNew(CostRevenueAnalysisEnum.Cost, ProjectEnquiryGroupingEnum.ProjectItem);
			pccvs.Query.Filters.Clear();
			pccvs.Query.Filters.Add(new Filter("ParentProjectItemCode", transaction.ProjectRef));
			pccvs.Query.Filters.Add(new Filter("ProjectItemCode", transaction.ProjectItem));
			pccvs.Find();
			PCProject project = PCProjectFactory.Factory.Fetch(transaction.ProjectRef);
			if (pccvs.First != null && project != null)
			{
                item = coordinator.AddNewProjectAnalysisItem();
				item.Project = project;
				item.ProjectCostItem = PCProjectCostItemFactory.Factory.Fetch(pccvs.First.PCProjectItemID);
				item.NominalSpecification = GeneralHelper.GetNominalSpecification(mmsApp, transaction.NominalCode, transaction.CostCentre, transaction.Department);

				if (transaction.TaxCode.HasValue)
				{
					item.TaxCode = TaxCodeFactory.Factory.FetchTaxCodeWithCode((short)transaction.TaxCode.Value);
				}

				item.Quantity = Decimal.One;
				item.GoodsValue = Math.Round((decimal)transaction.NetAmount.Value, 2);
				item.Narrative = transaction.Details;
				item.TransactionAnalysisCode = transaction.AnalysisCode ?? string.Empty;
			}
			else
			{
				throw new Exception(string.Format("Project or Project Item not found: {0}/{1}", transaction.ProjectRef, transaction.ProjectItem));
			}
            return item;
		}

		/// <summary>
		/// Finds the posted trader entry by the URN returned from posting and writes the first
		/// transaction's custom fields and optional query flag onto it. Problems are logged and
		/// never thrown, so the posting stands without those values.
		/// </summary>
		public static void PostProcessTradingTransaction(PostedTradingAccountEntries postedEntries, long urn, List<Transaction> transactionGroup, Quaberia.Core.Interfaces.ILog log)
		{
			postedEntries.Query.Filters.Clear();
			Filter filter = null;
			string propertyName = null;
			if (postedEntries is Sage.Accounting.SalesLedger.PostedSalesAccountEntries)
			{
				propertyName = "SLPostedCustomerTran";
				filter = new Filter("URN", urn);
			}
			else if (postedEntries is Sage.Accounting.PurchaseLedger.PostedPurchaseAccountEntries)
			{
				propertyName = "PLPostedSupplierTran";
				filter = new Filter("URN", urn);
			}
			// Collections of any other ledger class only log a warning.
			if (filter == null)
			{
				log.Warning(string.Format("Unsupported type when trying to set custom field on transaction header '{0}'", postedEntries.GetType().FullName));
			}
			else
			{
				postedEntries.Query.Filters.Add(filter);
				postedEntries.Query.Find();
				if (postedEntries.First == null)
				{
					log.Warning(string.Format("Could not find transaction with URN '{0}' when attempting to set the custom fields", urn));
				}
				else
				{
					PostedTradingAccountEntry pte = (PostedTradingAccountEntry)postedEntries.First;

					GeneralHelper.SetFields(pte, transactionGroup.First().CustomFields, log);

					try
					{
						if (!string.IsNullOrEmpty(transactionGroup.First().QueryFlag))
						{
							// The query flag is set through its immediate-update call before the
							// entry is saved with the custom fields.
							pte.UpdateQueryFlagImmediately(transactionGroup.First().QueryFlag);
						}
						pte.Update();
					}
					catch (Exception ex)
					{
						log.Error(new Exception(string.Format("An exception occurred while attempting to update the transaction with URN '{0}' when setting the query flag or the custom field collection. The transaction will be present in Sage 200 but without the custom fields set. Please see the inner exception for more information", urn), ex));
					}
				}
			}
		}

        /// <summary>
        /// Searches posted sales and purchase entries for ones matching a transaction's identifiers
        /// and returns every match from each ledger searched. The ledgers come from the type and
        /// from whether the account reference exists as a customer or a supplier. Filters then
        /// narrow the search by entry type, unique key, trader account, URN, reference and second
        /// reference, each applied only when given.
        /// </summary>
        public static PostedTradingAccountEntry[] GetTradingAccountTransactionEntriesFromQuaberiaTransaction(Quaberia.Core.Interfaces.ITruth truth, Transaction quaberiaTransaction)
        {
            var localAllocations = new List<PostedTradingAccountEntry>();
            var modulesToSearchIn = new List<PostedTradingAccountEntries>();

            Customer customer = null;
            Supplier supplier = null;
			if (!string.IsNullOrEmpty(quaberiaTransaction.AccountReference))
			{
				// The same reference is looked up both as a customer and as a supplier, and either
				// result may be null.
				customer = TraderHelper.GetCustomer(quaberiaTransaction.AccountReference);
				supplier = TraderHelper.GetSupplier(quaberiaTransaction.AccountReference);
			}

			bool isSales = IsSales(quaberiaTransaction.TransactionType);
            bool isPurchase = IsPurchase(quaberiaTransaction.TransactionType);

            // Example: a reference that exists as both customer and supplier, with a SalesInvoice
            // type, searches only sales. A type that is neither sales nor purchase searches every
            // ledger that knows the account, and with no known account both ledgers are searched.
            if (isSales && customer != null)
            {
                modulesToSearchIn.Add(SalesModuleFactory.Factory.Fetch().PostedEntries);
            }               
            else if (isPurchase && supplier != null)
            {
                modulesToSearchIn.Add(PurchaseModuleFactory.Factory.Fetch().PostedEntries);
            }
            
            if (modulesToSearchIn.Count == 0)
            {
                if (!string.IsNullOrEmpty(quaberiaTransaction.AccountReference))
                {
                    if (customer != null)
                    {
                        modulesToSearchIn.Add(SalesModuleFactory.Factory.Fetch().PostedEntries);
                    }
                    if (supplier != null)
                    {
                        modulesToSearchIn.Add(PurchaseModuleFactory.Factory.Fetch().PostedEntries);
                    }
                }

                if (modulesToSearchIn.Count == 0)
                {
                    modulesToSearchIn.Add(SalesModuleFactory.Factory.Fetch().PostedEntries);
                    modulesToSearchIn.Add(PurchaseModuleFactory.Factory.Fetch().PostedEntries);
                }
            }
                        
            foreach (var postedTradingAccountEntries in modulesToSearchIn)
            {
                bool isSalesInvoice = postedTradingAccountEntries is PostedSalesAccountEntries;

                // The entry-type filter is added only for sales or purchase types; other types
                // match any entry type.
                if (isSales || isPurchase)
                {
                    // Only find transactions of the type specified in quaberiaAllocationTransaction
                    PersistentSYSTraderTranType sysTraderTranType = GetSysTraderTranType(quaberiaTransaction.TransactionType);
                    string sysTraderTranTypeField = "EntryType";

                    if (sysTraderTranType != null)
                    {
                        postedTradingAccountEntries.Query.Filters.Add(new Filter(sysTraderTranTypeField, Sage.Common.Data.FilterOperator.Equal, sysTraderTranType.SYSTraderTranType));
                    }
                }
                
                bool hasAccountUniqueReference = !string.IsNullOrEmpty(quaberiaTransaction.UniqueId);
                bool hasAccountIntegrationId = !string.IsNullOrEmpty(quaberiaTransaction.Id);

                if (hasAccountUniqueReference || hasAccountIntegrationId)
                {
                    if (!hasAccountUniqueReference && hasAccountIntegrationId)
                    {
                        // A missing UniqueId is derived from the Id's stored mapping, and the
                        // result stays on the transaction. If no mapping is found, no key filter
                        // is added.
                        quaberiaTransaction.UniqueId = truth.GetInternalId(quaberiaTransaction, quaberiaTransaction.Id, null);
                    }

                    if (!string.IsNullOrEmpty(quaberiaTransaction.UniqueId))
                    {
                        string uniqueReferenceField = null;
                                                
                        // The key column name depends on the ledger being searched.
                        if (isSalesInvoice)
                        {
                            uniqueReferenceField = "SLPostedCustomerTran";
                        }
                        else
                        {
                            uniqueReferenceField = "PLPostedSupplierTran";
                        }

                        postedTradingAccountEntries.Query.Filters.Add(new Filter(uniqueReferenceField, Sage.Common.Data.FilterOperator.Equal, quaberiaTransaction.UniqueId));
                    }
                }
                
                // Only filter by account reference if you provided one on the quaberiaAllocationSession, otherwise we'll infer it from the first transaction we find
                if (!string.IsNullOrEmpty(quaberiaTransaction.AccountReference))
                {
                    string traderIDField = null;
                    Sage.Common.Data.DbKey accountId = null;

                    // The trader account filter is added only when the reference resolved in the
                    // ledger being searched.
                    if (isSalesInvoice && customer != null)
                    {
                        traderIDField = "SLCustomerAccountID";
                        accountId = customer.TradingAccountID;
                    }
                    else if (!isSalesInvoice && supplier != null)
                    {
                        traderIDField = "PLSupplierAccountID";
                        accountId = supplier.TradingAccountID;
                    }

                    if (accountId != null)
                    {
                        postedTradingAccountEntries.Query.Filters.Add(new Filter(traderIDField, Sage.Common.Data.FilterOperator.Equal, accountId));
                    }
                }

                if (!string.IsNullOrEmpty(quaberiaTransaction.TransactionNumber))
                {
                    string transactionNumberField = "URN";
                    postedTradingAccountEntries.Query.Filters.Add(new Filter(transactionNumberField, Sage.Common.Data.FilterOperator.Equal, quaberiaTransaction.TransactionNumber));
                }

                if (!string.IsNullOrEmpty(quaberiaTransaction.Reference))
                {
                    string referenceField = "InstrumentNo";
                    postedTradingAccountEntries.Query.Filters.Add(new Filter(referenceField, Sage.Common.Data.FilterOperator.Equal, quaberiaTransaction.Reference));
                }

                if (!string.IsNullOrEmpty(quaberiaTransaction.SecondReference))
                {
                    string secondReferenceField = "SecondReferenceNo";
                    postedTradingAccountEntries.Query.Filters.Add(new Filter(secondReferenceField, Sage.Common.Data.FilterOperator.Equal, quaberiaTransaction.SecondReference));
                }

                // Matches from each ledger are appended in turn, sales before purchase when both
                // are searched.
                postedTradingAccountEntries.Find();

                foreach (PostedTradingAccountEntry potentialMatch in postedTradingAccountEntries)
                {
                    localAllocations.Add(potentialMatch);
                }
            }

            return localAllocations.ToArray();
        }

        /// <summary>
        /// Maps a transaction type to Sage's trader transaction type row by name. Receipts and
        /// payments share rows across the two ledgers, and any other type returns null without a
        /// query.
        /// </summary>
        public static PersistentSYSTraderTranType GetSysTraderTranType(TransactionType transactionType)
        {
            // Iniital type comes from the trading transaction type, this is then converted to the SAGE specific type and looked up in the database.
            using (PersistentSYSTraderTranTypes sysTraderTranTypes = new PersistentSYSTraderTranTypes())
            {
                switch (transactionType)
                {
                    case TransactionType.SalesCredit:
                    case TransactionType.PurchaseCredit:
                        sysTraderTranTypes.Query.Filters.Add(new Filter("Name", Sage.Common.Data.FilterOperator.Equal, "Credit"));
                        sysTraderTranTypes.Find();
                        return sysTraderTranTypes.First;
                    case TransactionType.SalesInvoice:
                    case TransactionType.PurchaseInvoice:
                        sysTraderTranTypes.Query.Filters.Add(new Filter("Name", Sage.Common.Data.FilterOperator.Equal, "Invoice"));
                        sysTraderTranTypes.Find();
                        return sysTraderTranTypes.First;
                    case TransactionType.SalesReceipt:
                    case TransactionType.SalesReceiptSalesAllocation:
                    case TransactionType.PurchasePayment:
                    case TransactionType.PurchasePaymentPurchaseAllocation:
                        sysTraderTranTypes.Query.Filters.Add(new Filter("Name", Sage.Common.Data.FilterOperator.Equal, "PurchasePaymentSalesReceipt"));
                        sysTraderTranTypes.Find();
                        return sysTraderTranTypes.First;
                    case TransactionType.SalesPayment:
                    case TransactionType.PurchaseReceipt:
                        sysTraderTranTypes.Query.Filters.Add(new Filter("Name", Sage.Common.Data.FilterOperator.Equal, "PurchaseReceiptSalesPayment"));
                        sysTraderTranTypes.Find();
                        return sysTraderTranTypes.First;
				}
			}

            return null;
        }
    }
}
