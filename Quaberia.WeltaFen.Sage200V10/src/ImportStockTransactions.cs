/*
 * Imports stock transactions from an input company into Sage 200, one record at a time, sorting
 * each into the success or fail company. For each record, PreValidateStockTransaction checks its
 * type, whether it is a duplicate, its stock item and any write off or goods out recipient, and
 * hands back the Sage stock item and that recipient. Transfers then go through PostTransfer;
 * adjustments, write offs and goods out go through PostActivity, which picks a warehouse with
 * GetActivityWarehouseItem and sets the nominal codes before posting. The posted history entry id
 * is written back into UniqueId, and an exception on one record is logged against that record
 * without stopping the rest.
 */
#region NameSpaces

using System;
using System.ComponentModel;
using System.Linq;
using Sage.Accounting.Common.Interfaces;
using Sage.Accounting.NominalLedger;
using Sage.Accounting.Stock;
using Sage.ObjectStore;
using WeltaFen.Objects;
using WeltaFen.Sage200V10.Helpers;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using static Quaberia.Core.RunTime;
using Sage.Accounting.PersistentObjects;
using Sage.Accounting.SalesLedger;
using Sage.Accounting.Exceptions;
using Sage.Accounting.Commercials;

#endregion

namespace WeltaFen.Sage200V10
{
	[Serializable]
	[Task("Import Stock Transactions","Workflow")]
	[HelpLink("sage-200/import-stock-transactions.html")]
	public partial class ImportStockTransactions : BaseImportTask<StockTransaction>
	{
		//import settings
		[Category("Import Settings"), DisplayName("Generate History Postings"), Description("Set to True if you want to create History Postings during the import.")]
		public bool GenerateHistoryPostings { get; set; }
		/// <summary>
		/// When false, PostActivity accepts a transaction only if it gives both a credit and a
		/// debit nominal specification or neither of them.
		/// </summary>
		[Category("Import Settings"), DisplayName("Generate Nominal Postings"), Description("Set to True if you want to create Nominal Postings during the import.")]
		public bool GenerateNominalPostings { get; set; }
		/// <summary>
		/// Used only by activity postings whose transaction names no Location; any value not
		/// handled in GetActivityWarehouseItem falls back to the stock item's first warehouse.
		/// </summary>
		[Category("Import Settings"), DisplayName("Warehouse Sort Type"), Description("Sort type to use for warehouses.")]
		public WarehouseSortType WarehouseSortType { get; set; }
		/// <summary>
		/// Passed to IsDuplicateRecord during pre-validation, which decides what counts as a
		/// previously imported Id.
		/// </summary>
		[Category("Import Settings"), DisplayName("Prevent Duplicates"), Description("Prevent a stock transaction with a previously imported Id from being entered into Sage.")]
		public bool PreventDuplicates { get; set; }
		
		#region Constructor

		/// <summary>
		/// Constructor or the ImportStockTransactions Class
		/// </summary>
		public ImportStockTransactions()
			: base("stock_transactions")
		{
			this.Name = "Import Stock Transactions";

			// Defaults: history postings are on, nominal postings are off and duplicates are
			// blocked; WarehouseSortType keeps its enum default.
			this.GenerateHistoryPostings = true;
			this.GenerateNominalPostings = false;
			this.PreventDuplicates = true;
		}

		#endregion

		#region Run Code

