/*
 * Reads Sage 200 discount data with one SQL query that unions product-group rows and stock-item
 * rows, rebuilds them into a Company of discount groups, discounts and quantity breaks, and
 * serializes that Company to the output file. RunInternal opens the output stream first, then
 * connects, counts the rows for progress and walks the reader once. Consecutive rows with the same
 * customer group reference share a DiscountGroup, and consecutive rows with the same type and code
 * share a Discount, so a group or discount whose rows are not adjacent is emitted more than once.
 * OpLock carries state between runs: unless ExportAll is set, only rows with a newer OpLock are
 * selected, and the highest value read is kept.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.IO;
using WeltaFen.Objects;
using Consts = WeltaFen.Sage200V10.Consts;
using WeltaFen.Sage200V10.Extensions;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace WeltaFen.Sage200V8
{
    /// <summary>
    /// Quaberia task to Export Discount data from Sage 200.
    /// </summary>
    [Serializable]
    [Task("Export Discount Groups", "Workflow")]
    [HelpLink("sage-200/export-discount-groups.html")]
    public class ExportDiscountGroups : BaseSqlSage200Task
    {
        #region Properties

        /// <summary>
        /// File to export to.
        /// </summary>
        /// <value>
        /// QuaberiaObject: File or FTP object.
        /// </value>
        [Category("File Settings"), DisplayName("Output File"), Description("File to export to.")]
        public QuaberiaObject OutputFile { get; set; }

        /// <summary>
        /// Length of time (in seconds) to allow the underlying SQL query to run.
        /// </summary>
        /// <value>
        /// Int: Query timeout in seconds.
        /// </value>
        [Category("Export Settings"), DisplayName("Query Timeout"), Description("Length of time (in seconds) to allow the underlying query to run.")]
        public int QueryTimeout { get; set; }

        /// <summary>
        /// If all records should be exported, or only modified records.
        /// </summary>
        /// <value>
        /// Bool: Whether to export everything.
        /// </value>
        [Category("Export Settings"), DisplayName("Export All Records"), Description("If all records should be exported, or only modified records.")]
        public bool ExportAll { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Quaberia task to Export Discount data from Sage 200.
        /// </summary>
        public ExportDiscountGroups()
	    {
            // Incremental export is the default because ExportAll starts false, and the output
            // file name defaults to sage_200_export_discount_groups.xml.
            this.Name = "Export Discount Groups";

            this.Filter = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            this.Sort = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            this.OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, string.Format("sage_200_export_{0}.xml", "discount_groups"));
            this.QueryTimeout = 15;
            this.ExportAll = false;
	    }

        #endregion
        #region Methods

        /// <summary>
        /// Internal method to Run the task.
        /// </summary>
        /// <param name="progress">Feedback on operation progress.</param>
        /// <param name="log">Error logging and warnings.</param>
        /// <param name="input">Input data to control task.</param>
        /// <returns>Result data.</returns>
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
	    {
            // Stays an empty FileValue, and is returned as such, if anything throws before the
            // output file is converted at the end.
            QuaberiaObject result = new QuaberiaObject(QuaberiaObjectType.FileValue);
            // Holds every finished group and is serialized even when Connect fails, in which case
            // an empty Company is written.
            WeltaFen.Objects.Company company = new WeltaFen.Objects.Company();
            
            try
            {
                // The file is opened before connecting, so a failed connection still produces a
                // file.
                using (Stream stream = this.OutputFile.OpenWrite("Output File"))
                {
                    if (Connect())
                    {
                        string query = Consts.DiscountGroups.ProductGroupQuery;
                        string query2 = Consts.DiscountGroups.StockIemQuery;
                        if (!ExportAll)
                        {
                            // The product group query gets a WHERE, while the stock item query
                            // gets AND with parentheses, so its OR list does not bind to the
                            // conditions it already has; with a stored OpLock of 1200, a row is
                            // kept if any listed table has an OpLock above 1200.
                            query = string.Format("{0} WHERE CustomerDiscountGroup.OpLock > {1} OR CustProdGroupDiscount.OpLock > {1} OR ProductGroupDiscount.OpLock > {1} OR ProductGroup.OpLock > {1} OR ProdGroupQtyDiscBreak.OpLock > {1}", query, this.OpLock);
                            query2 = string.Format("{0} AND (CustomerDiscountGroup.OpLock > {1} OR CustStockItemDiscount.OpLock > {1} OR StockItemDiscount.OpLock > {1} OR ProductGroup.OpLock > {1} OR StockItemQtyDiscBreak.OpLock > {1} OR StockItemUnit.OpLock > {1} OR StockItemPrice.OpLock > {1} OR PriceBand.OpLock > {1})", query2, this.OpLock);
                        }
                        // UNION drops rows that are identical across both halves, and the CTE lets
                        // the ordering apply to the combined set, which the grouping below depends
                        // on.
                        string sql = string.Format("WITH Prices AS ({0} UNION {1}) SELECT * FROM Prices {2}", query, query2, Consts.DiscountGroups.OrderBy);
                        // Counts the same combined set and is used only to scale the progress
                        // percentage.
                        string sql2 = string.Format("WITH Prices AS ({0} UNION {1}) SELECT COUNT(Id) FROM Prices", query, query2);

                        DatabaseHelper.OpenConnection<SqlConnection>(Company.MMSApp.ActiveCompany.ConnectionString());

                        // OutCount is set from the count query before any row is read, not from
                        // the rows actually processed.
                        this.OutCount = DatabaseHelper.GetInt(sql2);

                        // A float is used so the progress division below is not integer division.
                        float totalCount = (float)this.OutCount;

                        SqlDataReader reader = (SqlDataReader)DatabaseHelper.ExecuteReader(sql, QueryTimeout);

                        string currentCustomerGroup; 
                        string lastCustomerGroup = string.Empty; 
                        string currentType;
                        string currentCode;
                        string lastCode = string.Empty;
                        int count = 0;
                        long opLock;
                        // The OpLock stored from the last run, put back if the export is cancelled.
                        long lastRunOpLock = this.OpLock;

                        // These hold the group and discount still being built; each is added to
                        // its parent only when a new one starts or after the loop ends.
                        DiscountGroup discountGroup = null;
                        Discount discount = null;
                        ProductQtyBreak productQtyBreak = null;

                        while (reader.Read())
                        {
                            // Cancelling leaves the loop, but whatever was built so far is still
                            // flushed and serialized below.
                            if (progress.Cancelled)
                            {
                                this.LastResult = ResultCode.Cancelled;
                                this.OpLock = lastRunOpLock;
                                break;
                            }

                            // A row that fails is logged as a warning and counted in ErrorCount,
                            // and the loop goes on with the next row.
                            try
                            {
                                currentCustomerGroup = reader.GetString("CustomerGroupReference");
                                // When the reference changes, the open discount goes into the open
                                // group and that group into the company before a new group starts;
                                // lastCustomerGroup starts empty, so the first row normally opens
                                // a group.
                                if (lastCustomerGroup != currentCustomerGroup)
                                {
                                    if (discountGroup != null)
                                    {
                                        if (discount != null)
                                        {
                                            discountGroup.Discounts.Add(discount);
                                        }
                                        // Clearing the discount makes the next row start a new
                                        // Discount even if its code matches the last code of the
                                        // previous group.
                                        discount = null;
                                        company.DiscountGroups.Add(discountGroup);
                                    }
                                    discountGroup = new DiscountGroup()
                                    {
                                        Id = reader.GetString("Id"),
                                        Reference = currentCustomerGroup,
                                        Description = reader.GetString("CustomerGroupDescription"),
                                    };
                                }

                                // Enum.Parse matches the Type text against the enum member names,
                                // and text that matches none throws into the per-row catch.
                                DiscountGroupTypeEnum type = (DiscountGroupTypeEnum) Enum.Parse(typeof(DiscountGroupTypeEnum), reader.GetString("Type"));
                                currentType = type == DiscountGroupTypeEnum.StockItem ? reader.GetString("StockCode") : reader.GetString("ProductGroupCode");
                                // A stock item row with StockCode A100 gives the key
                                // StockItem-A100; the type prefix keeps a stock code and a product
                                // group code with the same text apart.
                                currentCode = string.Format("{0}-{1}", type, currentType);
                                if (!string.IsNullOrEmpty(currentType))
                                {
                                    // A new Discount starts when the key changes or when none is
                                    // open, as happens right after a group change.
                                    if (lastCode != currentCode || discount == null)
                                    {
                                        if (discount != null)
                                        {
                                            discountGroup.Discounts.Add(discount);
                                        }
                                        // Spaces are removed from DiscountModifier before parsing,
                                        // so text such as "Fixed price" matches the Fixedprice
                                        // member.
                                        discount = new Discount()
                                        {
                                            Type = type,
                                            Code = currentType,
                                            Description = reader.GetString("Description"),
                                            DiscountType = (DiscountTypeEnum) Enum.Parse(typeof(DiscountTypeEnum), reader.GetString("DiscountType")),
                                            Name = reader.GetString("DiscountName"),
                                            AdjustmentType = (AdjustmentTypeEnum) Enum.Parse(typeof(AdjustmentTypeEnum), reader.GetString("DiscountModifier").Replace(" ", string.Empty)),                                        
                                        };
                                        // Percentage discounts keep only Value, while any other
                                        // discount type keeps the product group, unit and standard
                                        // price.
                                        if (discount.DiscountType == DiscountTypeEnum.Percentage)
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
                                }

                                // Each row of a quantity break discount adds one break, including
                                // the row that created the discount.
                                if ((discount != null) && (discount.DiscountType == DiscountTypeEnum.QtyBreak))
                                {
                                    productQtyBreak = new ProductQtyBreak()
                                    {
                                        Quantity = reader.GetDouble("QuantityMoreThan"),
                                        Value = Math.Abs(reader.GetDouble("Value")),
                                    };
                                    // The sign of Value is carried by ModifierType: with a
                                    // Fixedprice adjustment the break is Fixed whatever the sign;
                                    // otherwise -5 is stored as 5 with Minus and 5 as 5 with
                                    // Surcharge.
                                    productQtyBreak.ModifierType = discount.AdjustmentType == AdjustmentTypeEnum.Fixedprice ? ModifierTypeEnum.Fixed : (reader.GetDouble("Value") < 0 ? ModifierTypeEnum.Minus : ModifierTypeEnum.Surcharge);
                                    discount.ProductQtyBreaks.Add(productQtyBreak);
                                }

                                // The keys are updated only when the row succeeded, so a failed
                                // row leaves the previous keys in place for the next comparison.
                                lastCode = currentCode;
                                lastCustomerGroup = currentCustomerGroup;

                                // Keeps the highest OpLock read, so the next run without ExportAll
                                // picks up only later changes. A cancel puts the last run's value
                                // back, as the rows left unread may hold lower OpLocks.
                                opLock = reader.GetLong("OpLock");
                                if (opLock > this.OpLock)
                                {
                                    this.OpLock = opLock;
                                }
                            }
                            catch (Exception ex)
                            {
                                log.Warning(string.Format("Error exporting record: {0}", ex.Message));
                                this.ErrorCount++;
                            }
                            
                            // Because count is post-incremented, the first row reports 0%; with 4
                            // rows, the third row reports 2/4*100 = 50.
                            progress.Update(Convert.ToInt32((count++ / totalCount) * 100));
                        }

                        // The last discount and group are never followed by a change of key, so
                        // they are added here.
                        if (discount != null)
                        {
                            if (discountGroup != null)
                            {
                                discountGroup.Discounts.Add(discount);
                            }
                        }
                        if (discountGroup != null)
                        {
                            company.DiscountGroups.Add(discountGroup);
                        }

                        // Success is still reported when some rows failed with warnings; those
                        // failures show only in ErrorCount and the log.
                        this.LastResult = progress.Cancelled ? ResultCode.Cancelled : ResultCode.Success;
                    }
                    else
                    {
                        // A failed Connect skips the query, but the empty Company is still
                        // serialized below.
                        this.LastResult = ResultCode.Fail;
                    }

                    // Serialization writes into the stream while it is still open inside the using
                    // block.
                    Quaberia.Common.Serialization.SerializeStreamHelper.Serialize<WeltaFen.Objects.Company>(stream, company);

                    result = OutputFile.ToTaskReturnFile();
                }
            }
            catch (Exception ex)
            {
                // Any failure, including opening the output file or running the query, is reported
                // as Fail.
                log.Error(ex);
                this.LastResult = ResultCode.Fail;
            }
            finally
            {
                // Runs whether the export succeeded, failed or was cancelled, including when
                // Connect returned false and no connection was opened here.
                DatabaseHelper.CloseConnection();
            }
            return result;
	    }

        #endregion
    }
}
