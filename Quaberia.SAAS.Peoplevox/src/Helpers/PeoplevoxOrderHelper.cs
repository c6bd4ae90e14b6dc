/*
 * Deletes order lines held remotely that are not among an order's new lines. The existing lines
 * for all given orders are fetched in batches of 100 order numbers and collected into one list.
 * For each order, the lines whose Line and ItemCode pair has no counterpart among its new lines
 * are gathered. Those lines are then sent in delete requests of pageSize lines each. Failures are
 * not thrown: they are appended to each affected item's Errors list and reported through the log.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaberia.Core.Interfaces;
using Quaberia.SAAS.Peoplevox.Objects;

namespace Quaberia.SAAS.Peoplevox.Helpers
{
    public static class PeoplevoxOrderHelper
    {
        /// <summary>
        /// salesOrder picks both the order-number field and the template, so true gives
        /// SalesOrderNumber and "Sales order items". pageNumber only labels the delete requests and
        /// log messages.
        /// </summary>
        public static void RemoveOrderItems<Order, Item>(PeoplevoxConnection connection, int pageNumber, int pageSize, IEnumerable<Order> orders, Func<Order, List<Item>> newOrderItems, bool salesOrder, IProgress progress, ILog log) where Order : BaseOrder, new() where Item : OrderItem, new()
        {
            var itemFilterField = string.Format("{0}OrderNumber", salesOrder ? "Sales" : "Purchase");
            var template = salesOrder ? "Sales order items" : "Purchase order items";
            var itemsPerPage = 100;
            var csvItems = new List<Item>();
            var totalOrderItemCount = 0;
            var orderNumberList = orders.Select(o => o.GetOrderNumber()).ToList();

            // Here the counter tracks how many order numbers have been used, not items. For
            // example, 250 orders give fetches of 100, 100 and 50 numbers. No orders means no
            // fetch and no deletes.
            while(totalOrderItemCount < orderNumberList.Count)
            {
                var orderNumbersList = orderNumberList.Skip(totalOrderItemCount).Take(itemsPerPage).ToList();
                // Builds an OR chain such as SalesOrderNumber.Equals("A") OR
                // SalesOrderNumber.Equals("B"), with one term per order number in the batch.
                var searchClause = string.Format("{0}.Equals(\"{1}\")", itemFilterField, orderNumbersList[0]);

                for(var i = 1; i < orderNumbersList.Count; i++)
                {
                    searchClause += string.Format(" OR {0}.Equals(\"{1}\")", itemFilterField, orderNumbersList[i]);
                }

                csvItems.AddRange(PeoplevoxApiHelper.GetPeoplevoxSubClassData<Item, List<Item>>(connection, "", itemsPerPage, searchClause, template, 1, progress, log, false));

                totalOrderItemCount += orderNumbersList.Count;
            }
                        
            if (csvItems != null && csvItems.Count > 0)
            {
                // Find existing items that are no longer on the orders
                var orderItems = new List<Item>();
                foreach (var order in orders)
                {
                    var orderNewItems = newOrderItems(order);
                    var existingOrderItems = csvItems.Where(eoi => eoi.GetOrderNumber().Equals(order.GetOrderNumber())).ToList();
                    // An existing line is kept for deletion only when no non-null new line has
                    // both the same Line and the same ItemCode. A line whose ItemCode changed on
                    // the same Line number is therefore deleted.
                    orderItems.AddRange(existingOrderItems.Where(oei => !orderNewItems.Any(oni => oni != null && oni.Line.Equals(oei.Line) && oni.ItemCode.Equals(oei.ItemCode))).ToList());
                }

                // Delete items
                var deletePageNumber = 0;
                // The counter is reset and reused as the offset into orderItems for the delete
                // batches.
                totalOrderItemCount = 0;
                while (totalOrderItemCount < orderItems.Count)
                {
                    var items = orderItems.Skip(totalOrderItemCount).Take(pageSize).ToList();
           
                    if (items != null && items.Count > 0)
                    {
                        // deletePageNumber counts from 1 and, with pageNumber, names the request:
                        // the second delete batch of page 3 is DELETE_page_3-2.
                        deletePageNumber++;

                        // Starts from an empty response, so the status check below still runs when
                        // the save throws.
                        var deleteItemsResponse = new PVXService.IntegrationResponse();
                        
                        try
                        {
                            var deleteItemsRequest = new PVXService.SaveRequest()
                            {
                                Action = 2, // Delete
                                CsvData = new PeoplevoxSerializeHelper().DeserializeRecordsToCsv(items.ToList()),
                                TemplateName = template
                            };

                            deleteItemsResponse = connection.Client.SaveData(connection.Credentials, deleteItemsRequest, string.Format("DELETE_page_{0}-{1}", pageNumber, deletePageNumber));
                        }
                        catch (Exception ex)
                        {
                            log.Error(string.Format("An error occurred while removing page {0}-{1} of {2} to Peoplevox, affecting {3} records", pageNumber, deletePageNumber, template, items.Count()), ex);

                            foreach (var item in items)
                            {
                                item.Errors.Add(ex.Message);
                            }
                        }

                        // Go through items and check for errors in response
                        if (deleteItemsResponse != null)
                        {
                            if (deleteItemsResponse.Statuses != null && deleteItemsResponse.Statuses.Any())
                            {
                                for (var i = 0; i < items.Count; i++)
                                {
                                    var item = items.ElementAt(i);

                                    // Statuses are matched to items by LineNo, counting from 1,
                                    // which is the item's position in this batch's CSV. The batch
                                    // order must therefore match the CSV row order.
                                    var itemResponse = deleteItemsResponse.Statuses.FirstOrDefault(s => s.LineNo == i + 1);

                                    if (itemResponse != null)
                                    {
                                        if (itemResponse.Status != PVXService.IntegrationResponseStatuses.Success)
                                        {
                                            var error = string.Format("Quaberia has received the following response from the Peoplevox API: {0}", itemResponse.Details);
                                            item.Errors.Add(error);
                                        }
                                    }
                                    else
                                    {
                                        log.Debug(string.Format("Quaberia did not receive a status from the Peoplevox API for the record at line {0} on page {1}-{2} during the upload of {3}", i + 1, pageNumber, deletePageNumber, template));
                                    }
                                }
                            }
                            else if (deleteItemsResponse.ResponseId != 0)
                            {
                                foreach(var item in items)
                                {
                                    var error = string.Format("The Peoplevox API has given Quaberia the following response: {0}", deleteItemsResponse.Detail);
                                    item.Errors.Add(error);
                                }
                            }
                        }
                    }

                    // Advances the offset by the batch size so the next pass takes the following
                    // pageSize items.
                    totalOrderItemCount += items.Count;
                }
            }
        }
    }
}