		/// <summary>
		/// RunSageImport
		/// </summary>
		/// <param name="progress">Quaberia.Core.Interfaces.IProgress</param>
		/// <param name="log">Quaberia.Core.Interfaces.ILog</param>
		/// <param name="input">Quaberia.Core.Objects.QuaberiaObject</param>
		protected override void RunSageImportInternal(IProgress progress, ILog log, QuaberiaObject input)
		{
			progress.Update(0);

			try
			{
				float progressPercentage;
				int progressCount = 0;

				// InCount is the divisor for progress; when it is zero the loop body never runs,
				// so there is no division by zero.
				this.InCount = this.InputCompany.StockTransactions.Count;
				progressPercentage = this.InCount;

				// One StockItems collection is shared across all records and re-queried by code
				// for each one in PreValidateStockTransaction, then disposed after the loop.
				StockItems oStockItems = new StockItems();

				bool stockTransactionAdded = true;
				StockItem oStockItem = null;
				IStockMovementSource stockMovementSourceRecipient;

				foreach (StockTransaction stockTransaction in this.InputCompany.StockTransactions)
                {
					// Reset for each record so that the result of the previous record cannot carry
					// over.
					stockTransactionAdded = true;

					try
					{

						// Every validation rule runs even after an earlier one fails, so all of a
						// record's problems are logged together. The out values are only usable
						// when this returns true.
						stockTransactionAdded = this.PreValidateStockTransaction(stockTransaction, oStockItems, out oStockItem, out stockMovementSourceRecipient);

						if (stockTransactionAdded)
						{
							// Only StockTransfer goes through the location-to-location path; the
							// four other accepted types become a single stock movement activity.
							if (stockTransaction.StockTransactionType == StockTransactionType.StockTransfer)
                            {
								stockTransactionAdded = this.PostTransfer(oStockItem, stockTransaction);
                            }
							else
                            {
								stockTransactionAdded = this.PostActivity(oStockItem, stockTransaction, stockMovementSourceRecipient);
                            }	
						}
					
						// UniqueId now holds the Sage history entry id set by the posting method,
						// and that is what gets recorded alongside the record's Id and the parent
						// task's Id.
						if (stockTransactionAdded)
						{
							this.SuccessCompany.StockTransactions.Add(stockTransaction);
							RunTime.Truth.InsertRecord(stockTransaction, stockTransaction.UniqueId, stockTransaction.Id, this.Parent.Id);
						}
						else
						{
							this.FailCompany.StockTransactions.Add(stockTransaction); //not successfully posted
						}
					}
					catch(Exception ex)
					{
						// Exceptions from the posting code land here, for example the nominal
						// specification checks or a non-warning Post failure in PostTransfer, so
						// only this record fails.
						LogError(stockTransaction, ex);
						this.FailCompany.StockTransactions.Add(stockTransaction);
					}

                    // Disposed after each record, whether it succeeded or failed.
                    oStockItem?.Dispose();
					
					// Example: after the 3rd of 4 records, 3 / 4.0 * 100 gives 75.
					progress.Update(Convert.ToInt32((progressCount += 1) / progressPercentage * 100));
				}

                oStockItems.Dispose();

				// Success here means the loop completed; records that failed individually are
				// still counted in ErrorCount below.
				this.LastResult = ResultCode.Success;
			}
			catch (Exception ex)
			{
				// Only errors outside the per-record handling reach this point, such as failures
				// while reading the input or creating the StockItems collection.
				log.Error(ex);
				this.LastResult = ResultCode.Fail;
			}

			// Counts come from the collections and are set even after a failure, so they reflect
			// the records handled before it.
			this.OutCount = this.SuccessCompany.StockTransactions.Count;
			this.ErrorCount = this.FailCompany.StockTransactions.Count;
		}

