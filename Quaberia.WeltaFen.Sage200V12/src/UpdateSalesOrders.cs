/*
 * Updates existing Sage 200 sales orders from the incoming Quaberia documents. For each input
 * order the task looks up the Sage order and, when allowed, makes an on-hold order live for the
 * duration. It sets header and line analysis codes and the priority, then runs stock adjustments:
 * amend despatch, amend allocation, allocate and despatch for sales orders, or amend receipt then
 * receipt for returns, undoing them when any step fails. Successful orders can be posted, printed
 * and invoiced, then saved and added to SuccessCompany; every other order goes to FailCompany.
 */
using System;
using Sage.Accounting.OrderProcessing;
using WeltaFen.Objects;
using WeltaFen.Sage200V12.Helpers;
using WeltaFen.Sage200V10.Helpers;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace WeltaFen.Sage200V12
{
	[Serializable]
	[Task("Update Sales Orders", @"Workflow")]
	[HelpLink("sage-200/update-sales-orders.html")]
	public class UpdateSalesOrders : BaseImportTask<SalesOrder>
	{
		// Product Options
		[System.ComponentModel.DisplayName("Traceable Sort Type")]
		[System.ComponentModel.Category("Product Options")]
		[System.ComponentModel.Description("Sort type to use when allocating/despatching traceable items, when a batch/serial number is not specified in the input file.")]
		public TraceableSortType TraceableSortType { get; set; }

		// Constructors
		public UpdateSalesOrders() : base("update_sales_orders")
		{
			Name = "Update Sales Orders";
		}

		/// <summary>
		/// Failures in individual orders are recorded in FailCompany and LastResult stays Success.
		/// Fail is set only when an exception escapes the loop, for example from the document
		/// lookup, and that also stops the remaining orders.
		/// </summary>
		protected override void RunSageImportInternal(IProgress progress, ILog log, QuaberiaObject input)
		{
			progress.Update(0);

			try
			{
				var helper = new SalesDocumentHelper(log, RunTime.Truth, RunTime.ActiveWorkflow.Id);

				InCount = InputCompany.SalesOrders.Count;

				// Update each sales order received
				foreach (var order in InputCompany.SalesOrders)
				{
					var sageOrder = helper.GetSageDocumentFromQuaberiaDocument(order);

					var salesOrderString = helper.GetFriendlyIdentifierStringFromQuaberiaDocument(order);

					if (sageOrder != null)
					{
						log.Debug($"{salesOrderString} found");

						// if sales order is OnHold and IgnoreOrderOnHold is set to false then continue to next sale order
						if (order.IgnoreOrderOnHold == true || sageOrder.DocumentStatus != DocumentStatusEnum.EnumDocumentStatusOnHold)
						{
							// Keeps the original status so it can be restored. Example: an on-hold
							// order with IgnoreOrderOnHold true is set Live and saved, then put
							// back on hold after success (unless cancelled), or else by the
							// finally block.
							var dsEnum = sageOrder.DocumentStatus;

							if (dsEnum == DocumentStatusEnum.EnumDocumentStatusOnHold)
							{
								sageOrder.DocumentStatus = DocumentStatusEnum.EnumDocumentStatusLive;
								sageOrder.Update();
							}

							if (!sageOrder.IsComplete)
							{
								try
								{
									// Stays false when the document is neither a sales order nor a
									// return, so such orders skip printing and posting and end up
									// in FailCompany.
									var BASUpdated = false;

									#region Header Analysis Codes
									if (order.AnalysisCodes.Count > 0)
									{
										GeneralHelper.SetAnalysisCodes(sageOrder, order.AnalysisCodes);
									}
									#endregion

									#region Line Analysis Codes

									foreach (var line in helper.GetQuaberiaItemsFromQuaberiaDocument(order))
									{
										// Upper-casing lets the sku be compared with the Sage
										// ItemCode. An empty sku turns off matching by sku.
										var sku = !String.IsNullOrEmpty(line.Sku) && line.Sku != "" ? line.Sku.ToUpper() : string.Empty;
										var sequenceNumber = line.PrintSequenceNumber;
										string uniqueId = line.UniqueId;

										// Without a UniqueId, the internal id that RunTime.Truth
										// maps from line.Id within the parent's scope is used
										// instead.
										if (string.IsNullOrWhiteSpace(uniqueId) && !string.IsNullOrWhiteSpace(line.Id))
										{
											uniqueId = RunTime.Truth.GetInternalId(line, line.Id, Parent.Id);
										}

										// Anything to do? Where's the data??
										if ((line.AnalysisCodes != null) && line.AnalysisCodes.Count > 0)
										{
											var found = false;
											var uniqueIdMatched = false;
											// This pre-scan disables sku matching for the whole
											// loop below once any Sage line carries the id.
											// Example: if the third line has id "42" and the first
											// line shares the sku, the first line cannot win on
											// sku before the id match is reached.
											if (!string.IsNullOrWhiteSpace(uniqueId))
											{
												foreach (Sage.Accounting.SOP.SOPOrderReturnLine idLine in sageOrder.Lines)
												{
													if (uniqueId == idLine.SOPOrderReturnLine.ToString())
													{
														uniqueIdMatched = true;
														break;
													}
												}
											}
											foreach (Sage.Accounting.SOP.SOPOrderReturnLine soLine in sageOrder.Lines)
											{
												if (!string.IsNullOrWhiteSpace(uniqueId))
												{
													var soUniqueId = soLine.SOPOrderReturnLine.ToString();

													// found is reassigned on every line, so a
													// non-matching id resets it before the sku test.
													found = uniqueId == soUniqueId;
												}
												if (!found && !uniqueIdMatched && !string.IsNullOrWhiteSpace(sku))
												{
													// A sku match also needs the same print sequence
													// number when the input line gives one.
													found = sku == soLine.ItemCode && (!sequenceNumber.HasValue || soLine.PrintSequenceNumber == sequenceNumber.Value);
												}

												if (found)
												{
													GeneralHelper.SetAnalysisCodes(soLine, line.AnalysisCodes);

													break;
												}
											}

											if (!found)
											{
												// The message names the UniqueId when one exists and
												// the Sku otherwise.
												var msg = $"Unable to find a matching item line with {(string.IsNullOrWhiteSpace(uniqueId) ? "Sku" : "UniqueId")} {(string.IsNullOrWhiteSpace(uniqueId) ? sku : uniqueId)} in Sage, analysis codes were not updated";

												line.Errors.Add(new Error("Import Error", msg));

												log.Warning($"A problem occurred while updating {salesOrderString}: {msg}");
											}
										}
									}
									#endregion

									// The priority must be one non-digit character and is stored
									// upper-cased. Example: "a" becomes "A", "10" fails as too
									// long, and "5" fails as numeric. The continue statements
									// still run the finally block, so a temporarily live order
									// goes back on hold.
									if (!string.IsNullOrWhiteSpace(order.Priority) && order.Priority.Length > 0)
									{
										if (order.Priority.Length > 1)
										{
											AddError(order, $"Value provided for Priority '{order.Priority}' is too long on {salesOrderString}", log);
											FailCompany.SalesOrders.Add(order);
											continue;
										}

										if (Char.IsNumber(order.Priority[0]))
										{
											AddError(order, $"Value provided for Priority '{order.Priority}' on {salesOrderString} is invalid as a number was used", log);
											FailCompany.SalesOrders.Add(order);
											continue;
										}

										sageOrder.Priority = order.Priority.ToUpper();
									}

									#region Adjustments
									if (sageOrder.DocumentType == Sage.Accounting.SOP.SOPDocumentTypeEnum.EnumSOPDocumentTypeSalesOrder)
									{
										log.Debug($"Processing document adjustments", LogLevelEnum.Task);

										var availablehelper =
											new AllocationHelper(log, RunTime.Truth, RunTime.ActiveWorkflow.Id, true);

										var amendAvailableHelper =
											new AmendAllocationHelper(log, RunTime.Truth, RunTime.ActiveWorkflow.Id, true);

										var despatchHelper =
											new DespatchHelper(log, RunTime.Truth, RunTime.ActiveWorkflow.Id, true);

										var amendDespatchHelper =
											new AmendDespatchHelper(log, RunTime.Truth, RunTime.ActiveWorkflow.Id, true);

										// Starting at true lets the chain begin. Each step runs
										// only if the one before returned true, and Undo runs in
										// reverse order of execution. Cleanup always runs,
										// whatever the outcome.
										BASUpdated = true;
										
										try
										{
											log.Debug($"Amending despatches...", LogLevelEnum.Task);
											// Amend steps use TraceableSortType.None, while the
											// allocate and despatch steps use the configured sort
											// type.
											BASUpdated = amendDespatchHelper.ProcessAdjustment(order, TraceableSortType.None);

											if (BASUpdated)
											{
												log.Debug($"Amending allocations...", LogLevelEnum.Task);
												BASUpdated = amendAvailableHelper.ProcessAdjustment(order, TraceableSortType.None);
											}

											if (BASUpdated)
											{
												log.Debug($"Allocating...", LogLevelEnum.Task);
												BASUpdated = availablehelper.ProcessAdjustment(order, TraceableSortType);
											}
											
											if (BASUpdated)
											{
												log.Debug($"Despatching...", LogLevelEnum.Task);
												BASUpdated = despatchHelper.ProcessAdjustment(order, TraceableSortType);
											}

											if (!BASUpdated)
											{
												despatchHelper.Undo();
												availablehelper.Undo();
												amendAvailableHelper.Undo();
												amendDespatchHelper.Undo();
											}
										}
										catch (Exception ex)
										{
											// An exception here fails the order and undoes the
											// steps; Cleanup still runs in the finally block.
											log.Error(ex.Message);
											BASUpdated = false;
											despatchHelper.Undo();
											availablehelper.Undo();
											amendAvailableHelper.Undo();
											amendDespatchHelper.Undo();
										}
										finally
										{
											amendAvailableHelper.Cleanup();
											availablehelper.Cleanup();
											amendDespatchHelper.Cleanup();
											despatchHelper.Cleanup();
										}
									}
									else if (sageOrder.DocumentType == Sage.Accounting.SOP.SOPDocumentTypeEnum.EnumSOPDocumentTypeReturn)
									{
										var salesReceiptHelper =
											new SalesReceiptHelper(log, RunTime.Truth, RunTime.ActiveWorkflow.Id, true);

										var amendSalesReceiptHelper =
											new AmendSalesReceiptHelper(log, RunTime.Truth, RunTime.ActiveWorkflow.Id, true);

										BASUpdated = true;
										try
										{
											// The receipt step runs only after the amendment to
											// existing receipts succeeded.
											BASUpdated = amendSalesReceiptHelper.ProcessAdjustment(order, TraceableSortType.None);

											if (BASUpdated)
											{
												BASUpdated = salesReceiptHelper.ProcessAdjustment(order, TraceableSortType.None);
											}
										}
										catch (Exception ex)
										{
											// An exception here fails the order and undoes the
											// receipt steps.
											log.Error(ex.Message);
											BASUpdated = false;
											if (!BASUpdated)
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
									#endregion

									#region Printing

									// Printing happens only when auto-print is requested and lines
									// are ready. Post runs first, and the invoice is printed only
									// if lines are still ready afterwards; its result replaces
									// BASUpdated.
									if (BASUpdated && sageOrder.LinesReadyToPrint.Count > 0 &&
									    order.AutoPrintOrderInvoice != null &&
									    (bool) order.AutoPrintOrderInvoice)
									{
										sageOrder.CreateAdditionalChargeInvoiceCredit =
											Sage.Accounting.SOP.SOPOrderReturn.PrintAdditionalChargeInvoiceCreditEnum
												.pacicYes;
										sageOrder.Post();

										if (sageOrder.LinesReadyToPrint.Count > 0)
										{
											BASUpdated = SalesOrderHelper.PrintInvoice(log, sageOrder, order);
										}
									}
									#endregion

									#region Posting

									// Posting is attempted only when every earlier step succeeded,
									// and its result decides success.
									if (BASUpdated &&
										order.AutoPostInvoice != null &&
									    (bool) order.AutoPostInvoice)
									{
										BASUpdated = SalesOrderHelper.PostInvoice(log, sageOrder, order);
									}

									// The order is saved and counted as a success before its
									// original status is restored. Restoring is skipped for
									// cancelled orders, and once restored the finally block finds
									// the order no longer Live and leaves it alone.
									if (BASUpdated)
									{
										sageOrder.Update();
										SuccessCompany.SalesOrders.Add(order);

										if (sageOrder.DocumentStatus != DocumentStatusEnum.EnumDocumentStatusCancelled)
										{
											sageOrder.DocumentStatus = dsEnum;
											sageOrder.Update();
										}
									}
									else
									{
										// The order is named by SalesOrderNumber, falling back to
										// CustomerOrderNumber when that is empty.
										log.Error($"Failed to update sales order: {(!string.IsNullOrEmpty(order.SalesOrderNumber) ? order.SalesOrderNumber : order.CustomerOrderNumber)}");
										FailCompany.SalesOrders.Add(order);
									}
									#endregion
								}
								catch (Exception ex)
								{
									log.Error(ex.Message);
									FailCompany.SalesOrders.Add(order);
								}
								finally
								{
									// An on-hold order that was set live is put back on hold
									// when its update does not succeed.
									if (dsEnum == DocumentStatusEnum.EnumDocumentStatusOnHold &&
									    sageOrder.DocumentStatus == DocumentStatusEnum.EnumDocumentStatusLive)
									{
										try
										{
											sageOrder.DocumentStatus = dsEnum;
											sageOrder.Update();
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
								AddError(order, $"{salesOrderString} is complete in Sage therefore cannot be updated.", log);
								FailCompany.SalesOrders.Add(order);
							}
						}
						else
						{
							AddError(order, $"{salesOrderString} is on hold in Sage therefore cannot be updated.", log);
							FailCompany.SalesOrders.Add(order);

						}
					}
					else
					{
						AddError(order, $"Could not find {salesOrderString}", log);
						FailCompany.SalesOrders.Add(order);
					}
				}

				LastResult = ResultCode.Success;
			}
			catch (Exception ex)
			{
				log.Error(ex.Message);
				LastResult = ResultCode.Fail;
			}
			finally
			{
				// Counts are set in finally, so they reflect partial progress even when an
				// exception stops the loop early.
				OutCount = SuccessCompany.SalesOrders.Count;
				ErrorCount = FailCompany.SalesOrders.Count;
			}
		}

		/// <summary>
		/// Attaches the error to the order and logs it; callers add the order to FailCompany
		/// themselves.
		/// </summary>
		private void AddError(SalesOrder order, string errorMessage, ILog log)
		{
			var error = new Error("Error updating sales order", errorMessage);

			order.Errors.Add(error);
			log.Error(errorMessage);
		}
	}
}
