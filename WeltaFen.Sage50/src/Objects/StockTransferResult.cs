using System;
using System.Collections.Generic;
using System.Linq;
using WeltaFen.Objects;

namespace WeltaFen.Sage50.Objects
{
    /// <summary>
    /// The outcome of a stock transfer (building an assembly from its components): the stock
    /// movements it made, each with whether it was posted (Item2) and whether its reversal was
    /// posted (Item3), and the errors met.
    /// </summary>
    public class StockTransferResult
    {
        public StockTransferResultEnum Result { get; set; }

        public List<string> Errors { get; } = new List<string>();

        public List<(StockTransaction, bool?, bool?)> StockTransactions { get; } = new List<(StockTransaction, bool?, bool?)>();

        public StockTransferResult AddError(string error)
        {
            Errors.Add(error);
            return this;
        }

        /// <summary>
        /// Adds a movement out of a component's stock into the assembly parentSku.
        /// </summary>
        public void AddMovementOut(string productCode, DateTime? date, string parentSku, double qty)
        {
            StockTransactions.Add((new StockTransaction
            {
                StockTransactionType = StockTransactionType.MovementOut,
                StockCode = productCode,
                StockTransactionDate = date,
                Reference = parentSku,
                Qty = qty
            }, null, null));
        }

        public IEnumerable<Error> GetErrors(string name)
        {
            return Errors.Select(e => new Error(name, e));
        }
    }

    /// <summary>
    /// The outcome of allocating a payment against a transaction, with its message.
    /// </summary>
    public class TransactionAllocationResult
    {
        public TransactionAllocationResultEnum Result { get; set; }

        public string Message { get; set; }
    }
}
