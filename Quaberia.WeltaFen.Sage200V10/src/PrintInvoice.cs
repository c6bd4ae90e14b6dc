/*
 * Prints the invoice for a single sales order, named by DocumentNumber, optionally with an invoice
 * date, and writes the result as XML. The order is fetched and summarized into a SalesOrder, and
 * the parsed InvoiceDate is set on it. SalesOrderHelper.PrintInvoice then decides whether the
 * order is filed under Successful or Failed. Both companies are serialized to their files after
 * the attempt, and the success file is the return value whenever the method reaches its end.
 */
using System;
using System.ComponentModel;
using System.IO;
using WeltaFen.Objects;
using WeltaFen.Sage200V10.Helpers;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

using XmlSerializer = Quaberia.Common.Serialization.SerializeStreamHelper;

namespace WeltaFen.Sage200V10
{
    /// <summary>
    /// Print Invoice
    /// </summary>
    [Serializable]
    [HelpLink("sage-200/print-invoice.html")]
    public class PrintInvoice : BaseReport
    {
        #region Properties

        /// <summary>
        /// Invoice Date
        /// </summary>
        [Category("Report Settings"), DisplayName("Invoice Date")]
        [Description("The Invoice Date to use on the resultant sales invoice. Will be defaulted " +
            "to today's date if a valid date cannot be parsed.")]
        public QuaberiaObject InvoiceDate { get; set; }
        #endregion

        #region Public Methods

        /// <summary>
        /// Constructor
        /// </summary>
        public PrintInvoice() : base()
        {
            Name = "Print Invoice";
            this.SuccessFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "sage_200_print_invoices_success.xml");
            this.FailFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "sage_200_print_invoices_fail.xml");
            // An empty InvoiceDate means no date is set on the order, leaving the choice to
            // SalesOrderHelper.PrintInvoice.
            this.InvoiceDate = new QuaberiaObject(QuaberiaObjectType.StaticValue);
        }

        /// <summary>
        /// Task run method
        /// </summary>
        /// <param name="progress">Iprogress object</param>
        /// <param name="log">Log object</param>
        /// <param name="input">Input quaberia object</param>
        /// <returns>Quaberia object results</returns>
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);

            this._log = log;

            //  success checker
            this.LastResult = ResultCode.Success;

            // Both files are opened with overwrite before anything else, so even an early failure
            // leaves them replaced by this run's output.
            using (Stream successFileStream = this.SuccessFile.OpenWrite("Success File", false, null, overwriteFile: true))
            {
                using (Stream failFileStream = this.FailFile.OpenWrite("Fail File", false, null, overwriteFile: true))
                {
                    // These containers serve this run only; each is nulled right after it is
                    // serialized.
                    this.Failed = new Company();
                    this.Successful = new Company();

                    // Declared outside the try so the catch can attach the error to it and file it
                    // under Failed, even when the fetch itself threw and no fields were filled.
                    SalesOrder currentSalesOrder = new SalesOrder();

                    try
                    {
                        if (Connect())
                        {
                            string documentNo = (string)this.DocumentNumber;

                            Sage.Accounting.SOP.SOPOrder order = SalesOrderHelper.FetchSalesOrder(documentNo, "DocumentNo");
                            currentSalesOrder.SalesOrderNumber = order.DocumentNo;
                            currentSalesOrder.CustomerOrderNumber = order.CustomerDocumentNo;
                            currentSalesOrder.SalesOrderDate = order.DocumentDate;

                            // Parsing is skipped when no value is configured. A value that fails
                            // TryParse, such as "not a date", leaves InvoiceDate on the order
                            // unassigned and only logs a warning. TryParse uses the current
                            // culture, so the accepted formats depend on the machine running the
                            // task.
                            if (this.InvoiceDate.HasValue)
                            {
                                string invoiceDateString = (string)this.InvoiceDate;

                                if (DateTime.TryParse(invoiceDateString, out DateTime invoiceDate))
                                {
                                    currentSalesOrder.InvoiceDate = invoiceDate;
                                }
                                else
                                {
                                    log.Warning($"An error occurred while attempting to parse the Invoice Date value '{invoiceDateString}', today's date will be used instead.");
                                }
                            }

                            // Either branch counts the order as one input. Success also sets
                            // OutCount to 1, and failure sets ErrorCount to 1.
                            if (SalesOrderHelper.PrintInvoice(log, order, currentSalesOrder))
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
                            // A failed connection leaves both companies empty, and both empty
                            // documents are still written.
                            this.LastResult = ResultCode.Fail;
                        }
                    }
                    catch (Exception ex)
                    {
                        // The exception's source and message travel with the order into the fail
                        // file.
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

            // Returned regardless of LastResult; an unsuccessful order is found in the fail file.
            return this.SuccessFile.ToTaskReturnFile();
        }
        #endregion

    }
}
