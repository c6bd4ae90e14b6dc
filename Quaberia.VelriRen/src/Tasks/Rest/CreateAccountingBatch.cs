/*
 * For each imported Batch, creates an accounting batch from a set of gl record ids and reports
 * what the batch contained. ProcessRecord collects the ids from either the GLRecIds list or the
 * comma-separated GLRecId text. CreateBatch posts them under a batch identifier, which it chooses
 * itself when none is given. The returned export is either turned into logged field errors or
 * flattened into BatchItemResults entries for invoices, purchase details, adjustments, transfers
 * and expenses.
 */
using System.Linq;
using System;
using System.ComponentModel;
using System.Text.RegularExpressions;
using Quaberia.VelriRen.Objects.Rest;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using System.Collections.Generic;
using Quaberia.VelriRen.RestApiClient;

namespace Quaberia.VelriRen.Tasks.Rest
{
    [Serializable]
    [Task("Create Accounting Batch", "Workflow")]
    [HelpLink("velriren/import-accounting-batches.html")]
    public class CreateAccountingBatch : BaseVelriRenRestImport<Batch>
    {
        /// <summary>
        /// Captures item, source and destination from transfer memos, so "Transfer of Widget from
        /// Main to Store" gives Widget, Main and Store.
        /// </summary>
        private Regex _inventoryTransferDescriptionRegex = new Regex(".* of (.*) from (.*\\.*) to (.*\\.*)");

        public CreateAccountingBatch()
        {
            Name = "Create Accounting Batch";
        }

        protected override bool ProcessRecord(Batch record, ref Batch result)
        {
            // result is the same object as record, so identifier changes and BatchItemResults
            // added to record also appear in result.
            result = record;
            string batchIdentifier = record.BatchIdentifier;

            // build a list of glRecIds that we need to send to CW.
            var glRecIds = new List<int>();

            // user has provided glRecIds in a list of ints
            if (record?.GLRecIds?.Count() > 0)
            {
                // The list takes precedence; GLRecId text is ignored when both are given.
                glRecIds.AddRange(record.GLRecIds);

                // if this is not set, then this item will fail validation.
                record.GLRecId = null;
            }
            else if (!string.IsNullOrEmpty(record.GLRecId))
            {
                // the user has provided a string of id's these might not be valid ints.
                var invalidValues = new List<string>();

                // Entries that are empty after trimming are skipped, and int.TryParse allows
                // surrounding spaces. So "1, 2,,x" yields 1 and 2 and reports x as invalid.
                foreach (var glRecIdString in record.GLRecId.Split(',').Where(t => !string.IsNullOrEmpty(t.Trim())))
                {
                    if (int.TryParse(glRecIdString, out int glRecId))
                    {
                        glRecIds.Add(glRecId);
                    }
                    else
                    {
                        invalidValues.Add(glRecIdString);
                    }
                }

                // Any invalid entry fails the whole record before a request is sent.
                if (invalidValues.Count > 0)
                {
                    LogError(record, "The following values provided as glRecIds were invalid '" + string.Join(", ", invalidValues) + "'. Please ensure that all values provided are whole numbers.", "Validation");
                    return false;
                }
            }
            else
            {
                LogError(record, "You must specify the glRecIds that you would like to be created in the VelriRen batch.", "Validation");
                return false;
            }

            // batchIdentifier is passed by ref because CreateBatch fills it in when it is empty.
            var response = CreateBatch(ref batchIdentifier, glRecIds.ToArray());

            // write the batch id back out because it may have been changed.
            record.BatchIdentifier = result.BatchIdentifier = batchIdentifier;

            // the response will only have a code if the call failed (ie validation failure).
            if (!string.IsNullOrEmpty(response?.error?.code))
            {
                // Every error is logged before returning false. Messages for processedRecordIds
                // are reworded to the glRecIds name this task exposes, so "Invalid ids" becomes
                // "Invalid glRecIds".
                foreach (var error in response?.error?.errors)
                {
                    if (error.field.Equals("processedRecordIds"))
                    {
                        LogError(record, error.message.Replace("ids", "glRecIds").Replace("Ids", "glRecIds"), "Error");
                    }
                    else if (error.field.Equals("batchIdentifier") && error.message.Equals("A record with this name already exists."))
                    {
                        // The service's duplicate-name message is replaced with one that names the
                        // identifier that was sent.
                        LogError(record, $"The batchIdentifier '{record.BatchIdentifier}' has already been used on VelriRen, please specify a unique value.", "Error");
                    }
                    else
                    {
                        LogError(record, error.message, "Error");
                    }
                }

                return false;
            }

            // Each invoice transaction gives one entry, described by its document number.
            foreach (var invoice in response?.transactions)
            {
                record.BatchItemResults.Add(new BatchItemResult
                {
                    Type = "Invoice",
                    Description = invoice.documentNumber
                });
            }

            foreach (var purchaseOrder in response?.purchaseTransactions)
            {
                foreach (var detail in purchaseOrder?.purchaseDetail)
                {
                    // Details with glTypeId "PF" are reported as freight for the order. All other
                    // details are reported as products, named by packing slip and item identifier.
                    if(detail.glTypeId == "PF")
                    {
                        record.BatchItemResults.Add(new BatchItemResult
                        {
                            Type = "Purchase Order",
                            Description = "Purchase Order Freight: " + purchaseOrder?.documentNumber
                        });
                    }
                    else
                    {
                        record.BatchItemResults.Add(new BatchItemResult
                        {
                            Type = "Purchase Order Product",
                            Description = "Packing Slip " + purchaseOrder?.packingSlip + " - " + detail?.item?.identifier
                        });
                    }
                }
            }

            foreach (var adjustmentTransaction in response?.adjustmentTransactions)
            {
                // One entry is added per detail, but its text uses only transaction fields. A
                // transaction with three details therefore gives three identical entries.
                foreach (var detail in adjustmentTransaction?.adjustmentDetail)
                {
                    // Text after the first hyphen is used, so "ADJ-Stock count" gives "memo: Stock
                    // count - ADJ-Stock count". Without a hyphen the whole description is used.
                    var posisition = adjustmentTransaction.adjustmentDescription.IndexOf('-');
                    var description = adjustmentTransaction.adjustmentDescription;
                    if (posisition > -1)
                        description = adjustmentTransaction.adjustmentDescription.Substring(posisition + 1);

                    record.BatchItemResults.Add(new BatchItemResult
                    {
                        Type = "Inventory Adjustment",
                        Description = adjustmentTransaction.memo + ": " + description + " - " + adjustmentTransaction.adjustmentDescription
                    });
                }
            }

            foreach (var inventoryTransfer in response?.inventoryTransfers)
            {
                var matches = _inventoryTransferDescriptionRegex.Match(inventoryTransfer.memo);
                var memoResult = inventoryTransfer.memo;
                // Memos that don't match the pattern are kept as they are; a matching memo is
                // rewritten as "Widget - Main > Store".
                if (matches != null && matches.Success && matches.Groups.Count == 4)
                {
                    memoResult = $"{matches.Groups[1]} - {matches.Groups[2]} > {matches.Groups[3]}";
                }

                record.BatchItemResults.Add(new BatchItemResult
                {
                    Type = "Inventory Transfer",
                    Description = memoResult
                });
            }

            foreach (var expense in response?.expenses)
            {
                record.BatchItemResults.Add(new BatchItemResult
                {
                    Type = "Expense",
                    Description = $"{expense.member.identifier} - {expense.description} - {expense.documentDate}"
                });
            }
            return true;
        }

