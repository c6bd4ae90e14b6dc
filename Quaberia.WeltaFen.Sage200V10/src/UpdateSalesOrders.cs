/*
 * Applies incoming sales order changes to existing Sage documents: analysis codes on the header
 * and lines, priority, allocation and despatch adjustments for orders or receipt adjustments for
 * invoices, then optional printing and posting. Each input order is looked up through
 * SalesDocumentHelper and ends in SuccessCompany or FailCompany. An on-hold document is touched
 * only when the input asks to ignore the hold, and its status is locked during the update and
 * restored afterwards. The counts are read from the two result lists at the end.
 */
using System;
using System.ComponentModel;
using Sage.Accounting.OrderProcessing;
using Sage.Accounting.SOP;
using WeltaFen.Objects;
using WeltaFen.Sage200V10.Helpers;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace WeltaFen.Sage200V10
{
	[Serializable, Task("Update Sales Orders", "Workflow"), HelpLink("sage-200/update-sales-orders.html")]
	public class UpdateSalesOrders : BaseImportTask<SalesOrder>
	{
		[
			Category("Product Options"),
			DisplayName("Traceable Sort Type"),
			Description("Sort type to use when allocating/despatching traceable items, when a batch/serial number is not specified in the input file.")
		]
		public TraceableSortType TraceableSortType { get; set; }

		public UpdateSalesOrders() : base("update_sales_orders")
		{
			Name = "Update Sales Orders";
		}

		/// <summary>
		/// Failures inside one order are caught per order, so the loop moves on to the next one.
		/// The outer catch only sees errors outside that per-order work.
		/// </summary>
		protected override void RunSageImportInternal(IProgress progress, ILog log, QuaberiaObject input)
		{
			progress.Update(0);

			try
			{
				SalesDocumentHelper documentHelper = new SalesDocumentHelper(log, RunTime.Truth, RunTime.ActiveWorkflow.Id);

				InCount = InputCompany.SalesOrders.Count;

				foreach (SalesOrder salesOrder in InputCompany.SalesOrders)
				{
					SOPOrderReturn sageDocument = documentHelper.GetSageDocumentFromQuaberiaDocument(salesOrder);
					string documentIdentifier = documentHelper.GetFriendlyIdentifierStringFromQuaberiaDocument(salesOrder);

					if (sageDocument != null)
					{
						log.Debug($"{documentIdentifier} found");

						// Proceeds when IgnoreOrderOnHold is true or the document is not on hold.
						// For example, an on-hold document whose input has IgnoreOrderOnHold unset
						// is rejected below as on hold.
						if ((salesOrder.IgnoreOrderOnHold.HasValue && salesOrder.IgnoreOrderOnHold.Value) || sageDocument.DocumentStatus != DocumentStatusEnum.DocumentOnHold)
						{
							// Captured before any locking, so the success path and the finally
							// block can put the original status back.
							DocumentStatusEnum origDocumentStatus = sageDocument.DocumentStatus;
							// An on-hold order is locked while it is changed, and its original
							// status is put back afterwards.
							if (origDocumentStatus == DocumentStatusEnum.DocumentOnHold)
							{
								sageDocument.DocumentStatus = DocumentStatusEnum.DocumentLocked;
								sageDocument.Update();
							}

							if (!sageDocument.IsComplete)
							{
								try
								{
									bool success = false;

									if (salesOrder.AnalysisCodes.Count > 0)
									{
										GeneralHelper.SetAnalysisCodes(sageDocument, salesOrder.AnalysisCodes);
									}

									foreach (Item orderItem in documentHelper.GetQuaberiaItemsFromQuaberiaDocument(salesOrder))
									{
										// Upper-cased to compare against the line ItemCode. A null
										// or empty Sku gives an empty string, which turns Sku
										// matching off.
										string sku = orderItem.Sku != null && !string.IsNullOrEmpty(orderItem.Sku) ? orderItem.Sku.ToUpper() : string.Empty;
										int? lineNum = orderItem.PrintSequenceNumber;
										string lineUid = orderItem.UniqueId;
										// With no UniqueId but an Id, the internal id mapped from
										// that Id for this parent is used instead.
										if (string.IsNullOrWhiteSpace(lineUid) && !string.IsNullOrWhiteSpace(orderItem.Id))
										{
											lineUid = RunTime.Truth.GetInternalId(orderItem, orderItem.Id, Parent.Id);
										}
										if (orderItem.AnalysisCodes != null && orderItem.AnalysisCodes.Count > 0)
										{
											bool lineFound = false;
											bool lineUidMatched = false;
											// This pre-scan fixes lineUidMatched before the main
											// loop, so Sku matching is ruled out even on lines
											// that come before the one carrying the UniqueId.
											if (!string.IsNullOrWhiteSpace(lineUid))
											{
												foreach (SOPOrderReturnLine uidLine in sageDocument.Lines)
												{
													if (lineUid == uidLine.SOPOrderReturnLine.ToString())
													{
														lineUidMatched = true;
														break;
													}
												}
											}
											foreach (SOPOrderReturnLine soLine in sageDocument.Lines)
											{
												// A UniqueId is tried first; only when no line has
												// it, a line may match on Sku, and then only at the
												// given print sequence when one is set.
												if (!string.IsNullOrWhiteSpace(lineUid))
												{
													string soLineUid = soLine.SOPOrderReturnLine.ToString();
													lineFound = lineUid == soLineUid;
												}
												if (!lineFound && !lineUidMatched && !string.IsNullOrWhiteSpace(sku))
												{
													lineFound = sku == soLine.ItemCode && (!lineNum.HasValue || soLine.PrintSequenceNumber == lineNum.Value);
												}
												if (lineFound)
												{
													GeneralHelper.SetAnalysisCodes(soLine, orderItem.AnalysisCodes);

													break;
												}
											}
											if (!lineFound)
											{
												// The message names UniqueId when one was known and
												// Sku otherwise. A missing line is only a warning,
												// and the order carries on.
												string errorMsg = $"Unable to find a matching item line with {(string.IsNullOrWhiteSpace(lineUid) ? "Sku" : "UniqueId")} {(string.IsNullOrWhiteSpace(lineUid) ? sku : lineUid)} in Sage, analysis codes were not updated";
												orderItem.Errors.Add(new Error("Import Error", errorMsg));
												log.Warning($"A problem occurred while updating {documentIdentifier}: {errorMsg}");
											}
										}
									}

									// Priority must be exactly one non-digit character. For
									// example, "a" is stored as "A", while "AB" or "3" fails the
									// order. The continue still runs the finally block below
									// before the next order.
									if (!string.IsNullOrWhiteSpace(salesOrder.Priority) && salesOrder.Priority.Length > 0)
									{
										if (salesOrder.Priority.Length > 1)
										{
											AddError(salesOrder, $"Value provided for Priority '{salesOrder.Priority}' is too long on {documentIdentifier}", log);
											FailCompany.SalesOrders.Add(salesOrder);
											continue;
										}
										else
										{
											if (char.IsNumber(salesOrder.Priority[0]))
											{
												AddError(salesOrder, $"Value provided for Priority '{salesOrder.Priority}' on {documentIdentifier} is invalid as a number was used", log);
												FailCompany.SalesOrders.Add(salesOrder);

												continue;
											}

											sageDocument.Priority = salesOrder.Priority.ToUpper();
										}
									}


									// Amend despatch, amend allocation, allocate and despatch run
									// in that order, each only if the previous one returned true.
									// On a false result or an exception, Undo is called on all
									// four in the reverse order.
									if (sageDocument.DocumentType == SOPDocumentTypeEnum.SOP_TYPE_ORDER)
									{
										log.Debug($"Processing document adjustments");

										AllocationHelper allocationHelper = new AllocationHelper(log, RunTime.Truth, RunTime.ActiveWorkflow.Id, true);
										AmendAllocationHelper amendAllocationHelper = new AmendAllocationHelper(log, RunTime.Truth, RunTime.ActiveWorkflow.Id, true);
										DespatchHelper despatchHelper = new DespatchHelper(log, RunTime.Truth, RunTime.ActiveWorkflow.Id, true);
										AmendDespatchHelper amendDespatchHelper = new AmendDespatchHelper(log, RunTime.Truth, RunTime.ActiveWorkflow.Id, true);

										success = true;
										try
										{
											log.Debug($"Amending despatches...");
											success = amendDespatchHelper.ProcessAdjustment(salesOrder);
											if (success)
											{
												log.Debug($"Amending allocations...");
												success = amendAllocationHelper.ProcessAdjustment(salesOrder);
											}
											if (success)
											{
												log.Debug($"Allocating...");
												success = allocationHelper.ProcessAdjustment(salesOrder, TraceableSortType);
											}
											if (success)
											{
												log.Debug($"Despatching...");
												success = despatchHelper.ProcessAdjustment(salesOrder, TraceableSortType);
											}

											if (!success)
											{
												despatchHelper.Undo();
												allocationHelper.Undo();
												amendAllocationHelper.Undo();
												amendDespatchHelper.Undo();
											}
										}
										catch (Exception ex)
										{
											log.Error(ex.Message);
											success = false;
											despatchHelper.Undo();
											allocationHelper.Undo();
											amendAllocationHelper.Undo();
											amendDespatchHelper.Undo();
										}
										finally
										{
											// Cleanup runs on all four helpers whatever the
											// outcome.
											amendAllocationHelper.Cleanup();
											allocationHelper.Cleanup();
											amendDespatchHelper.Cleanup();
											despatchHelper.Cleanup();
										}
									}
									else if (sageDocument.DocumentType == SOPDocumentTypeEnum.SOP_TYPE_INVOICE)
									{
										// Invoices take receipt adjustments instead: the amendment
										// first, then the new receipt, both with no traceable sort
										// type.
										SalesReceiptHelper salesReceiptHelper = new SalesReceiptHelper(log, RunTime.Truth, RunTime.ActiveWorkflow.Id, true);
										AmendSalesReceiptHelper amendSalesReceiptHelper = new AmendSalesReceiptHelper(log, RunTime.Truth, RunTime.ActiveWorkflow.Id, true);

										success = true;
										try
										{
											success = amendSalesReceiptHelper.ProcessAdjustment(salesOrder, WeltaFen.Objects.TraceableSortType.None);
											if (success)
											{
												success = salesReceiptHelper.ProcessAdjustment(salesOrder, WeltaFen.Objects.TraceableSortType.None);
											}
										}
										catch (Exception ex)
										{
											log.Error(ex.Message);
											success = false;
											if (!success)
											{
												salesReceiptHelper.Undo();
												amendSalesReceiptHelper.Undo();
											}
										}
										finally
										{
											amendSalesReceiptHelper.Cleanup();
											salesReceiptHelper.Cleanup();
										}
									}

									// Runs only when lines are ready to print and auto print is
									// set. The document is posted first and printed only if lines
									// are still ready. Because of &=, a print failure fails the
									// order, but printing is attempted even after an earlier
									// failure.
									if (sageDocument.LinesReadyToPrint.Count > 0 && salesOrder.AutoPrintOrderInvoice != null && salesOrder.AutoPrintOrderInvoice.Value)
									{
										sageDocument.CreateAdditionalChargeInvoiceCredit = SOPOrderReturn.PrintAdditionalChargeInvoiceCreditEnum.Yes;
										sageDocument.Post();
										if (sageDocument.LinesReadyToPrint.Count > 0)
										{
											success &= SalesOrderHelper.PrintInvoice(log, sageDocument, salesOrder);
										}
									}

									// Posting the invoice is attempted only when everything before
									// it succeeded.
									if (success && salesOrder.AutoPostInvoice != null && salesOrder.AutoPostInvoice.Value)
									{
										success = SalesOrderHelper.PostInvoice(log, sageDocument, salesOrder);
									}

									// On success the document is saved and recorded. Its status is
									// then set back to the captured one unless it is now part
									// delivered; an order that was on hold and locked is returned
									// to on hold here.
									if (success)
									{
										sageDocument.Update();

										SuccessCompany.SalesOrders.Add(salesOrder);

										if (sageDocument.DocumentStatus != DocumentStatusEnum.DocumentPartDelivered)
										{
											sageDocument.DocumentStatus = origDocumentStatus;
											sageDocument.Update();
										}
									}
									else
									{
										log.Error($"Failed to update sales order: {(!string.IsNullOrEmpty(salesOrder.SalesOrderNumber) ? salesOrder.SalesOrderNumber : salesOrder.CustomerOrderNumber)}");
										FailCompany.SalesOrders.Add(salesOrder);
									}
								}
								catch (Exception ex)
								{
									log.Error(ex.Message);

									FailCompany.SalesOrders.Add(salesOrder);
								}
								finally
								{
									// An on-hold order that was locked is put back on hold
									// when its update does not succeed.
									if (origDocumentStatus == DocumentStatusEnum.DocumentOnHold && sageDocument.DocumentStatus == DocumentStatusEnum.DocumentLocked)
									{
										// A failed restore is only logged, so it cannot replace
										// the order's outcome or stop the loop.
										try
										{
											sageDocument.DocumentStatus = origDocumentStatus;
											sageDocument.Update();
										}
										catch (Exception ex)
										{
											log.Error(ex.Message);
										}
									}
								}
							}
							else
							{
								AddError(salesOrder, $"{documentIdentifier} is complete in Sage therefore cannot be updated.", log);
								FailCompany.SalesOrders.Add(salesOrder);
							}
						}
						else
						{
							AddError(salesOrder, $"{documentIdentifier} is on hold in Sage therefore cannot be updated.", log);
							FailCompany.SalesOrders.Add(salesOrder);
						}
					}
					else
					{
						AddError(salesOrder, $"Could not find {documentIdentifier}", log);
						FailCompany.SalesOrders.Add(salesOrder);
					}
				}

				// Reached when the loop finishes, even if some orders failed; per-order results
				// are held in the two result lists.
				LastResult = ResultCode.Success;
			}
			catch (Exception ex)
			{
				log.Error(ex.Message);
			}

			// Counts are set even when the outer catch ran.
			OutCount = SuccessCompany.SalesOrders.Count;
			ErrorCount = FailCompany.SalesOrders.Count;
		}

		/// <summary>
		/// Records the error on the order and logs it. Callers add the order to FailCompany
		/// themselves.
		/// </summary>
		private void AddError(SalesOrder order, string errorMessage, ILog log)
		{
			Error errorResult = new Error("Error updating sales order", errorMessage);
			order.Errors.Add(errorResult);
			log.Error(errorMessage);
		}
	}
}
