/*
 * Exports Sage 200 customer discount groups to a serialized file. It builds one SQL query that
 * unions product-group and stock-item discount rows; unless ExportAll is set, both parts are
 * narrowed to rows whose OpLock exceeds the stored OpLock. The rows are read in order and folded
 * into groups, discounts and quantity breaks by comparing each row with the one before it. Rows of
 * one group or discount must therefore arrive next to each other, or that group or discount is
 * split. The highest OpLock read is kept for the next incremental run, and the Company object is
 * serialized even when connecting fails.
 */
using System;
using WeltaFen.Objects;
using WeltaFen.Sage200V10.Extensions;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Common.Serialization;

namespace WeltaFen.Sage200V10
{
    /// <summary>
    /// Task that writes discount groups read from the Sage 200 database to an output file.
    /// Incremental runs depend on the OpLock it keeps between runs.
    /// </summary>
    [Serializable()]
    [HelpLink("sage-200/export-discount-groups.html")]
    public class ExportDiscountGroups : BaseSqlSage200Task
    {
        /// <summary>
        /// The file opened for writing by RunInternal. The constructor gives it a default name.
        /// </summary>
        [System.ComponentModel.Category("File Settings")]
        [System.ComponentModel.DisplayName("Output File")]
        [System.ComponentModel.Description("File to export to.")]
        public QuaberiaObject OutputFile { get; set; }

        /// <summary>
        /// Passed only to the main reader query, not to the count query.
        /// </summary>
        [System.ComponentModel.Category("Export Settings")]
        [System.ComponentModel.DisplayName("Query Timeout")]
        [System.ComponentModel.Description("Length of time (in seconds) to allow the underlying query to run.")]
        public int QueryTimeout { get; set; }

        /// <summary>
        /// When false, both halves of the query keep only rows with any joined OpLock above the
        /// stored OpLock.
        /// </summary>
        [System.ComponentModel.Category("Export Settings")]
        [System.ComponentModel.DisplayName("Export All Records")]
        [System.ComponentModel.Description("If all records should be exported, or only modified records.")]
        public bool ExportAll { get; set; }

        /// <summary>
        /// Defaults: the file sage_200_export_discount_groups.xml, a 15 second timeout, and
        /// incremental export.
        /// </summary>
        public ExportDiscountGroups() : base()
        {
            this.Name = "Export Discount Groups";
            this.Filter = new QuaberiaObject();
            this.Sort = new QuaberiaObject();
            this.OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, String.Format("sage_200_export_{0}.xml", "discount_groups"));
            this.QueryTimeout = 15;
            this.ExportAll = false;
        }

        /// <summary>
        /// Returns the output file as the task result on normal completion. If an exception
        /// escapes, it returns the empty FileValue created below.
        /// </summary>
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            QuaberiaObject result = new QuaberiaObject(QuaberiaObjectType.FileValue);

            var output = new WeltaFen.Objects.Company();

