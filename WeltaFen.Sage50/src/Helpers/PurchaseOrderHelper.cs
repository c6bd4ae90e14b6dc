/*
 * Checks purchase-order item nominal codes and fetches a POP order record from Sage by its order
 * number.
 */
using System;
using System.Collections.Generic;
using SageDataObject120;
using WeltaFen.Objects;
using Exception = System.Exception;

namespace WeltaFen.Sage50.Helpers
{
    public static class PurchaseOrderHelper
    {
        public static List<Error> ValidatePurchaseOrder(WorkSpace workspace, PurchaseOrder purchaseOrder)
        {
            var validationErrors = new List<Error>();
            
            // Items with Sku "M" skip the nominal check; every other invalid code adds one Error,
            // so an empty list means the order passed.
            foreach (Item item in purchaseOrder.PurchaseOrderItems)
            {
                if (item.Sku != "M" && !GeneralHelper.IsValidNominal(workspace, item.NominalCode, out var message, false))
                {
                    validationErrors.Add(new Error("Nominal Codes", $"The item with Sku {item.Sku} has an invalid nominal code: {message}"));
                }
            }
            
            return validationErrors;
        }
        
        public static PopRecord GetPopRecordByOrderNumber(WorkSpace workspace, object orderNumber)
        {
            PopRecord order = null;

            // A non-numeric order number returns null without touching the workspace; for example,
            // "1042" parses to 1042, is written to ORDER_NUMBER, and Find then searches on it.
            if (int.TryParse(orderNumber.ToString(), out var invoiceNumber))
            {
                order = (PopRecord) workspace.CreateObject("PopRecord");
                FieldHelper.SetField(order.Fields, "ORDER_NUMBER", invoiceNumber);

                if (!order.Find(false))
                {
                    order = null;
                }
            }

            return order;
        }
    }
}
