/*
 * Sends each invoice payment in an XML list to VelriRen's UpdateInvoicePayment accounting method,
 * one call per payment, and sorts the payments into a success file and a fail file.
 * RunInternalVelriRenBase opens the input and both output streams, deserializes the whole list,
 * and for each payment builds the parameter text with GenerateUpdateInvoicePaymentParamList and
 * calls AccountingHelper.ExecuteMethod. A payment whose call reports failure, or whose parameters
 * cannot be built, goes to the fail list with its error message and the loop moves on to the next
 * one. Both lists are written after the loop even when the input could not be read, and the
 * success file is returned.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Xml.Serialization;
using Quaberia.Common.Serialization;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.VelriRen.Objects;
using Quaberia.VelriRen.Helpers;

namespace Quaberia.VelriRen
{
    /// <summary>
    /// Quaberia Workflow Task for updating Invoice Payments on the VelriRen document
    /// </summary>
    [Serializable]
    [TaskAttribute("Update Invoice Payments", "Workflow")]
    public class UpdateInvoicePayments : BaseVelriRenTask
    {
        /// <summary>
        /// The name of the VelriRen accounting method called once for each payment record.
        /// </summary>
        private const string UpdateInvoicePayment_Method = "UpdateInvoicePayment";

        [Category("Velriren Settings")]
        [DisplayName("Input")]
        [Description("The file path of the XML data to upload to VelriRen, or the XML itself.")]
        public QuaberiaObject Input { get; set; }

        [Category("Velriren Settings")]
        [DisplayName("Fail File")]
        [Description("The file to write failed records to.")]
        public QuaberiaObject FailFile { get; set; }

        [Category("Velriren Settings")]
        [DisplayName("Success File")]
        [Description("The file to write successful records to.")]
        public QuaberiaObject SuccessFile { get; set; }

        #region Constructor
        public UpdateInvoicePayments()
        {
            Name = "Update Invoice Payments";

            #region Init input values
            Input = new QuaberiaObject(QuaberiaObjectType.FileValue);
            // Default output file names, used until the settings are changed.
            FailFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "velriren_accounting_interface_update_invoice_payments_fail.xml");
            SuccessFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "velriren_accounting_interface_update_invoice_payments_success.xml");
            #endregion
        }
        #endregion

        #region BaseVelriRenTask Overrides
        /// <summary>
        /// Run the core engine on the input data
        /// </summary>
        /// <param name="progress">Object implementing <see cref="IProgress"/> to report progress of this operation</param>
        /// <param name="log">Object implementing <see cref="ILog"/> to direct error, warning, and info logging messages to</param>
        /// <returns>Returns a QuaberiaObject representing the output files of this task</returns>
        protected override QuaberiaObject RunInternalVelriRenBase(IProgress progress, ILog log, QuaberiaObject input)
        {
            QuaberiaObject ret = new QuaberiaObject(QuaberiaObjectType.FileValue);

            using (System.IO.Stream inputReadStream = Input.OpenRead("Input"))
            {
                using (System.IO.Stream successWriteStream = SuccessFile.OpenWrite("Success File", false, null, true))
                {
                    using (System.IO.Stream failWriteStream = FailFile.OpenWrite("Fail File", false, null, true))
                    {
                        List<UpdateInvoicePayment> updateInvoicePayments = null;
                        // Payments collect here as each one finishes, and nothing is written to
                        // the files until the loop ends, so every payment stays in memory until
                        // then.
                        List<UpdateInvoicePayment> failedUpdateInvoicePayments = new List<UpdateInvoicePayment>();
                        List<UpdateInvoicePayment> successfulUpdateInvoicePayments = new List<UpdateInvoicePayment>();

                        try
                        {
                            // The whole input is read into one list before any call is made; if it
                            // cannot be deserialized, the outer catch sets Fail and both files are
                            // still written, each with an empty list.
                            updateInvoicePayments = SerializeStreamHelper.Deserialize<List<UpdateInvoicePayment>>(inputReadStream);

                            int currentPosition = 0;
                            // total is a float, so the progress sum uses floating-point division:
                            // with 3 payments, progress goes 33, 67, 100, since Convert.ToInt32
                            // rounds to nearest. An empty list skips the loop and never divides.
                            float total = updateInvoicePayments.Count;

                            foreach (var updateInvoicePayment in updateInvoicePayments)
                            {
                                // On cancellation the remaining payments land in neither list,
                                // while InCount still counts the whole input, so InCount can
                                // exceed OutCount plus ErrorCount and LastResult is still Success.
                                if (progress.Cancelled)
                                {
                                    break;
                                }

                                try
                                {
                                    string errorString;

                                    // The parameter text is built inside this try, so a negative
                                    // amount is caught below and recorded as a failed payment, the
                                    // same as a failed call.
                                    if (AccountingHelper.ExecuteMethod(Connection, UpdateInvoicePayment_Method, GenerateUpdateInvoicePaymentParamList(updateInvoicePayment), out errorString, invoicePaymentMethod: true))
                                    {
                                        successfulUpdateInvoicePayments.Add(updateInvoicePayment);
                                    }
                                    else
                                    {
                                        // Turning the reported error text into an exception sends
                                        // reported failures through the same catch as thrown ones,
                                        // so both are logged and recorded the same way.
                                        throw new Exception(errorString);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    log.Error(new Exception("An error occurred while attempting to update the payment on the VelriRen document", ex));

                                    // The message is stored on the payment itself, so the fail
                                    // file shows the reason next to each failed record.
                                    updateInvoicePayment.ErrorMessage = ex.Message;

                                    failedUpdateInvoicePayments.Add(updateInvoicePayment);
                                }
                                finally
                                {
                                    // In finally so progress moves forward for failed payments as
                                    // well as successful ones.
                                    currentPosition++;

                                    progress.Update(Convert.ToInt32(currentPosition / total * 100));
                                }
                            }


                            InCount = updateInvoicePayments.Count;
                            OutCount = successfulUpdateInvoicePayments.Count;
                            ErrorCount = failedUpdateInvoicePayments.Count;

                            // Success is set even when some or all payments failed; per-payment
                            // failures show only in ErrorCount and the fail file.
                            LastResult = ResultCode.Success;
                        }
                        catch (Exception ex)
                        {
                            log.Error(ex);

                            LastResult = ResultCode.Fail;
                        }
                        finally
                        {
                            updateInvoicePayments = null;
                        }

                        //Serialize failed payments
                        SerializeStreamHelper.Serialize(failWriteStream, failedUpdateInvoicePayments);

                        //Serialize successful payments
                        SerializeStreamHelper.Serialize(successWriteStream, successfulUpdateInvoicePayments);

                        //Return successfully updated payments file
                        ret = SuccessFile.ToTaskReturnFile();
                    }
                }
            }
            return ret;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// For InvoiceNumber INV1, PaidAmount 12.5 and no DatePaid the result is
        /// "&amp;paramList=InvoiceNumber_INV1|PaidAmount_12.50|DatePaid_" followed by today's date
        /// as yyyy-MM-dd.
        /// </summary>
        private string GenerateUpdateInvoicePaymentParamList(UpdateInvoicePayment updateInvoicePayment)
        {
            var builder = new StringBuilder();

            builder.Append("&paramList=InvoiceNumber_");
            builder.Append(updateInvoicePayment.InvoiceNumber);

            // Zero is accepted; only amounts below zero are rejected, and the throw discards the
            // partly built text.
            if (updateInvoicePayment.PaidAmount < 0)
            {
                throw new Exception("The PaidAmount cannot be negative");
            }
            builder.Append("|PaidAmount_");
            // The amount is sent with exactly two decimal places, so 12.5 becomes "12.50".
            // ToString uses the invariant culture, so the decimal separator is always a dot.
            builder.Append(updateInvoicePayment.PaidAmount.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture));

            // A missing date is filled with the current time and written back onto the payment, so
            // the success or fail file shows the date that was sent.
            if (updateInvoicePayment.DatePaid == null)
            {
                updateInvoicePayment.DatePaid = DateTime.Now;
            }
            builder.Append("|DatePaid_");
            // Only the date is sent; the time of day is dropped.
            builder.Append(updateInvoicePayment.DatePaid.Value.ToString("yyyy-MM-dd"));

            return builder.ToString();
        }
        #endregion
    }
}