		/// <summary>
		/// Post a StockTransfer
		/// </summary>
		/// <param name="oStockItem">A Sage 200 stock item object</param>
		/// <param name="stockTransaction">A StockTransaction object</param>
		private bool PostTransfer(StockItem oStockItem, StockTransaction stockTransaction)
		{
			bool stockTransactionAdded = true;
			// The traceability helper is built for this stock item's code and gathers the batch
			// data for the transfer's traceable adjustment.
			var traceabilityHelper = new TraceabilityHelper(Parent.Log, oStockItem.Code);

			Sage.Accounting.Stock.Views.BinItemWarehouseView from = null;
			Sage.Accounting.Stock.Views.BinItemWarehouseView to = null;
			
			LocationMovementTransfer transferMovementTransfer = null;

			// The source and destination are checked independently, so a record that is missing
			// both logs both errors.
			if (stockTransaction.TransferFrom == null)
			{
				LogError(stockTransaction, "Transfer from warehouse / bin must be provided.", "Import Error");
				stockTransactionAdded = false;
			}
			else
			{
				from = StockHelper.GetBinItemWarehouseView(oStockItem, stockTransaction.TransferFrom.Warehouse, stockTransaction.TransferFrom.Bin);
				if (from != null)
				{
					// The free stock check is skipped when the product group allows negative
					// levels. Example: with 5 free and a quantity of 8, the record fails here
					// unless negatives are allowed.
					if (!from.BinItem.Item.ProductGroup.CanItemLevelsGoNegative)
					{					
						if (from.BinItem.Holding.FreeStockAvailable < (decimal)stockTransaction.Qty.Value)
						{
							// Not enough stock on transfer from warehouse/bin
							LogError(stockTransaction, "Not enough stock in the transfer from warehouse / bin.", "Import Error");
							stockTransactionAdded = false;
						}
					}
				}
				else
				{
					LogError(stockTransaction, "The transfer from warehouse / bin are not valid.", "Import Error");
					stockTransactionAdded = false;
				}
			}	
						
			if (stockTransaction.TransferTo == null)
			{
				LogError(stockTransaction, "Transfer to warehouse / bin must be provided.", "Import Error");
				stockTransactionAdded = false;
			}
			else
			{
				to = StockHelper.GetBinItemWarehouseView(oStockItem, stockTransaction.TransferTo.Warehouse, stockTransaction.TransferTo.Bin);
				if (to == null)
				{
					LogError(stockTransaction, "The transfer to warehouse / bin are not valid.", "Import Error");
					stockTransactionAdded = false;
				}
			}

            // From this point on, from and to are both non-null, because any null view would have
            // cleared stockTransactionAdded.
            if (stockTransactionAdded)
			{
				var retryRequired = false;
				transferMovementTransfer = new LocationMovementTransfer();
				// Cleared before the loop so that every exit that does not reach the end of the
				// try, whether through break or a non-retry catch, returns false.
				stockTransactionAdded = false;
				do
				{
					try
					{
						// The transfer date is set only when the record supplies one; otherwise
						// the movement keeps its own default.
						if (stockTransaction.StockTransactionDate != null)
							transferMovementTransfer.TransferDate = stockTransaction.StockTransactionDate.Value.Date;

						transferMovementTransfer.Reference = stockTransaction.Reference;
						transferMovementTransfer.SecondReference = stockTransaction.SecondReference;
						transferMovementTransfer.StockItem = oStockItem;
						transferMovementTransfer.LocationFrom = from.BinItem;
						transferMovementTransfer.LocationTo = to.BinItem;
						transferMovementTransfer.TransferQuantity = ValueHelper.ToDecimal(stockTransaction.Qty);
						transferMovementTransfer.Memo = stockTransaction.Details;

						// The analysis codes are validated before the record's values are applied;
						// the ?? keeps the movement's existing code when the record gives none.
						transferMovementTransfer.ValidateAnalysisCodes();
						transferMovementTransfer.AnalysisCode1 = stockTransaction.AnalysisCode1 ?? transferMovementTransfer.AnalysisCode1;
						transferMovementTransfer.AnalysisCode2 = stockTransaction.AnalysisCode2 ?? transferMovementTransfer.AnalysisCode2;
						transferMovementTransfer.AnalysisCode3 = stockTransaction.AnalysisCode3 ?? transferMovementTransfer.AnalysisCode3;

						//process batches
						traceabilityHelper.AddTraceableAdjustmentToProcess(transferMovementTransfer.TraceableAdjustment);
						// When batch processing fails, break leaves the do-while at once and the
						// method returns false without posting.
						stockTransactionAdded = traceabilityHelper.ProcessTraceableItems(stockTransaction.Batches, out var traceabilityResult);
						if (!stockTransactionAdded)
							break;
						// The batches must be confirmed against the traceable adjustment before
						// Post.
						traceabilityHelper.ConfirmTraceableAdjustments();
						transferMovementTransfer.Post();

						// record the history entry of the goods out movement against the transaction
						if (transferMovementTransfer.Fields["GoodsOutMovement"]?.DbValue is StockTransferOutMovementActivity goodsOutMovement)
							stockTransaction.UniqueId = goodsOutMovement.HistoryEntryID.ToString();

						stockTransactionAdded = true;
						retryRequired = false;
					}

					catch (StockLevelBelowZeroException)
					{
						// Post raised a warning-level exception. Registering its type, together
						// with the warnings that can follow it, as allowable on this movement lets
						// the retry pass through them instead of stopping one warning at a time.
						// The whole try block is then repeated.
						Sage.Accounting.Application.AllowableWarnings.Add(transferMovementTransfer, typeof(StockLevelBelowZeroException));
						Sage.Accounting.Application.AllowableWarnings.Add(transferMovementTransfer, typeof(InsufficientFreeStockException));
						Sage.Accounting.Application.AllowableWarnings.Add(transferMovementTransfer, typeof(StockItemHoldingBelowMinimumLevelException));
						Sage.Accounting.Application.AllowableWarnings.Add(transferMovementTransfer, typeof(StockItemHoldingBelowReorderLevelException));
						retryRequired = true;
					}

					catch (InsufficientFreeStockException)
					{
						// Same retry pattern as above, starting from the free stock warning and
						// the level warnings beneath it.
						Sage.Accounting.Application.AllowableWarnings.Add(transferMovementTransfer, typeof(InsufficientFreeStockException));
						Sage.Accounting.Application.AllowableWarnings.Add(transferMovementTransfer, typeof(StockItemHoldingBelowMinimumLevelException));
						Sage.Accounting.Application.AllowableWarnings.Add(transferMovementTransfer, typeof(StockItemHoldingBelowReorderLevelException));
						retryRequired = true;
					}

					catch (StockItemHoldingBelowMinimumLevelException)
					{
						// The minimum-level warning also allows the reorder-level warning, which
						// can follow it.
						Sage.Accounting.Application.AllowableWarnings.Add(transferMovementTransfer, typeof(StockItemHoldingBelowMinimumLevelException));
						Sage.Accounting.Application.AllowableWarnings.Add(transferMovementTransfer, typeof(StockItemHoldingBelowReorderLevelException));
						retryRequired = true;
					}

					catch (StockItemHoldingBelowReorderLevelException)
					{
						// Only the reorder-level warning is allowed before the retry.
						Sage.Accounting.Application.AllowableWarnings.Add(transferMovementTransfer, typeof(StockItemHoldingBelowReorderLevelException));
						retryRequired = true;
					}

					catch (StockItemHoldingExceedsMaximumException)
					{
						// The maximum-level warning is allowed on its own before retrying.
						Sage.Accounting.Application.AllowableWarnings.Add(transferMovementTransfer, typeof(StockItemHoldingExceedsMaximumException));
						retryRequired = true;
					}

					catch (StockItemHoldingInsufficientDUPEException)
					{
						// The loop ends without a retry and the method returns false; no error is
						// logged for the record here.
						retryRequired = false;
					}

					catch (InsufficientFreeStockDUPEException)
					{
						// Allowed as a warning, then retried.
						Sage.Accounting.Application.AllowableWarnings.Add(transferMovementTransfer, typeof(InsufficientFreeStockDUPEException));
						retryRequired = true;
					}

					catch(Ex20591Exception)
					{
						// Allowed as a warning, then retried.
						Sage.Accounting.Application.AllowableWarnings.Add(transferMovementTransfer, typeof(Ex20591Exception));
						retryRequired = true;
					}

					catch (IdenticalCreditDebitCodesException)
					{
                        // should be fine to ignore this exception
						Sage.Accounting.Application.AllowableWarnings.Add(transferMovementTransfer, typeof(IdenticalCreditDebitCodesException));
						retryRequired = true;
					}

					catch (NoItemsReturnedForRepairException)
					{
						// Like the other non-retry catches, this ends the loop with a false result
						// and logs nothing.
						retryRequired = false;
					}

					catch (Ex20258Exception)
					{
						retryRequired = false;
					}

					catch (Ex20257Exception)
					{
						retryRequired = false;
					}
					catch (Exception)
					{
						// Any other exception discards the unposted changes and is rethrown to the
						// caller's per-record catch, which logs it and fails the record.
						if (transferMovementTransfer != null)
							transferMovementTransfer.DiscardChanges();
						throw;
					}
				} while (retryRequired);
			}
 
			from?.Dispose();
			
			to?.Dispose();
			
			// The allowable warnings registered during the retries are removed for this movement
			// before it is disposed.
			if (transferMovementTransfer != null)
			{
				Sage.Accounting.Application.AllowableWarnings.DeleteAll(transferMovementTransfer);
				transferMovementTransfer.Dispose();
			}

			return stockTransactionAdded;
		}


