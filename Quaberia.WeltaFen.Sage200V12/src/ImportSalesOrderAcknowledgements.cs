/*
 * Acknowledges incoming sales orders in Sage 200. Each order is matched to a Sage sales document,
 * and only a match that is an SOPOrder, not on hold and not complete, is acknowledged through
 * SalesOrderHelper. Each order that finishes processing goes into exactly one of SuccessCompany or
 * FailCompany, and each failure carries an Error on the order plus a log entry. The success and
 * failure counts are set after processing, even when an exception stops the loop.
 */
namespace WeltaFen.Sage200V12
{
    using System;
    using Quaberia.Core;
    using Quaberia.Core.Interfaces;
    using Quaberia.Core.Objects;
    using WeltaFen.Objects;
    using Quaberia.Core.Attributes;
    using WeltaFen.Sage200V12.Helpers;
    using WeltaFen.Sage200V10.Helpers;
    using Sage.Accounting.SOP;
    using Sage.Accounting.OrderProcessing;

    [Serializable]
    [Task("Import Sales Order Acknowledgements", "Workflow")]
    [HelpLink("sage-200/import-sales-order-acknowledgements.html")]
    public class ImportSalesOrderAcknowledgements : BaseImportTask<SalesOrder>
    {
        public ImportSalesOrderAcknowledgements()
            : base("sales_order_acknowledgements")
        {
            Name = "Import Sales Order Acknowledgements";
        }

        protected override void RunSageImportInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);

            try
            {
                var sageHelper = new SalesDocumentHelper(log, RunTime.Truth, RunTime.ActiveWorkflow.Id);
                // InCount is taken before the loop, so if an exception aborts partway, OutCount
                // plus ErrorCount can be less than InCount.
                InCount = InputCompany.SalesOrders.Count;

                // One SOPOrders collection is reused for every lookup. Its filters are cleared on
                // each pass so that criteria from the previous order do not narrow the next
                // search.
                var sopOrders = new SOPOrders();
                foreach (SalesOrder order in InputCompany.SalesOrders)
                {
                    order.SalesOrderType = SalesOrderType.Order;
                    sopOrders.Query.Filters.Clear();
                    var newSageOrder = sageHelper.GetSageDocumentFromQuaberiaDocument(order, sopOrders);
                    string friendlyIdentifier = sageHelper.GetFriendlyIdentifierStringFromQuaberiaDocument(order);

                    //check to see if its actually an order, we dont want to acknowledge quotes!
                    var sageSalesOrder = newSageOrder as SOPOrder;
                    // A null here covers both cases: no match at all, and a match of another
                    // document type such as a quote. Both are reported as "Could not find".
                    if (sageSalesOrder != null)
                    {
                        log.Debug($"{friendlyIdentifier} found", LogLevelEnum.Task);

                        // On hold is checked before completeness, so an order that is both is
                        // reported as on hold.
                        if (newSageOrder.DocumentStatus != DocumentStatusEnum.DocumentOnHold)
                        {
                            if (!newSageOrder.IsComplete)
                            {
                                string errorMessage;
                                var result = SalesOrderHelper.AcknowledgeOrder(log, sageSalesOrder, out errorMessage);
                                if (result)
                                {
                                    //to get the sage doc number for the sales order:
                                    order.SalesOrderNumber = newSageOrder.DocumentNo;
                                    // The Sage document number is copied onto the order just
                                    // before this, so the success output carries it.
                                    SuccessCompany.SalesOrders.Add(order);
                                }
                                else
                                {
                                    AddError(order, errorMessage, log);
                                    FailCompany.SalesOrders.Add(order);
                                }
                            }
                            else
                            {
                                AddError(order, $"{friendlyIdentifier} is complete in Sage and therefore cannot be acknowledged.", log);
                                FailCompany.SalesOrders.Add(order);
                            }
                        }
                        else
                        {
                            AddError(order, $"{friendlyIdentifier} is on hold in Sage and therefore cannot be acknowledged.", log);
                            FailCompany.SalesOrders.Add(order);
                        }
                    }
                    else
                    {
                        AddError(order, $"Could not find {friendlyIdentifier}", log);
                        FailCompany.SalesOrders.Add(order);
                    }
                }

                // Reached only when the loop finishes without throwing; an exception sets Fail
                // instead. The result is a warning even when every order succeeded.
                LastResult = ResultCode.Success;
            }
            catch (Exception ex)
            {
                // Only the message is logged. The order that threw is added to neither list.
                log.Error(ex.Message);
                LastResult = ResultCode.Fail;
            }

            // Runs after both the normal and the exception path, so the counts reflect whatever
            // was processed before any exception.
            OutCount = SuccessCompany.SalesOrders.Count;
            ErrorCount = FailCompany.SalesOrders.Count;
        }

        /// <summary>
        /// Attaches the message to the order's own Errors list as well as logging it, so the
        /// failure travels with the order in FailCompany.
        /// </summary>
        private void AddError(SalesOrder order, string errorMessage, ILog log)
        {
            var error = new Error("Error acknowledging sales order", errorMessage);
            order.Errors.Add(error);
            log.Error(errorMessage);
        }
    }
}