            try
            {
                // The stream is opened before connecting, so the file is written on every path
                // that reaches the serialize call, with an empty Company if the connection failed.
                using (var stream = OutputFile.OpenWrite("Output File", false, null, true))
                {

                    if (Connect())
                    {
                        var productGroupQuery = Consts.DiscountGroups.ProductGroupQuery;
                        var stockItemQuery = Consts.DiscountGroups.StockIemQuery;

                        if (!this.ExportAll)
                        {
                            // The product group part gets a new WHERE. The stock item part is
                            // joined with AND in parentheses, so it extends a condition already in
                            // that query. With OpLock 500 the first becomes "... WHERE
                            // CustomerDiscountGroup.OpLock > 500 OR ...".
                            productGroupQuery = string.Format("{0} WHERE CustomerDiscountGroup.OpLock > {1} OR CustProdGroupDiscount.OpLock > {1} OR ProductGroupDiscount.OpLock > {1} OR ProductGroup.OpLock > {1} OR ProdGroupQtyDiscBreak.OpLock > {1}", productGroupQuery, OpLock);
                            stockItemQuery = string.Format("{0} AND (CustomerDiscountGroup.OpLock > {1} OR CustStockItemDiscount.OpLock > {1} OR StockItemDiscount.OpLock > {1} OR ProductGroup.OpLock > {1} OR StockItemQtyDiscBreak.OpLock > {1} OR StockItemUnit.OpLock > {1} OR StockItemPrice.OpLock > {1} OR PriceBand.OpLock > {1})", stockItemQuery, OpLock);
                        }

                        // UNION drops duplicate rows across the two parts. The ordering is applied
                        // to the combined set, and the grouping loop below depends on it.
                        var query = string.Format("WITH Prices AS ({0} UNION {1}) SELECT * FROM Prices {2}", productGroupQuery, stockItemQuery, Consts.DiscountGroups.OrderBy);
                        // Counts the same filtered rows, so the progress percentage matches the
                        // rows the reader returns.
                        var queryCount = string.Format("WITH Prices AS ({0} UNION {1}) SELECT COUNT(Id) FROM Prices", productGroupQuery, stockItemQuery);

                        DatabaseHelper.OpenConnection<System.Data.SqlClient.SqlConnection>(Company.MMSApp.ActiveCompany.ConnectionString());
                        OutCount = DatabaseHelper.GetInt(queryCount);
                        // If the count is zero, the loop body never runs, so the division by zero
                        // is never reached.
                        var divider = (float)OutCount;
                        var reader = (System.Data.SqlClient.SqlDataReader)DatabaseHelper.ExecuteReader(query, this.QueryTimeout);

                        string sageReference;
                        string currentSageReference = String.Empty;
                        string productCode;
                        string currentProductCode = String.Empty;
                        string productCodeFull;
                        // Progress uses the index before it is incremented. With 4 rows it reports
                        // 0, 25, 50, 75.
                        int progressIndex = 0;
                        long tmpLock;
                        // The OpLock stored from the last run, put back if the export is cancelled.
                        long lastRunOpLock = OpLock;
                        // The group, discount and break being built. A pending discount is added
                        // to its group only when the key changes or after the loop.
                        DiscountGroup discountGroup = null;
                        Discount discount = null;
                        ProductQtyBreak productQtyBreak = null;

                        while (reader.Read())
                        {
                            // On cancel the OpLock is restored and the loop ends, yet the partial
                            // output collected so far is still flushed and serialized.
                            if (progress.Cancelled)
                            {
                                this.LastResult = ResultCode.Cancelled;
                                OpLock = lastRunOpLock;
                                break;
                            }

                            try
                            {
                                sageReference = reader.GetString("CustomerGroupReference");

                                // A change of customer group reference closes the current group,
                                // including its pending discount, and starts a new one. The first
                                // row always differs from the empty starting value.
                                if (currentSageReference != sageReference)
                                {
                                    if (discountGroup != null)
                                    {
                                        if (discount != null)
                                        {
                                            discountGroup.Discounts.Add(discount);
                                        }

                                        discount = null;
                                        output.DiscountGroups.Add(discountGroup);
                                    }

                                    discountGroup = new DiscountGroup();
                                    discountGroup.Id = reader.GetString("Id");
                                    discountGroup.Reference = sageReference;
                                    discountGroup.Description = reader.GetString("CustomerGroupDescription");
                                }

                                // Enum.Parse throws on an unknown type name. The catch below turns
                                // that into a warning and skips the rest of the row.
                                var discountGroupType = (DiscountGroupTypeEnum)Enum.Parse(typeof(DiscountGroupTypeEnum), reader.GetString("Type"));

                                productCode = discountGroupType == DiscountGroupTypeEnum.StockItem ? reader.GetString("StockCode") : reader.GetString("ProductGroupCode");
                                // Prefixing the type keeps a stock item and a product group with
                                // the same code apart, e.g. "StockItem-ABC1".
                                productCodeFull = string.Format("{0}-{1}", discountGroupType, productCode);

                                // A row with an empty code starts no discount, but it can still
                                // add a quantity break to the pending discount.
                                if (!string.IsNullOrEmpty(productCode) && (currentProductCode != productCodeFull || discount == null))
                                {
                                    if (discount != null)
                                    {
                                        discountGroup.Discounts.Add(discount);
                                    }

                                    discount = new Discount();
                                    discount.Type = discountGroupType;
                                    discount.Code = productCode;
                                    discount.Description = reader.GetString("Description");
                                    discount.DiscountType = (DiscountTypeEnum)Enum.Parse(typeof(DiscountTypeEnum), reader.GetString("DiscountType"));
                                    discount.Name = reader.GetString("DiscountName");
                                    // Spaces are removed so a value such as "Fixed price" parses
                                    // as Fixedprice.
                                    discount.AdjustmentType = (AdjustmentTypeEnum)Enum.Parse(typeof(AdjustmentTypeEnum), reader.GetString("DiscountModifier").Replace(" ", String.Empty));

                                    // Flat rate discounts carry only a value. Other types carry
                                    // product group, unit and standard price instead.
                                    if (discount.DiscountType == DiscountTypeEnum.FlatRate)
                                    {
                                        discount.Value = reader.GetDouble("Value");
                                    }
                                    else
                                    {
                                        discount.ProductGroup = reader.GetString("ProductGroupCode");
                                        discount.Unit = reader.GetString("UnitName");
                                        discount.StandardPrice = reader.GetDouble("StandardPrice");
                                    }
                                }

                                // Every row of a QtyBreak discount adds one break, including the
                                // row that created the discount.
                                if (discount != null && discount.DiscountType == DiscountTypeEnum.QtyBreak)
                                {
                                    productQtyBreak = new ProductQtyBreak();
                                    productQtyBreak.Quantity = reader.GetDouble("QuantityMoreThan");
                                    // The magnitude is stored and the sign becomes the modifier.
                                    // With -5 and no fixed price, the result is Value 5 and Minus,
                                    // while 5 gives Surcharge.
                                    productQtyBreak.Value = Math.Abs(reader.GetDouble("Value"));
                                    productQtyBreak.ModifierType = discount.AdjustmentType == AdjustmentTypeEnum.Fixedprice
                                        ? ModifierTypeEnum.Fixed
                                        : (reader.GetDouble("Value") < 0 ? ModifierTypeEnum.Minus : ModifierTypeEnum.Surcharge);

                                    discount.ProductQtyBreaks.Add(productQtyBreak);
                                }

                                // The keys advance only after a row succeeds. A failing row leaves
                                // the previous keys for the next comparison.
                                currentProductCode = productCodeFull;
                                currentSageReference = sageReference;

                                // This keeps the highest OpLock read, so the next incremental run
                                // starts after it. Rows that failed above do not advance it, and a
                                // cancel puts the last run's value back, as the rows left unread
                                // may hold lower OpLocks.
                                tmpLock = reader.GetLong("OpLock");
                                if (tmpLock > OpLock)
                                {
                                    OpLock = tmpLock;
                                }
                            }
                            catch (Exception ex)
                            {
                                // Errors are per row: the row is counted and logged, and the
                                // partly built objects are kept.
                                log.Warning(String.Format("Error exporting record: {0}", ex.Message));
                                ErrorCount++;
                            }

                            // Update the progress
                            progress.Update(Convert.ToInt32((((float)progressIndex++ / divider) * 100f)));
                        }

                        // The last group and discount are never closed by a key change inside the
                        // loop, so they are added here.
                        if (discount != null && discountGroup != null)
                        {
                            discountGroup.Discounts.Add(discount);
                        }

                        if (discountGroup != null)
                        {
                            output.DiscountGroups.Add(discountGroup);
                        }

                        // Checked again here because a cancel leaves the loop early.
                        this.LastResult = progress.Cancelled ? ResultCode.Cancelled : ResultCode.Success;
                    }
                    else
                    {
                        // The empty Company is still serialized below.
                        this.LastResult = ResultCode.ConnectionFailed;
                    }

                    SerializeStreamHelper.Serialize(stream, output);
                    result = OutputFile.ToTaskReturnFile();
                }
            }
            catch (Exception ex)
            {
                // Any exception, including failure to open the file or a query error, is reported
                // as ConnectionFailed, and the result stays the empty FileValue.
                log.Error(ex);
                this.LastResult = ResultCode.ConnectionFailed;
            }
            finally
            {
                // Runs on every path, including after an exception or cancel.
                DatabaseHelper.CloseConnection();
            }

            return result;
        }
    }
}