		/// <summary>
		/// Post a stock adjustment in or out, a write off or a goods out movement
		/// </summary>
		/// <param name="oStockItem">A Sage 200 stock item object</param>
		/// <param name="stockTransaction">A StockTransaction object</param>
		/// <param name="stockMovementSourceRecipient">The write off category or customer that the stock goes to</param>
		private bool PostActivity(StockItem oStockItem, StockTransaction stockTransaction, IStockMovementSource stockMovementSourceRecipient)
		{
			// A warehouse the item is not held in gives null, and the record fails before any
			// movement is created.
			WarehouseItem warehouseItem = this.GetActivityWarehouseItem(oStockItem, stockTransaction.Location);
			if (warehouseItem == null)
			{
				LogError(stockTransaction, string.Format("the stock record with product code {0} is not held in {1}.", stockTransaction.StockCode, string.IsNullOrEmpty(stockTransaction.Location) ? "any warehouse" : "warehouse " + stockTransaction.Location), "Import Error");
				return false;
			}

			StockMovementActivity stockActivity = new StockMovementActivity();
			stockActivity.StockItem = oStockItem;
			stockActivity.WarehouseItem = warehouseItem;
			// Pre-validation has already rejected every other type and the transfer path has taken
			// StockTransfer, so the default case only handles GoodsOut.
			switch (stockTransaction.StockTransactionType)
			{
				case StockTransactionType.StockAdjustmentIncrease:
					stockActivity.ActivityType = StockMovementActivityTypeEnum.AdjustmentIn;
					break;
				case StockTransactionType.StockAdjustmentDecrease:
					stockActivity.ActivityType = StockMovementActivityTypeEnum.AdjustmentOut;
					break;
				case StockTransactionType.WriteOff:
					stockActivity.ActivityType = StockMovementActivityTypeEnum.WriteOff;
					break;
				default:
					stockActivity.ActivityType = StockMovementActivityTypeEnum.GoodsOut;
					break;
			}
			stockActivity.Quantity = ValueHelper.ToDecimal(stockTransaction.Qty);
			// When the record gives no cost price, the stock item's average buying price is used;
			// a missing sales price becomes 0, although goods out records must always supply one.
			stockActivity.CostPrice = stockTransaction.CostPrice.HasValue ? (decimal)stockTransaction.CostPrice.Value : oStockItem.AverageBuyingPrice;
			stockActivity.SalesPrice = stockTransaction.SalesPrice.HasValue ? (decimal)stockTransaction.SalesPrice.Value : 0;
			if (stockTransaction.StockTransactionDate != null)
				stockActivity.ActivityDate = stockTransaction.StockTransactionDate.Value.Date;
			stockActivity.Reference = stockTransaction.Reference;
			stockActivity.SecondReference = stockTransaction.SecondReference;
			stockActivity.Memo = stockTransaction.Details;
			// This is null for adjustments, the write off category for write offs, and the
			// customer for goods out, as set during pre-validation.
			stockActivity.Source = stockMovementSourceRecipient;
			stockActivity.GenerateHistoryPostings = this.GenerateHistoryPostings;
			stockActivity.GenerateNominalPostings = this.GenerateNominalPostings;

			// This can throw on bad nominal specifications before anything is posted, leaving Sage
			// unchanged for this record.
			this.UpdateStockActivityNominalCodes(stockTransaction, stockActivity);
			stockActivity.Post();

			// record the history entry of the movement against the transaction
			stockTransaction.UniqueId = stockActivity.HistoryEntryID.ToString();
			return true;
		}

