/*
 * Sends direct fulfilment sandbox order scenario requests, one record per call, and follows each
 * one through its transaction. ImportRecord submits a single-order GenerateOrderScenarioRequest
 * and returns its transaction id. GetTransactionStatus looks up the scenarios for that id and
 * reports Processing when the lookup fails with ResourceNotFound. GetSuccessData then copies the
 * generated TestCaseData from the finished transaction onto the record that was submitted.
 */
using System;
using System.Collections.Generic;
using Quaberia.Core.Attributes;
using Quaberia.Ecommerce.AmazonVendorCentralV2.Model;
using Quaberia.Ecommerce.AmazonVendorCentralV2.Model.DirectFulfillmentOrders_2021_12_28;
using Quaberia.Ecommerce.AmazonVendorCentralV2.Model.DirectFulfillmentSandbox_2021_10_28;
using Quaberia.Ecommerce.AmazonVendorCentralV2.Objects;

namespace Quaberia.Ecommerce.AmazonVendorCentralV2.Tasks
{
    [Task("Import Direct Fulfilment Order Scenario Requests", "Workflow")]
    public class ImportDirectFulfilmentOrderScenarioRequests : BaseDirectFulfilmentImportTask<OrderScenarioRequest>
    {
        public ImportDirectFulfilmentOrderScenarioRequests() : base("direct_fulfilment_order_scenario_requests")
        {
            Name = "Import Direct Fulfilment Order Scenario Requests";
        }

        protected override TransactionIdPayload ImportRecord(OrderScenarioRequest record)
        {
            var generateOrderScenarioRequest = new GenerateOrderScenarioRequest
            {
                Orders = new List<OrderScenarioRequest>()
                {
                    record
                }
            };

            return Client.DirectFulfillmentSandbox.GenerateOrderScenarios(generateOrderScenarioRequest);
        }

        protected override ITransaction GetTransactionStatus(string transactionId)
        {
            try
            {
                var response = Client.DirectFulfillmentSandbox.GetOrderScenarios(transactionId);
                // The status is taken straight from the response's _TransactionStatus member, with
                // no further checks here.
                return response._TransactionStatus;
            }
            catch (Exception ex)
            {
                // It seems that the get API throws this error if the transaction status
                // is 'processing' rather than returning a status of 'processing'
                if (ex.Message.Contains("ResourceNotFound"))
                    return new Transaction
                    {
                        TransactionId = transactionId,
                        Status = TransactionStatusEnum.Processing
                    };

                // Any other failure is rethrown unchanged to the caller.
                throw;
            }
        }

        protected override OrderScenarioRequest GetSuccessData( TransactionInfo<OrderScenarioRequest> transaction, ITransaction transactionStatus )
        {
            // The submitted record is updated in place and returned, so its other fields stay as
            // they were sent.
            var result = transaction.Data;
            var info = transactionStatus as Transaction;

            result.TestCaseData = info.TestCaseData;

            return result;
        }
    }
}