        private GLExport CreateBatch(ref string glIdentifier, params int[] processedRecordIds)
        {
            // try finding id in workflow to replace.
            if (string.IsNullOrEmpty(glIdentifier))
            {
                // An empty identifier is taken from the workflow's BATCH_ID variable. If that is
                // also empty, the current local time is used as 14 digits in yyyyMMddHHmmss form.
                glIdentifier = Parent.Variables.Search(Consts.BATCH_ID);
                if (string.IsNullOrEmpty(glIdentifier))
                {
                    glIdentifier = DateTime.Now.ToString("yyyyMMddHHmmss");
                }
            }

            // All three export flags are set on every request.
            var request = new CreateAccountingBatchRequest
            {
                batchIdentifier = glIdentifier,
                processedRecordIds = new List<int>(processedRecordIds),
                exportExpensesFlag = true,
                exportInvoicesFlag = true,
                exportProductsFlag = true
            };

            var response = Client.PostSimple<CreateAccountingBatchRequest, Objects.Rest.GLExport>(Client.GetResource(typeof(CreateAccountingBatchRequest)), request);

            return response;
        }

        protected override string GetFriendlyIdentifierFromRecord(Batch record)
        {
            // The identifier wins over the ids; a record with neither gives an empty string.
            if (!string.IsNullOrEmpty(record.BatchIdentifier))
            {
                return $"Batch with identifier '{record.BatchIdentifier}'";
            }
            else if (record?.GLRecIds?.Count() > 0)
            {
                // Joins the ids with ", ", so [3, 7] gives "Batch items with glRecIds 3, 7".
                return $"Batch items with glRecIds " + record?.GLRecIds?.Select(i => i.ToString()).Aggregate(string.Empty, (results, nextResult) => results + (!string.IsNullOrEmpty(results) ? ", " : string.Empty) + nextResult);
            }
            else if (!string.IsNullOrEmpty(record.GLRecId))
            {
                return $"Batch with glRecIds '{record.GLRecId}'";
            }
            else
            {
                return string.Empty;
            }
        }
    }
}
