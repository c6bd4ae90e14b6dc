/*
 * Workflow task that sets stock levels in Visualsoft one record at a time. Each record needs a
 * PRODUCT_REFERENCE and a QUANTITY before Client.SetStock is called. A response with any errors
 * marks that record failed, while warnings are only logged. Progress is updated after every
 * record, and cancellation stops the loop before the next one.
 */
using System.Collections.Generic;
using Quaberia.Core.Attributes;
using TaskType = Quaberia.Core.Consts.TaskType;
using Quaberia.Ecommerce.Visualsoft.Interfaces;
using Quaberia.Ecommerce.Visualsoft.Objects;
using Error = Quaberia.Ecommerce.Visualsoft.Client.Error;
using Warning = Quaberia.Ecommerce.Visualsoft.Client.Warning;

namespace Quaberia.Ecommerce.Visualsoft.Tasks
{
    [Task("Import Stock Levels", TaskType.Workflow)]
    [HelpLink("https://help.example/workflow/documentation/visualsoft/import-stock-levels.html")]
    public class ImportStockLevels : BaseVisualsoftImportTask<StockLevelList, StockLevel>
    {
        public ImportStockLevels()
            : base("stock_levels")
        {
            Name = "Import Stock Levels";
        }

        protected override void ProcessRecords(List<StockLevel> records)
        {
            // A double, so the progress division is not integer division.
            double recordsCompleted = 0.0;
            foreach (StockLevel stockLevel in records)
            {
                // Records left after the break are added to neither SuccessRecords nor
                // FailRecords.
                if (Parent.Progress.Cancelled)
                {
                    break;
                }

                if (string.IsNullOrEmpty(stockLevel.PRODUCT_REFERENCE))
                {
                    LogError(stockLevel, "PRODUCT_REFERENCE is required to update the stock level");
                    FailRecords.Add(stockLevel);
                }
                else if (!stockLevel.QUANTITY.HasValue)
                {
                    LogError(stockLevel, "QUANTITY is required to update the stock level");
                    FailRecords.Add(stockLevel);
                }
                else
                {
                    var stockLevelResponse = Client.SetStock(stockLevel.PRODUCT_REFERENCE, stockLevel.QUANTITY.Value);
                    if (stockLevelResponse.Warnings != null)
                    {
                        foreach (Warning warning in stockLevelResponse.Warnings)
                        {
                            Parent.Log.Warning(warning.Message);
                        }
                    }

                    // Errors mark the record failed; warnings alone leave it successful.
                    if (stockLevelResponse.Errors != null && stockLevelResponse.Errors.Count > 0)
                    {
                        foreach (Error error in stockLevelResponse.Errors)
                        {
                            // Logged against the record through LogError, not the parent log as
                            // warnings are.
                            LogError(stockLevel, error.Message);
                        }

                        FailRecords.Add(stockLevel);
                    }
                    else
                    {
                        SuccessRecords.Add(stockLevel);
                    }
                }

                // Failed records are counted too, so progress reaches the full share of InCount.
                recordsCompleted++;

                // With InCount 4, after three records this gives 3 / 4 * 100 = 75.
                Parent.Progress.Update((int)((recordsCompleted / InCount) * 100.0));
            }
        }

        /// <summary>
        /// Gives "stock level for REF"; without a reference, the base identifier is used.
        /// </summary>
        protected override string GetFriendlyRecordIdentifier(StockLevel record)
        {
            if (!string.IsNullOrEmpty(record.PRODUCT_REFERENCE))
            {
                return $"stock level for {record.PRODUCT_REFERENCE}";
            }

            return base.GetFriendlyRecordIdentifier(record);
        }
    }
}