		/// <summary>
		/// The warehouse of the stock item that a movement uses: the named one, else the first in the order of the Warehouse Sort Type
		/// </summary>
		private WarehouseItem GetActivityWarehouseItem(StockItem oStockItem, string warehouseName)
		{
			// The list is materialised once, so the sort options below can order it; an item with
			// no warehouses gives null in every branch.
			var warehouseItems = oStockItem.Warehouses.Cast<WarehouseItem>().ToList();
			// A named warehouse is matched without regard to case and never falls back to the sort
			// type; no match means null.
			if (!string.IsNullOrEmpty(warehouseName))
				return warehouseItems.FirstOrDefault(w => string.Equals(w.Warehouse?.Name, warehouseName, StringComparison.OrdinalIgnoreCase));

			switch (this.WarehouseSortType)
			{
				case WarehouseSortType.HighestQuantity:
					// Example: with holdings of 10, 40 and 25 in stock, HighestQuantity picks the
					// one with 40 and LowestQuantity the one with 10.
					return warehouseItems.OrderByDescending(w => w.Holding.QuantityInStock).FirstOrDefault();
				case WarehouseSortType.LowestQuantity:
					return warehouseItems.OrderBy(w => w.Holding.QuantityInStock).FirstOrDefault();
				case WarehouseSortType.HighestFreeStockQuantity:
					return warehouseItems.OrderByDescending(w => w.Holding.FreeStockAvailable).FirstOrDefault();
				case WarehouseSortType.LowestFreeStockQuantity:
					return warehouseItems.OrderBy(w => w.Holding.FreeStockAvailable).FirstOrDefault();
				default:
					return warehouseItems.FirstOrDefault();
			}
		}

