/*
 * Exports Sage 50 price data over ODBC into a serialized Company document written to the
 * configured output file. RunInternal opens the output and connects. It then runs one shared SQL
 * template three times, for price lists, customer special prices and supplier special prices, each
 * through ExportPrices. ExportPrices groups the result rows into PriceList objects via
 * ReadPriceList and fills each one with Price objects from ReadPrice. ReadPrice can hand off to
 * RecalculatePrice, which rebuilds the stored price from the stock record's prices and the
 * rounding settings. RunInternal sets _progress, _log and _majorVersion before any helper runs,
 * and the helpers rely on them.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.Odbc;
using System.Data.SqlClient;
using System.IO;
using System.Xml.Serialization;
using WeltaFen.Objects;
using WeltaFen.Sage50.Helpers;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Common.Serialization;

namespace WeltaFen.Sage50
{
    [Serializable]
    [Task("Export Price Lists", "Workflow")]
    [HelpLink("sage-50-uk/export-price-lists.html")]
    public class ExportPriceLists : BaseOdbcSage50Task
    {
        #region Input Variables

        [Category("File Settings")]
        [DisplayName("Output File")]
        [Description("File to export to.")]
        public QuaberiaObject OutputFile { get; set; }

        /// <summary>
        /// When false, each query is restricted to rows whose RECORD_MODIFY_DATE is on or after the
        /// task's LastRan time.
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Export All")]
        [Description("If all records should be exported or not.")]
        public bool ExportAll { get; set; }

        /// <summary>
        /// When true, the exported StoredPrice is replaced by the value worked out in
        /// RecalculatePrice instead of the value read from the PRICE table.
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Recalculate Prices")]
        [Description("Set to True if you want prices to be recalculated during the export.")]
        public bool RecalculatePrices { get; set; }

        #endregion Input Variables

        #region Private Variables

        /// <summary>
        /// Held so ExportPrices can report progress and check cancellation without passing the
        /// object through each call.
        /// </summary>
        [XmlIgnore]
        private IProgress _progress;
        /// <summary>
        /// Used by the row readers, which log their own exceptions instead of rethrowing them.
        /// </summary>
        [XmlIgnore]
        private ILog _log;
        /// <summary>
        /// Read from Company.MajorVersion after connecting; ReadPrice only reads PRICE_ID when this
        /// is above 15.
        /// </summary>
        [XmlIgnore]
        private int _majorVersion;

        #endregion Private Variables

        #region Constructors

        /// <summary>
        /// Defaults to an output file named sage_50_export_price_lists.xml, an export of records
        /// modified since the last run, and stored prices taken as read.
        /// </summary>
        public ExportPriceLists()
        {
            Name = "Export Price Lists";

            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, string.Format("sage_50_export_{0}.xml", "price_lists"));
            ExportAll = false;
            RecalculatePrices = false;
        }

        #endregion Constructors

        #region BaseTask Implementation

        /// <summary>
        /// The Company built here starts empty and collects price lists from all three queries.
        /// </summary>
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);

            _progress = progress;
            _log = log;

            var company = new Company();

            try
            {
                // The output stream is opened before connecting, so a file that cannot be opened
                // fails the task through the catch below without touching the database.
                using (var outputStream = OutputFile.OpenWrite("Output File"))
                {
                    if (Connect())
                    {
                        _majorVersion = Company.MajorVersion;

                        // Placeholder {0} is the account table joined to PRICE, {1} is the column
                        // in that table matched against PRICE.PRICING_REF, and {2} is the
                        // one-character PRICE.TYPE to select. For example, the customer call
                        // yields INNER JOIN SALES_LEDGER AC ON (P.PRICING_REF = AC.ACCOUNT_REF)
                        // ... WHERE P.TYPE='S'. STOCK supplies the base prices that
                        // RecalculatePrice needs.
                        var GenQuery = "SELECT \r\n" +
                         "\t\t\t\t\t\tAC.NAME, P.PRICING_REF, C.CODE, P.TYPE, P.CALC_METHOD, P.PRICE_ID, P.STOCK_CODE, \r\n" +
                         "\t\t\t\t\t\tP.CALC_VALUE, P.STORED_PRICE, P.RECORD_MODIFY_DATE, p.ROUNDER_METHOD, \r\n" +
                         "\t\t\t\t\t\tp.ROUNDER_DIRECTION, p.ROUNDER_MULTIPLE_OF, p.ROUNDER_ADJUSTMENT,\r\n" +
                         "\t\t\t\t\t\tS.SALES_PRICE, S.AVERAGE_COST_PRICE, S.LAST_PURCHASE_PRICE\r\n" +
                         "\t\t\t\t\t\tFROM PRICE P\r\n" +
                         "\t\t\t\t\t\tINNER JOIN {0} AC ON (P.PRICING_REF = AC.{1}) \r\n" +
                         "\t\t\t\t\t\tINNER JOIN CURRENCY C ON (C.NUMBER = AC.CURRENCY) \r\n" +
                         "\t\t\t\t\t\tINNER JOIN STOCK S ON (S.STOCK_CODE = P.STOCK_CODE)\r\n" +
                         "\t\t\t\t\t\tWHERE P.TYPE='{2}'";

                        // Price List.
                        ExportPrices(company, "price list", string.Format(GenQuery, "PRICE_LIST", "PRICING_REF", "P"));

                        // Customer Special Prices
                        ExportPrices(company, "customer special", string.Format(GenQuery, "SALES_LEDGER", "ACCOUNT_REF", "S"));

                        // Supplier Special Prices
                        ExportPrices(company, "supplier special", string.Format(GenQuery, "PURCHASE_LEDGER", "ACCOUNT_REF", "U"));

                        LastResult = ResultCode.Success;
                        // InCount counts price lists across all three queries, not individual
                        // prices.
                        InCount = company.PriceLists.Count;
                    }
                    else
                    {
                        LastResult = ResultCode.Fail;
                        log.Error("No connection to Sage 50");
                    }

                    // Serialization sits outside the connection check, so a failed connection
                    // still writes an empty Company document to the output file.
                    SerializeStreamHelper.Serialize<Company>(outputStream, company, null, null, null);
                    OutCount = InCount;
                }
            }
            catch (Exception e)
            {
                // Any failure, including one from opening or serializing the file, is logged and
                // marks the task failed; progress is still completed and the output file still
                // returned.
                log.Error(e);
                LastResult = ResultCode.Fail;
            }

            log.Debug(string.Format("{0} Price Lists exported to '{1}'", company.PriceLists.Count, OutputFile), LogLevelEnum.Task);
            progress.Complete();

            return OutputFile.ToTaskReturnFile();
        }

        /// <summary>
        /// Runs one price query and appends its results to company.PriceLists. Rows are grouped as
        /// they arrive: a new PriceList starts each time PRICING_REF differs from the previous
        /// row's. Rows for one reference must therefore come consecutively, and a reference that
        /// reappears later produces a second list.
        /// </summary>
        private void ExportPrices(Company company, string progressText, string query)
        {
            // Query is set on the base task just before ExecuteQuery is called, and it is replaced
            // on each of the three calls.
            Query = query;

            // The date is formatted as yyyy-MM-dd HH:mm:ss and ANDed onto the template's P.TYPE
            // condition.
            if (!ExportAll)
                Query += string.Format(" AND RECORD_MODIFY_DATE >= '{0}'", LastRan.ToString("yyyy-MM-dd HH:mm:ss"));

            var table = ExecuteQuery(_progress, _log);
            // Held as a float so the progress division below is not integer division.
            float totalRows = table.Rows.Count;
            // The count is logged before the rows are processed, so it includes rows that later
            // fail to read.
            _log.Debug(string.Format("Exported '{0}' {1} prices.", totalRows, progressText), LogLevelEnum.Task);

            // priceList is the list being filled; priorPricingRef is the reference of the last row
            // that was read into it.
            PriceList priceList = null;
            string currentPricingRef = null;
            string priorPricingRef = null;

            for (var i = 0; i < totalRows; i++)
            {
                var row = table.Rows[i];

                currentPricingRef = row.GetString("PRICING_REF");
                // The null check comes first, which keeps priorPricingRef, still null on the first
                // row, from being dereferenced.
                if ((priceList == null) || !priorPricingRef.Equals(currentPricingRef))
                {
                    // A finished list is added only when the next reference begins; the last one
                    // is added at the end of the loop instead.
                    if (priceList != null)
                        company.PriceLists.Add(priceList);

                    priceList = ReadPriceList(row);
                    // When a header fails to read, this row is skipped and priceList stays null,
                    // so the next row tries to start a list again.
                    if (priceList == null)
                        continue;
                }

                // A price that fails to read is dropped, and the list keeps the rest.
                var price = ReadPrice(row);
                if (price != null)
                    priceList.Prices.Add(price);

                priorPricingRef = currentPricingRef;

                // Closes out the final group; if cancellation breaks the loop earlier, the list in
                // progress is not added.
                if (i == (totalRows - 1) && priceList != null)
                    company.PriceLists.Add(priceList);

                // Progress runs from 0 up to (n-1)/n, so for 50 rows the last update is 98.
                _progress.Update(Convert.ToInt32(((i / totalRows) * 100.00f)));
                // Cancellation is checked after each row and ends only this query's loop;
                // RunInternal then goes on to the next query.
                if (_progress.Cancelled)
                {
                    _log.Debug("Task cancelled.", LogLevelEnum.Task);
                    LastResult = ResultCode.Cancelled;
                    break;
                }
            }
        }

        /// <summary>
        /// Builds the list header from the first row of a group. Customers and suppliers are looked
        /// up by matching PRICING_REF in the sales and purchase ledgers through
        /// GeneralHelper.GetLedgers. Any exception is logged and null is returned, which
        /// ExportPrices treats as a row to skip.
        /// </summary>
        private PriceList ReadPriceList(DataRow row)
        {
            PriceList priceList = null;

            try
            {
                priceList = new PriceList();

                priceList.Name = row.GetString("NAME");
                priceList.Reference = row.GetString("PRICING_REF");
                priceList.Currency = row.GetString("CODE");
                // The single TYPE character is cast to PriceListType by its character code.
                priceList.Type = (PriceListType)row.GetChar("TYPE");
                priceList.Customers = GeneralHelper.GetLedgers("ACCOUNT_REF", "SALES_LEDGER", "PRICING_REF", priceList.Reference, Company);
                priceList.Suppliers = GeneralHelper.GetLedgers("ACCOUNT_REF", "PURCHASE_LEDGER", "PRICING_REF", priceList.Reference, Company);
            }
            catch (Exception error)
            {
                _log.Error(error);
                priceList = null;
            }

            return priceList;
        }

        /// <summary>
        /// Maps one row to a Price. Any exception, including one thrown while recalculating, is
        /// logged and yields null, so the row is dropped.
        /// </summary>
        private Price ReadPrice(DataRow row)
        {
            Price price = null;

            try
            {
                price = new Price();

                price.DiscountType = (PriceListDiscountType)row.GetInt("CALC_METHOD");
                if (_majorVersion > 15)
                    price.ExternalReference = row.GetString("PRICE_ID");
                
                price.PriceListReference = row.GetString("PRICING_REF");
                price.Type = (PriceListType)row.GetChar("TYPE");
                price.StockCode = row.GetString("STOCK_CODE");
                price.Value = row.GetDouble("CALC_VALUE");
                // StoredPrice starts as the database value and is overwritten when
                // RecalculatePrices is on.
                price.StoredPrice = row.GetDouble("STORED_PRICE");

                if (RecalculatePrices)
                    RecalculatePrice(price, row);
            }
            catch (Exception error)
            {
                _log.Error(error);
                price = null;
            }
            
            return price;
        }

        /// <summary>
        /// Rebuilds StoredPrice from the stock prices in the row according to the discount type. A
        /// discount type outside the switch leaves priceValue at 0, so StoredPrice is written as 0.
        /// </summary>
        private void RecalculatePrice(Price price, DataRow row)
        {
            decimal priceValue = 0;

            var calcValue = row.GetDecimal("CALC_VALUE");
            var salesPrice = row.GetDecimal("SALES_PRICE");
            var lastPurchasePrice = row.GetDecimal("LAST_PURCHASE_PRICE");
            var rounderMethod = (RounderMethod)row.GetSByte("ROUNDER_METHOD");

            // Only the calculated types set adjust; Fixed and UseSalesPrice keep their value
            // unrounded.
            bool adjust = false;

            // Calculate the price.
            switch (price.DiscountType)
            {
                case PriceListDiscountType.Fixed:
                    priceValue = calcValue;
                    break;
                
                case PriceListDiscountType.UseSalesPrice:
                    priceValue = salesPrice;
                    break;
                
                case PriceListDiscountType.UseSalesPriceDiscount:
                    // Takes a percentage off the sales price: salesPrice 20.00 with CALC_VALUE 10
                    // gives 20 - 0.2 * 10 = 18.00.
                    priceValue = salesPrice - ((salesPrice / 100) * calcValue);
                    adjust = true;
                    break;
                
                case PriceListDiscountType.UseSalesPriceDiscountValue:
                    priceValue = salesPrice - calcValue;
                    adjust = true;
                    break;
                
                case PriceListDiscountType.UseCostPriceMarkup:
                    // Adds a markup to the last purchase price: 10.00 with CALC_VALUE 25 gives 10
                    // + 0.1 * 25 = 12.50.
                    priceValue = lastPurchasePrice + ((lastPurchasePrice / 100) * calcValue);
                    adjust = true;
                    break;
                
                case PriceListDiscountType.UseCostPriceMarkupValue:
                    priceValue = lastPurchasePrice + calcValue;
                    adjust = true;
                    break;
                
                case PriceListDiscountType.IncreaseSalesPrice:
                    priceValue = salesPrice + ((salesPrice / 100) * calcValue);
                    adjust = true;
                    break;
            }

            if (adjust)
            { // Round the price.
                var rounderDirection = (RounderDirection)row.GetSByte("ROUNDER_DIRECTION");
                var roundBy = (decimal)row.GetDouble("ROUNDER_MULTIPLE_OF");

                // The multiple is turned into a count of decimal places: 0.01 gives 2, 1 gives 0,
                // and 0.05 gives 1.30 truncated to 1.
                if (rounderMethod == RounderMethod.RoundByDecimalPlaces)
                {
                    // Round by Decimal Places.
                    var decimalPlaces = (int)(Math.Log10((double)roundBy) * -1);

                    switch (rounderDirection)
                    {
                        case RounderDirection.Up:
                            // With no decimal places the price is raised to the next whole number,
                            // so 12.30 becomes 13; whole numbers stay as they are.
                            if (decimalPlaces <= 0)
                            {
                                if (Math.Truncate(priceValue) < priceValue)
                                    priceValue = Math.Truncate(priceValue) + 1;
                            }
                            else
                            {
                                // Scales by 1/roundBy, rounds up to a whole step and scales back:
                                // 12.341 with 0.01 gives 1234.1, raised to 1235, then 12.35. A
                                // value already on a step is left as it is.
                                if (Math.Truncate(priceValue * (decimal)Math.Pow((double)roundBy, -1)) < (priceValue * (decimal)Math.Pow((double)roundBy, -1)))
                                    priceValue = (Math.Truncate(priceValue * (decimal)Math.Pow((double)roundBy, -1)) + 1) * roundBy;
                            }
                            
                            break;

                        case RounderDirection.ToNearest:
                            // For decimals, Math.Round by default rounds half to even, so 12.345
                            // rounded to 2 places gives 12.34.
                            priceValue = Math.Round(priceValue, decimalPlaces);
                            break;
                        
                        case RounderDirection.Never:
                            // Truncates: with no decimal places the fraction is dropped; otherwise
                            // 12.349 with 0.01 becomes 12.34.
                            if (decimalPlaces <= 0)
                                priceValue = Math.Truncate(priceValue);
                            else
                                priceValue = Math.Truncate(priceValue * (decimal)Math.Pow((double)roundBy, -1)) * roundBy;
                            
                            break;
                    }
                }
                else
                {
                    // Round by increment.
                    var roundAdjustment = row.GetDecimal("ROUNDER_ADJUSTMENT");

                    switch (rounderDirection)
                    {
                        case RounderDirection.Up:
                            // If Round-By-Multiple-of is higher than the priceValue we should round this priceValue up to the Round-By-Multiple-value.
                            if (roundBy < priceValue)
                            {
                                // Raises the price to the next multiple: 12 with a multiple of 5
                                // gives 2.4 steps, raised to 3, so 15; 15 stays 15.
                                if (Math.Truncate(priceValue / roundBy) < (priceValue / roundBy))
                                {
                                    priceValue = (Math.Truncate(priceValue / roundBy) + 1) * roundBy;
                                }
                                priceValue += roundAdjustment;
                            }
                            else
                            {
                                // A price at or below the multiple becomes the multiple itself, so
                                // 3 with a multiple of 5 gives 5.
                                priceValue = roundBy;
                                priceValue += roundAdjustment;
                            }
                            break;

                        case RounderDirection.ToNearest:
                            // if round-to-nearest returns a multiple "much higher" than the price value we should set the price to zero.
                            // If the price isn't zero-ed we would run into a situation where the price could be something like 10000.00
                            // Due to this rounding method being to the nearest multiple and the price value being much higher thus rounding to the nearest 10000.00
                            if (roundBy <= priceValue)
                            {
                                // Midpoints go away from zero here: 12.5 with a multiple of 5 is
                                // 2.5 steps, rounded to 3, giving 15; 12 gives 10.
                                priceValue = Math.Round(priceValue / roundBy, 0, MidpointRounding.AwayFromZero) * roundBy;
                                priceValue += roundAdjustment;
                            }
                            else
                            {
                                // A multiple more than twice the sales price sets the price to the
                                // adjustment alone; otherwise the price is rounded to the nearest multiple.
                                if (roundBy > (2 * salesPrice))
                                {
                                    // The test compares against salesPrice, not the calculated
                                    // price: with salesPrice 4, a multiple of 10 lands here and a
                                    // multiple of 5 does not.
                                    priceValue = 0;
                                    priceValue += roundAdjustment;
                                }
                                else
                                {
                                    // The price here is below the multiple, so the result is 0 or
                                    // one multiple: 3 with a multiple of 5 gives 0.6, rounded to
                                    // 1, so 5.
                                    priceValue = Math.Round(priceValue / roundBy, 0, MidpointRounding.AwayFromZero) * roundBy;
                                    priceValue += roundAdjustment;
                                }
                            }
                            break;

                        case RounderDirection.Never:
                            // Truncates down to a multiple: 12 with a multiple of 5 gives 10. In
                            // this increment branch a multiple of zero makes the decimal division
                            // throw, and ReadPrice then drops the price.
                            priceValue = Math.Truncate(priceValue / roundBy) * roundBy;
                            priceValue += roundAdjustment;
                            break;
                    }
                }
            }

            // The decimal result is converted back to double to fit StoredPrice.
            price.StoredPrice = (double)priceValue;
        }

        #endregion BaseTask Implementation
    }
}
