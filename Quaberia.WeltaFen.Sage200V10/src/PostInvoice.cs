/*
 * Posts the invoice for one sales order, chosen by DocumentNumber, and records the outcome as XML.
 * Both output files are opened for overwrite first, and the order is then fetched and summarized
 * into a SalesOrder. SalesOrderHelper.PostInvoice decides whether that summary goes into the
 * Successful or the Failed company. Both companies are serialized after the attempt, so each file
 * is rewritten on every run and the order appears in at most one of them.
 */
namespace WeltaFen.Sage200V10
{
    using System;
    using System.IO;
    using Sage.Accounting;
    using Sage.Accounting.SOP;
    using WeltaFen.Objects;
    using Company = WeltaFen.Objects.Company;
    using WeltaFen.Sage200V10.Helpers;
    using Quaberia.Core.Attributes;
    using Quaberia.Core.Extensions;
    using Quaberia.Core.Interfaces;
    using Quaberia.Core.Objects;
    using XmlSerializer = Quaberia.Common.Serialization.SerializeStreamHelper;

    /// <summary>
    /// Post sales order invoice
    /// </summary>
    [Serializable]
    [Task("Post Invoice", "Workflow"),
     HelpLink("sage-200/post-invoices.html")]
    public class PostInvoice : BaseReport
    {

        #region Public Methods

        /// <summary>
        /// Constructor
        /// </summary>
        public PostInvoice() : base()
        {
            // The default file names keep post results apart from the print task's files.
            Name = "Post Invoice";
            this.SuccessFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "sage_200_post_invoices_success.xml");
            this.FailFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "sage_200_post_invoices_fail.xml");
        }

        /// <summary>
        /// Task run method
        /// </summary>
        /// <param name="progress">Iprogress object</param>
        /// <param name="log">Log object</param>
        /// <param name="input">Input quaberia object</param>
        /// <returns>Quaberia object results</returns>
        protected override QuaberiaObject RunInternal(IProgress progress, Quaberia.Core.Interfaces.ILog log, QuaberiaObject input)
        {
            progress.Update(0);

            this._log = log;

            //  success checker
            this.LastResult = ResultCode.Success;

            // Both files are opened and truncated before connecting, so an earlier run's results
            // are replaced even if this run fails early. The fail stream is nested inside the
            // success stream, and both close after serialization.
            using (Stream successFileStream = this.SuccessFile.OpenWrite("Success File", false, null, overwriteFile: true))
            {
                using (Stream failFileStream = this.FailFile.OpenWrite("Fail File", false, null, overwriteFile: true))
                {
                    // Fresh containers are created per run and set back to null once written, so
                    // they hold data only while RunInternal executes.
                    this.Failed = new Company();
                    this.Successful = new Company();

                    // Created before the try so the catch can record the order even when the fetch
                    // throws. In that case it carries only the fields set up to that point.
                    SalesOrder currentSalesOrder = new SalesOrder();

                    try
                    {
                        if (Connect())
                        {
                            string documentNo = (string)this.DocumentNumber;

                            SOPOrder order = SalesOrderHelper.FetchSalesOrder(documentNo, "DocumentNo");
                            currentSalesOrder.SalesOrderNumber = order.DocumentNo;
                            currentSalesOrder.CustomerOrderNumber = order.CustomerDocumentNo;
                            currentSalesOrder.SalesOrderDate = order.DocumentDate;

                            // Either outcome counts as one input. Only success sets OutCount, and
                            // only failure sets ErrorCount.
                            if (SalesOrderHelper.PostInvoice(log, order, currentSalesOrder))
                            {
                                this.Successful.SalesOrders.Add(currentSalesOrder);
                                this.OutCount = this.InCount = 1;
                                this.LastResult = ResultCode.Success;
                            }
                            else
                            {
                                this.Failed.SalesOrders.Add(currentSalesOrder);
                                this.ErrorCount = this.InCount = 1;
                                this.LastResult = ResultCode.Fail;
                            }
                        }
                        else
                        {
                            // A failed connection adds no order to either company, so both files
                            // are written with empty companies.
                            this.LastResult = ResultCode.Fail;
                        }
                    }
                    catch (Exception ex)
                    {
                        // The exception's source and message are attached to the order before it
                        // is filed under Failed.
                        currentSalesOrder.Errors.Add(new Error(ex.Source, ex.Message));
                        this.Failed.SalesOrders.Add(currentSalesOrder);
                        log.Error(ex);
                        this.LastResult = ResultCode.Fail;
                    }

                    //  Serialize to output file
                    XmlSerializer.Serialize(failFileStream, this.Failed);
                    this.Failed = null;

                    //  Serialize to output file
                    XmlSerializer.Serialize(successFileStream, this.Successful);
                    this.Successful = null;
                }
            }

            progress.Complete();

            // The success file is returned even on failure; callers must check LastResult or the
            // fail file to learn the outcome.
            return this.SuccessFile.ToTaskReturnFile();
        }
        #endregion

    }
}