		/// <summary>
		/// Perform pre-validation on the Stock Transaction
		/// </summary>
		/// <param name="stockTransaction">StockTransaction</param>
		/// <param name="oStockItems">Sage.Accounting.Stock.StockItems</param>
		/// <param name="oStockItem">Sage.Accounting.Stock.StockItem</param>
		/// <param name="stockMovementSourceRecipient">Sage.Accounting.Common.Interfaces.IStockMovementSource</param>
		private bool PreValidateStockTransaction(StockTransaction stockTransaction, StockItems oStockItems, out StockItem oStockItem, out IStockMovementSource stockMovementSourceRecipient)
		{
			oStockItem = null;
			stockMovementSourceRecipient = null;
			bool stockTransactionAdded = true;

			if (stockTransaction.Errors == null)
			{
				// Created on demand so that the LogError calls below have a collection to add to.
				stockTransaction.Errors = new ErrorCollection();
			}

			if (this.IsDuplicateRecord(this.PreventDuplicates, stockTransaction, out var error))
			{
				// When the record is a duplicate, the message returned by the check is stored in
				// UniqueId and the record fails, but the other checks still run.
				stockTransaction.UniqueId = error;
				stockTransactionAdded = false;
			}

			if (stockTransaction.StockTransactionType != StockTransactionType.StockAdjustmentDecrease &&
				stockTransaction.StockTransactionType != StockTransactionType.StockAdjustmentIncrease &&
				stockTransaction.StockTransactionType != StockTransactionType.WriteOff &&
				stockTransaction.StockTransactionType != StockTransactionType.GoodsOut &&
                stockTransaction.StockTransactionType != StockTransactionType.StockTransfer)
			{
				LogError(stockTransaction, string.Format("the transaction type {0} is not supported.", stockTransaction.StockTransactionType), "Import Error");
				stockTransactionAdded = false;
			}

            Query stockQuery = new Query();
            stockQuery.Filters.Add(new Filter("Code", stockTransaction.StockCode));
            // Find reloads the shared collection with the items matching this code, and First is
            // taken as the match.
            oStockItems.Find(stockQuery);
            
            if (oStockItems.First != null)
            {
                oStockItem = oStockItems.First;

                // Only Inventory, Passive, BillOfMaterials and Kit items can take these
                // transactions.
                if (oStockItem.ItemType != StockItemTypeEnum.Inventory && oStockItem.ItemType != StockItemTypeEnum.Passive && oStockItem.ItemType != StockItemTypeEnum.BillOfMaterials && oStockItem.ItemType != StockItemTypeEnum.Kit)
                {
                    LogError(stockTransaction, string.Format("the stock record with product code {0} is not of a valid stock item type for a stock transaction.", stockTransaction.StockCode), "Import Error");
                    stockTransactionAdded = false;
                }
            }
			else
            {
                LogError(stockTransaction, string.Format("a stock record with product code {0} does not exist.", stockTransaction.StockCode), "Import Error");
                stockTransactionAdded = false;   
            }

            if (stockTransaction.StockTransactionType == StockTransactionType.WriteOff)
            {
                if (string.IsNullOrEmpty(stockTransaction.ReasonCode))
                {
                    LogError(stockTransaction, "a reason code must be specified for write off transactions.", "Import Error");
                    stockTransactionAdded = false;
                }
                else
                {
                    // The reason code is matched against the Name of the write off categories, and
                    // the first match becomes the movement source.
                    WriteOffCategories writeOffCategories = new WriteOffCategories();
                    writeOffCategories.Query.Filters.Clear();
                    writeOffCategories.Query.Filters.Add(new Filter("Name", stockTransaction.ReasonCode));
                    writeOffCategories.Query.Find();
                    if (writeOffCategories.First == null)
                    {
                        LogError(stockTransaction, $"a write off reason with code '{stockTransaction.ReasonCode}' could not be found in Sage 200", "Import Error");
                        stockTransactionAdded = false;
                    }
                    else
                    {
                        stockMovementSourceRecipient = writeOffCategories.First;
                    }
                }
            }

            if (stockTransaction.StockTransactionType == StockTransactionType.GoodsOut)
            {
                if (stockTransaction.SalesPrice == null)
                {
                    LogError(stockTransaction, "a sales price must be specified for goods out transactions", "Import Error");
                    stockTransactionAdded = false;
                }

                if (string.IsNullOrEmpty(stockTransaction.SourceAreaReference))
                {
                    LogError(stockTransaction, "a source area reference must be specified for goods out transactions and this must map to a valid Sage 200 customer account number.", "Import Error");
                    stockTransactionAdded = false;
                }
                else
                {
                    try
                    {
                        // A null result is turned into an exception so that it takes the same
                        // catch as a failed fetch, giving a single error message for both cases.
                        Sage.Accounting.SalesLedger.Customer customer = CustomerFactory.Factory.Fetch(stockTransaction.SourceAreaReference);
                        if (customer == null)
                            throw new Exception();
                        stockMovementSourceRecipient = customer;
                    }
                    catch
                    {
                        LogError(stockTransaction, $"the provided source area reference '{stockTransaction.SourceAreaReference}' does not map to a valid Sage 200 customer account number.", "Import Error");
                        stockTransactionAdded = false;
                    }
                }
            }

            return stockTransactionAdded;
        }

