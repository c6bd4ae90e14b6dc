/*
 * Despatches Sage 50 sales orders picked by an ODBC query and writes the resulting goods notes to
 * a success file and a fail file. RunInternal builds the query from the despatch settings and runs
 * it. Each returned order passes through ShouldExport, which also records new order numbers in the
 * runtime record store, and is then handed to SalesOrderHelper.DespatchSalesOrder. Goods notes
 * collect in two Company objects that are serialized at the end of the run, whatever its outcome.
 * The newest modification time seen is tracked through UpdateModifiedDate and saved into
 * ExportSettings.DateTimeModified only when the loop ends without an exception.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.Odbc;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using static Quaberia.Core.RunTime;
using Quaberia.Core.Extensions;
using WeltaFen.Objects;
using WeltaFen.Sage50;
using Quaberia.Common.Serialization;
using WeltaFen.Sage50.Helpers;
using ExportSettings = WeltaFen.Sage50.Objects.ExportSettings;

namespace WeltaFen.Sage50
{
    [Serializable]
    [Task("Despatch Sales Orders", "Workflow"), HelpLink("sage-50-uk/despatch-sales-orders.html")]
    public class DespatchSalesOrders : BaseOdbcSage50Task
    {
        /// <summary>
        /// The output file containing fail records.
        /// </summary>
        [Category("File Settings"), DisplayName("Fail File"), Description("")]
        public QuaberiaObject FailFile { get; set; }

        /// <summary>
        /// The output file containing successful records.
        /// </summary>
        [Category("File Settings"), DisplayName("Success File"), Description("")]
        public QuaberiaObject OutputFile { get; set; }

        /// <summary>
        /// With AutoAllocateStock off, turning this on widens the query from status code 2 only to
        /// codes 1 or 2. It is also passed to the despatch helper.
        /// </summary>
        [Category("Despatch Settings"), DisplayName("Allow Partial Despatch"), Description("")]
        public Boolean AllowPartialDespatch { get; set; }

        /// <summary>
        /// When true, this decides the allocation filter in the query, whatever
        /// AllowPartialDespatch holds.
        /// </summary>
        [Category("Despatch Settings"), DisplayName("Auto Allocate Stock"), Description("Set to true to automatically allocate enough stock the sales order to allow it to be despatched")]
        public Boolean AutoAllocateStock { get; set; }

        [Category("Despatch Settings"), DisplayName("Use Order Date"), Description("Set to true to use the sales order date on the goods notes and resulting invoices. Set to false to use today's date.")]
        public Boolean UseOrderDate { get; set; }

        [Category("Despatch Settings"), DisplayName("Despatch Orders Taken By"), Description("Only despatch orders taken by the specified user.")]
        public QuaberiaObject DespatchOrdersTakenBy { get; set; }

        /// <summary>
        /// A null value is passed to the despatch helper unchanged.
        /// </summary>
        [Category("Despatch Settings"), DisplayName("Payment Type"), Description("Payments on invoices should be imported as.")]
        public PaymentType? PaymentType { get; set; }

        /// <summary>
        /// ExportType decides whether the date filter is added to the query, and DateTimeModified
        /// is both the lower bound of that filter and the value overwritten after a run without an
        /// exception.
        /// </summary>
        [Category("Despatch Settings"), DisplayName("Export Settings"), Description("Used to determine whether new, modified or all sales orders in Sage will be processed by the despatch routine. Default is to pick up modified Sales orders."), TypeConverter(typeof(ExpandableObjectConverter))]
        public ExportSettings ExportSettings { get; set; }

        /// <summary>
        /// The defaults turn every despatch flag off. The empty TakenBy value means no user filter,
        /// because the query only adds that clause for a non-empty value.
        /// </summary>
        public DespatchSalesOrders()
        {
            Name = "Despatch Sales Orders";
            FailFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "sage_50_despatch_sales_orders_fail.xml");
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "sage_50_despatch_sales_orders_success.xml");

            AllowPartialDespatch = false;
            AutoAllocateStock = false;
            UseOrderDate = false;
            DespatchOrdersTakenBy = new QuaberiaObject(string.Empty);
            PaymentType = null;
            ExportSettings = new ExportSettings();   
        }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);

            Company failCompany = new Company();
            Company successCompany = new Company();

            // Both output files are opened before connecting, so they are written even when the
            // connection fails, holding empty Company objects in that case.
            using (var fail = FailFile.OpenWrite("Fail File"))
            using (var success = OutputFile.OpenWrite("Success File"))
            {
                if (Connect())
                {
                    //setup a last processed timestamp
                    var lastProcessedDate = this.ExportSettings.DateTimeModified;
                    
                    // Any exception thrown while querying or despatching sets the result to Fail
                    // and skips saving the new timestamp. Goods notes gathered before the
                    // exception are still serialized.
                    try
                    {
                        //select all the sales orders that are eligible for despatch
                        string query = "SELECT SALES_ORDER.ORDER_NUMBER, SALES_ORDER.RECORD_MODIFY_DATE, MAX(SOP_ITEM.RECORD_MODIFY_DATE) AS ITEM_MODIFY_DATE FROM SALES_ORDER, SOP_ITEM WHERE SALES_ORDER.ORDER_NUMBER(+) = SOP_ITEM.ORDER_NUMBER";

                        // Setup a query that matches an allocated status code as per the provided import settings.
                        if (!this.AllowPartialDespatch && !this.AutoAllocateStock)
                        {
                            // Items must be fully allocated...
                            query += " AND (ALLOCATED_STATUS_CODE = 2)";
                        }
                        else if (this.AutoAllocateStock)
                        {
                            // Items may or may not have allocated stock...
                            query += " AND (ALLOCATED_STATUS_CODE = 0 OR ALLOCATED_STATUS_CODE = 1 OR ALLOCATED_STATUS_CODE = 2)";
                        }
                        else
                        {
                            // Items must have some allocated stock...
                            query += " AND (ALLOCATED_STATUS_CODE = 1 OR ALLOCATED_STATUS_CODE = 2)";
                        }

                        // Rows whose DESPATCH_STATUS_CODE is 2 are left out in every mode.
                        query += " AND DESPATCH_STATUS_CODE != 2";

                        // Single quotes are doubled so that the value stays inside the SQL
                        // literal; for example ab'c becomes ab''c.
                        if (this.DespatchOrdersTakenBy.IsNotNullOrEmpty())
                        {
                            //onlt despatch orders taken by the specified user.
                            query += string.Format(" AND TAKEN_BY = '{0}'", this.DespatchOrdersTakenBy.ToString().Replace("'", "''"));
                        }

                        if (ExportSettings.ExportType != ExportTypeEnum.All)
                        {
                            // The stored timestamp is formatted as yyyy/MM/dd HH:mm:ss. An order
                            // qualifies if either its header or any of its items changed after
                            // that time.
                            query += string.Format(@" AND (SALES_ORDER.RECORD_MODIFY_DATE > '{0}' OR SOP_ITEM.RECORD_MODIFY_DATE > '{0}')", lastProcessedDate.ToString("yyyy/MM/dd HH:mm:ss"));
                        }

                        // The grouping is needed for the MAX aggregate, and it yields one row per
                        // order carrying its latest item modify date as ITEM_MODIFY_DATE.
                        query += " GROUP BY SALES_ORDER.ORDER_NUMBER, SALES_ORDER.RECORD_MODIFY_DATE";

                        this.Query = query;
                        this._log.Debug(@"Running query '" + query + @"'");

                        //execute the query
                        DataTable results = ExecuteQuery(progress, log);

                        InCount = results.Rows.Count;
                        // The total is held as a float so that x / processedCount is not integer
                        // division; 3 of 4 rows gives 0.75 * 100 = 75. It keeps the original row
                        // count even when InCount is lowered later.
                        float processedCount = InCount;
                        int x = 0;
                        foreach (DataRow row in results.Rows)
                        {
                            // On a cancel the loop stops, but LastResult is still set to Success
                            // and the timestamp from the rows already seen is still saved.
                            if (progress.Cancelled)
                                break;

                            string orderNumber = row.GetString("ORDER_NUMBER");

                            //check whether the sales order should be exported
                            if (ShouldExport(orderNumber))
                            {
                                //check for modified timestamp and save it.
                                UpdateModifiedDate(row.GetNullableDateTime("RECORD_MODIFY_DATE") ?? new DateTime(), ref lastProcessedDate);
                                // A null date becomes DateTime.MinValue, which never exceeds the
                                // working date and so leaves it unchanged. The timestamp advances
                                // for every exported order, whether or not its despatch succeeds.
                                UpdateModifiedDate(row.GetNullableDateTime("ITEM_MODIFY_DATE") ?? new DateTime(), ref lastProcessedDate);

                                string reason;
                                DespatchNote despatchNote;
                                // The out reason holds the failure text when the call returns
                                // false. The despatchNote may be null in that case, which is
                                // checked further down.
                                if (SalesOrderHelper.DespatchSalesOrder(Company.Workspace, 
                                                                        orderNumber.ToString(), 
                                                                        true, 
                                                                        PaymentType, 
                                                                        AutoAllocateStock, 
                                                                        AllowPartialDespatch, 
                                                                        false, 
                                                                        UseOrderDate,
                                                                        out despatchNote, 
                                                                        Company.Engine, 
                                                                        log, 
                                                                        Company.MajorVersion, 
                                                                        out reason))
                                {
                                    log.Info(String.Format("Despatched sales order {0}", orderNumber));
                                    ++OutCount;

                                    // Every goods note produced by a successful despatch is
                                    // collected for the success file.
                                    foreach (GoodsNote goodsNote in despatchNote.GoodsNotes)
                                        successCompany.GoodsNotes.Add(goodsNote);
                                }
                                else
                                {
                                    log.Error("Failed to despatch sales order " + orderNumber + ": " + reason);
                                    ++ErrorCount;

                                    // Goods notes returned with a failed despatch go to the fail
                                    // file as they are.
                                    if (despatchNote != null && despatchNote.GoodsNotes.Count > 0)
                                    {
                                        foreach (GoodsNote goodsNote in despatchNote.GoodsNotes)
                                            failCompany.GoodsNotes.Add(goodsNote);
                                    }
                                    else
                                    {
                                        // When no goods notes came back, a placeholder note
                                        // carrying the order number and the failure reason keeps
                                        // the failed order visible in the fail file.
                                        GoodsNote goodsNote = new GoodsNote();
                                        goodsNote.OrderNumber = orderNumber;
                                        goodsNote.Errors.Add(new Error("Error", reason));
                                        failCompany.GoodsNotes.Add(goodsNote);
                                    }
                                }
                            }
                            else
                            {
                                // A skipped order is removed from InCount, so the counts cover
                                // only the orders attempted. x still advances below, so progress
                                // still reaches 100.
                                --InCount;
                            }
                            x++;
                            progress.Update(Convert.ToInt32((x / processedCount) * 100));
                        }
                        LastResult = ResultCode.Success;
                        //set the export setting
                        this.ExportSettings.DateTimeModified = lastProcessedDate;
                    }
                    catch (Exception ex)
                    {
                        log.Error(ex);
                        LastResult = ResultCode.Fail;
                    }
                }
                else
                {
                    log.Error("No connection to Sage 50.");
                    LastResult = ResultCode.Fail;
                }

                //write the results out to the specified files
                SerializeStreamHelper.Serialize(fail, failCompany);
                // Serialization runs on every path: after success, after a caught exception and
                // after a failed connection.
                SerializeStreamHelper.Serialize(success, successCompany);
            }

            progress.Complete();
            // The success file is returned whether the run passed or failed.
            return OutputFile.ToTaskReturnFile();
        }

        /// <summary>
        /// The working date keeps the later of the two values; an equal or earlier record date
        /// leaves it as it is.
        /// </summary>
        private void UpdateModifiedDate(DateTime recordModifiedDate, ref DateTime workingModifiedDate)
        {
            if (recordModifiedDate > workingModifiedDate)
            {
                workingModifiedDate = recordModifiedDate;
            }
        }

        /// <summary>
        /// Checks whether the sales order should be exported based on Quaberia Settings.
        /// </summary>
        /// <remarks>Checking against imported records needs to take into account you can't be passed an empty/null order number as there is no way to post a sales order without an order number.</remarks>
        /// <param name="orderNumber">The sales order number.</param>
        /// <returns>True if the sales order should be imported otherwise false.</returns>
        private Boolean ShouldExport(string orderNumber)
        {
            Boolean shouldExport = true;

            var internalIdType = typeof(SalesOrder).Name;
            // The lookup key is the type name SalesOrder paired with the order number.
            var recordAlreadyImported = Quaberia.Core.RunTime.Truth.RecordExistsWithInternalId(internalIdType, orderNumber);
            
            //we have no order number or we're not interested in exporting previously despatched orders so skip it
            if (string.IsNullOrEmpty(orderNumber) || ((ExportSettings.ExportType == ExportTypeEnum.New) && recordAlreadyImported))
            {
                // For ExportType New, an order already recorded is skipped. For any other export
                // type, recorded orders still go through.
                shouldExport = false;
            }
            else
            {
                //this is a new order so insert it into Quaberia Connect's database
                if (!recordAlreadyImported)
                {
                    // The order is recorded under the parent's Id before any despatch is
                    // attempted. A later New run skips it even if this despatch fails.
                    Quaberia.Core.RunTime.Truth.InsertRecord(internalIdType, orderNumber, string.Empty, string.Empty, this.Parent.Id, true);
                }
            }

            return shouldExport;
        }
    }   
}
