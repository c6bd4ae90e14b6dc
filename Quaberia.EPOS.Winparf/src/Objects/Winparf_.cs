/*
 * Model types that turn one semicolon-delimited Winparf record each into an object with named
 * string properties, read by fixed column position. BaseTransaction splits and trims the record
 * into Columns. BaseFinancialTransaction further splits column 1 on hyphens into UniqueIds, from
 * which sales lines and payments take their date, store and sequence. Each concrete record
 * constructor assigns its fields from fixed indexes, so a record with too few columns throws and
 * the caller records it as a parse error. Winparf is the root that holds one list per record kind
 * plus the parse errors, and reports their totals.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quaberia.EPOS.Winparf.Objects
{
    /// <summary>
    /// Base for sales records, whose column 1 is a hyphen-joined key.
    /// </summary>
    public abstract class BaseFinancialTransaction : BaseTransaction
    {
        public DateTime TransactionDate { get; set; }

        public string UniqueId { get; set; }

        public string StoreId { get; set; }

        public string SequenceNumber { get; set; }

        /// <summary>
        /// Parts of column 1 in order: a yyyyMMdd date, the store, then the sequence; for example,
        /// "D-S-N" gives [D, S, N]. Index 2 exists only if the key has at least three parts.
        /// </summary>
        internal List<string> UniqueIds { get; set; }

        public BaseFinancialTransaction()
        {
            UniqueIds = new List<string>();
        }

        public BaseFinancialTransaction(string record)
            : base(record)
        {
            // Runs after the base constructor, so Columns is already filled; a record with a
            // single column makes Columns[1] throw.
            UniqueIds = SplitRecord(Columns[1], '-');
        }
    }

    /// <summary>
    /// Shared fields of stock movement records; each subclass sets them from its own column
    /// positions, since the layouts differ.
    /// </summary>
    public abstract class BaseStockTransaction : BaseTransaction
    {
        public DateTime TransactionDate { get; set; }

        public string WarehouseFrom { get; set; }

        public string WINPARFItemId { get; set; }

        public string StockCode { get; set; }

        public string Quantity { get; set; }

        public string WINPARFUser { get; set; }
        
        public BaseStockTransaction()
        { }

        public BaseStockTransaction(string record)
            : base(record)
        { }
    }

    public abstract class BaseTransaction
    {
        public string Type { get; set; }

        /// <summary>
        /// Trimmed fields of the record in order, with Columns[0] holding the record type.
        /// </summary>
        internal List<string> Columns { get; set; }

        public BaseTransaction()
        {
            Columns = new List<string>();
        }

        public BaseTransaction(string record)
        {
            Columns = SplitRecord(record);
        }

        public List<string> SplitRecord(string record)
        {
            return SplitRecord(record, ';');
        }

        public List<string> SplitRecord(string record, char split)
        {
            List<string> rtnVal = new List<string>();
            // Every piece is trimmed and empty pieces are kept, so positions stay fixed: "AD; x ;"
            // gives ["AD", "x", ""].
            record.Split(split).ToList().ForEach(s => { rtnVal.Add(s.Trim()); });

            return rtnVal;
        }

        public DateTime BuildDate(string date, string time)
        {
            // Parses the date as exact yyyyMMdd with the current culture and returns that day at
            // midnight; the time argument does not affect the result. A date in any other form
            // throws FormatException.
            DateTime value = DateTime.ParseExact(date, "yyyyMMdd", null);
            
            return new DateTime(value.Year, value.Month, value.Day, 0, 0, 0);
        } 
    }

    /// <summary>
    /// One input line that could not be parsed, together with the exception message.
    /// </summary>
    public class ParseError
    {
        public string Line { get; set; }
        public string Error { get; set; }

        public ParseError()
        { }

        public ParseError(string line, string error)
        {
            Line = line;
            Error = error;
        }
    }

    public class SalesHeader : BaseFinancialTransaction
    {
        public string SalesPersonId { get; set; }

        public string CustomerId { get; set; }

        public string OrderTotal { get; set; }

        public List<SalesLine> SalesLines { get; set; }

        /// <summary>
        /// This constructor leaves SalesLines null; only the record constructor creates the list
        /// that sales lines are added to.
        /// </summary>
        public SalesHeader()
        { }

        public SalesHeader(string record)
            : base(record)
        {
            Type = Columns[0];
            UniqueId = Columns[1];
            // The header date comes from columns 2 and 3, but the store comes from the second part
            // of the key in column 1, and the sequence comes from column 6 rather than from the
            // key.
            TransactionDate = BuildDate(Columns[2], Columns[3]);
            StoreId = UniqueIds[1];
            SalesPersonId = Columns[4];
            CustomerId = Columns[5];
            SequenceNumber = Columns[6];
            OrderTotal = Columns[7];
            SalesLines = new List<SalesLine>();
        }
    }

    public class SalesLine : BaseFinancialTransaction
    {
        public string WINPARFItemId { get; set; }

        public string StockCode { get; set; }

        public string Quantity { get; set; }

        public string GrossUnitPrice { get; set; }

        public string NetUnitPrice { get; set; }

        public string VATCode { get; set; }

        public SalesLine()
        { }

        public SalesLine(string record)
            : base(record)
        {
            Type = Columns[0];
            UniqueId = Columns[1];
            // Date, store and sequence all come from the key, so a line key needs at least three
            // hyphen-separated parts with a yyyyMMdd first part.
            TransactionDate = BuildDate(UniqueIds[0], "0000");
            StoreId = UniqueIds[1];
            SequenceNumber = UniqueIds[2];
            StockCode = Columns[3];
            Quantity = Columns[4];
            GrossUnitPrice = Columns[5];
            NetUnitPrice = Columns[6];
            VATCode = Columns[7];
        }
    }

    public class SalesPayment : BaseFinancialTransaction
    {
        public string PaymentType { get; set; }

        public string Amount { get; set; }

        public string Currency { get; set; }

        public string AmountInBase { get; set; }

        public string Reference { get; set; }

        public SalesPayment()
        { }

        public SalesPayment(string record)
            : base(record)
        {
            Type = Columns[0];
            UniqueId = Columns[1];
            // Uses the same key layout as sales lines; payment fields start at column 2 because
            // column 1 is the key.
            TransactionDate = BuildDate(UniqueIds[0], "0000");
            StoreId = UniqueIds[1];
            SequenceNumber = UniqueIds[2];
            PaymentType = Columns[2];
            Amount = Columns[3];
            Currency = Columns[4];
            AmountInBase = Columns[5];
            Reference = Columns[6];
        }
    }

    public class StockAdjustment : BaseStockTransaction
    {
        public string AdjustmentReasonCode { get; set; }

        public string AdjustmentReasonName { get; set; }

        public StockAdjustment()
        { }

        /// <summary>
        /// Expected layout is type, date, time, warehouse, item id, stock code, quantity, user,
        /// reason code and reason name, so at least ten columns are needed.
        /// </summary>
        public StockAdjustment(string record)
            : base(record)
        {
            Type = Columns[0];
            TransactionDate = BuildDate(Columns[1], Columns[2]);
            WarehouseFrom = Columns[3];
            WINPARFItemId = Columns[4];
            StockCode = Columns[5];
            Quantity = Columns[6];
            WINPARFUser = Columns[7];
            AdjustmentReasonCode = Columns[8];
            AdjustmentReasonName = Columns[9];
        }
    }

    public class StockArticle : BaseTransaction
    {
        public string StockCode { get; set; }

        public List<StockLocation> StockLocations { get; set; }

        public StockArticle()
        {
            StockLocations = new List<StockLocation>();
        }

        public StockArticle(string record)
            : base(record)
        {
            Type = Columns[0];
            // Only the type and column 7 are read; the other columns stay in Columns only.
            StockCode = Columns[7];
            StockLocations = new List<StockLocation>();
        }
    }

    public class StockLocation : BaseTransaction
    {
        public string StoreId { get; set; }

        public string Quantity { get; set; }

        public StockLocation()
        { }

        public StockLocation(string record)
            : base(record)
        {
            Type = Columns[0];
            StoreId = Columns[4];
            Quantity = Columns[5];
        }
    }

    public class StockTake : BaseStockTransaction
    {
        public string CountedStock { get; set; }

        public string PreviousStock { get; set; }

        public StockTake()
        { }

        /// <summary>
        /// Follows the adjustment layout up to the stock code, then has counted and previous stock
        /// before the user, so at least nine columns are needed.
        /// </summary>
        public StockTake(string record)
            : base(record)
        {
            Type = Columns[0];
            TransactionDate = BuildDate(Columns[1], Columns[2]);
            WarehouseFrom = Columns[3];
            WINPARFItemId = Columns[4];
            StockCode = Columns[5];
            CountedStock = Columns[6];
            PreviousStock = Columns[7];
            WINPARFUser = Columns[8];
        }
    }

    public class StockTransfer : BaseStockTransaction
    {
        public string WarehouseTo { get; set; }

        public StockTransfer()
        { }

        /// <summary>
        /// Differs from adjustments by carrying a destination warehouse at column 4, which shifts
        /// item id, stock code, quantity and user one place to the right.
        /// </summary>
        public StockTransfer(string record)
            : base(record)
        {
            Type = Columns[0];
            TransactionDate = BuildDate(Columns[1], Columns[2]);
            WarehouseFrom = Columns[3];
            WarehouseTo = Columns[4];
            WINPARFItemId = Columns[5];
            StockCode = Columns[6];
            Quantity = Columns[7];
            WINPARFUser = Columns[8];
        }
    }

    /// <summary>
    /// Root object serialized by ConvertToXml; every list starts empty, so records can be added
    /// without null checks.
    /// </summary>
    public class Winparf
    {
        public List<StockAdjustment> StockAdjustments { get; set; }

        public List<StockTransfer> StockTransfers { get; set; }

        public List<StockTake> StockTakes { get; set; }

        public List<SalesPayment> SalesPayments { get; set; }

        public List<SalesHeader> SalesHeaders { get; set; }

        public List<StockArticle> StockArticles { get; set; }

        public List<ParseError> ParseErrors { get; set; }

        public Winparf()
        {
            StockAdjustments = new List<StockAdjustment>();
            StockTransfers = new List<StockTransfer>();
            StockTakes = new List<StockTake>();
            SalesPayments = new List<SalesPayment>();
            SalesHeaders = new List<SalesHeader>();
            StockArticles = new List<StockArticle>();
            ParseErrors = new List<ParseError>();
        }

        /// <summary>
        /// Number of top-level records; sales lines, stock locations and parse errors are not
        /// included. For example, 2 headers with 5 lines each plus 1 article gives 3.
        /// </summary>
        public int Count
        {
            get
            {
                return StockAdjustments.Count + StockTransfers.Count + StockTakes.Count + SalesPayments.Count + SalesHeaders.Count + StockArticles.Count;
            }
        }

        public int ErrorCount
        {
            get
            {
                return ParseErrors.Count;
            }
        }
    }
}