        /// <summary>
        /// Update the nominal codes used on a stock activity
        /// </summary>
        private void UpdateStockActivityNominalCodes(StockTransaction stockTransaction, StockMovementActivity stockActivity)
        {
            // With nominal postings off, the credit and debit specifications must come as a pair.
            // Example: a debit code with no credit code throws here, and the message names the
            // debit as given and the credit as missing.
            if (!stockActivity.GenerateNominalPostings &&
                ((stockTransaction.DebitNominalSpecification != null && stockTransaction.CreditNominalSpecification == null) ||
                (stockTransaction.CreditNominalSpecification != null && stockTransaction.DebitNominalSpecification == null)))
            {
                throw new Exception(
                    $"You have selected at the task level (Import Stock Transactions) not to generate the nominal postings, but have specified a {(stockTransaction.CreditNominalSpecification != null ? "credit" : "debit")} nominal specification to use in the data without specifying a {(stockTransaction.CreditNominalSpecification == null ? "credit" : "debit")} nominal specification. Either enable the setting to generate nominal postings at the task level or specify both the CreditNominalSpecification and the DebitNominalSpecification in the data.");
            }

            // The activity's first nominal analysis item takes the credit code and the second
            // takes the debit code.
            this.UpdateStockActivityNominalCode(stockTransaction.CreditNominalSpecification, stockActivity.NominalAnalysisItems[0], true);

            this.UpdateStockActivityNominalCode(stockTransaction.DebitNominalSpecification, stockActivity.NominalAnalysisItems[1], false);
        }

        /// <summary>
        /// Update an individual nominal code
        /// </summary>
        /// <param name="nominalSpecification">WeltaFen.Objects.ReportingCategory</param>
        /// <param name="nominalAnalysisItemToUpdate">StockNominalAnalysisItem</param>
        /// <param name="credit">bool</param>
        private void UpdateStockActivityNominalCode(ReportingCategory nominalSpecification, StockNominalAnalysisItem nominalAnalysisItemToUpdate, bool credit)
        {
            // A null specification leaves the analysis item's existing nominal code in place.
            if (nominalSpecification != null)
            {
                NominalCode oNominalCode = GeneralHelper.GetNominalCode(nominalSpecification);

                if (oNominalCode == null)
                {
                    // The message shows the code, cost centre and department, with any null part
                    // shown empty, so the failing specification can be found in the data.
                    throw new Exception(
                        $"The {(credit ? "credit" : "debit")} nominal specification of {nominalSpecification.Code ?? string.Empty}/{nominalSpecification.CostCentre ?? string.Empty}/{nominalSpecification.Department ?? string.Empty} that you provided is not valid or does not exist.");
                }

                nominalAnalysisItemToUpdate.NominalCode = oNominalCode;
            }
        }

        #endregion
	}
}
