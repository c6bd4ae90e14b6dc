/*
 * Exports invoices from a Magento site as a workflow task. It connects, adds a state filter for
 * the chosen invoice status to the inherited filter set, and lists the invoices. It then fetches
 * full details for each invoice whose state matches, tags each with an external id and serializes
 * the details to the output file. The working download-from point moves with each kept invoice's
 * updated_at, and SetDownloadFrom is called once the loop is done.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Quaberia.Core.Objects;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Ecommerce.Magento.XmlRpc;
using Quaberia.Ecommerce.Magento.Objects;
using Quaberia.Common.Serialization;
using Quaberia.Core.Extensions;

namespace Quaberia.Ecommerce.Magento
{
    [Serializable]
    [Task("Export Invoices", "Workflow"), 
    HelpLink("magento/export-invoices.html")]
    public class DownloadInvoices : FilterableDownloadBase
    {
        /// <summary>
        /// Paid is the default set in the constructor; All sends no state condition and keeps every
        /// invoice the list call returns.
        /// </summary>
        [Category("Invoice Settings"), 
        DisplayName("Invoice Status"), 
        Description("The status of the invoices you would like to bring down.")]
        public DownloadInvoices.Status InvoiceStatus { get; set; }

        public DownloadInvoices()
            : base("invoices")
        {
            this.Name = "Export Invoices";
            this.InvoiceStatus = DownloadInvoices.Status.Paid;
        }

        /// <summary>
        /// The return value is the output file only when the connection works and no exception
        /// occurs before the end of the loop; otherwise it is the empty FileValue made at the start
        /// and LastResult is Fail.
        /// </summary>
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            QuaberiaObject result = new QuaberiaObject(QuaberiaObjectType.FileValue);
            List<InvoiceInfo> infoList = new List<InvoiceInfo>();
            try
            {
                using (Stream stream = OutputFile.OpenWrite("Output File"))
                {
                    try
                    {
                        if (Connect())
                        {
                            var filters = GetFilters();
                            string status = null;

                            if (InvoiceStatus != DownloadInvoices.Status.All)
                            {
                                // The enum value becomes the state string used in both the filter
                                // and the check in the loop: Pending is 1, Paid is 2 and Cancelled
                                // is 3. The enum's own numbers (0 to 2) are never sent.
                                switch (InvoiceStatus)
                                {
                                    case DownloadInvoices.Status.Pending:
                                        status = "1";
                                        break;

                                    case DownloadInvoices.Status.Paid:
                                        status = "2";
                                        break;

                                    case DownloadInvoices.Status.Cancelled:
                                        status = "3";
                                        break;
                                }

                                // status stays null only for an enum value outside the three
                                // cases; then no filter is added and nothing is skipped.
                                if (!string.IsNullOrEmpty(status))
                                {
                                    var orderStatusStruct = new XmlRpcStruct();
                                    orderStatusStruct.Add(FilterType.eq.ToString(), status);
                                    // Adds an eq condition on state to the filter set, so the list
                                    // request carries the state condition.
                                    filters.Add("state", orderStatusStruct);
                                }
                            }

                            LogFilters(filters);
                            // The summary list is copied so its Count can feed the log and
                            // progress figures.
                            var earlyInvoiceList = new List<Invoice>(Invoice.List(Site.Url, Site.KeepAlive, Site.HttpAuthUser, Site.HttpAuthPassword, Site.SessionId, filters));
                            InCount = earlyInvoiceList.Count;
                            float incount = (float)InCount;
                            // The counter is reset here so progress for this run starts at 0.
                            OutCount = 0;

                            if (DownloadAll)
                            {
                                log.Info(string.Format("Downloading {0} invoice(s)", incount));
                            }
                            else
                            {
                                log.Info(string.Format("Downloading {0} invoice(s) from {1}", incount, WorkingDownloadFrom.ConvertFromUtc(TimeZoneInfo.Local).ToString()));
                            }

                            foreach (Invoice invoice in earlyInvoiceList)
                            {
                                if (progress.Cancelled)
                                {
                                    break;
                                }

                                // The state is compared again on each summary record, ignoring
                                // case; with a null status every invoice is kept.
                                if (string.IsNullOrEmpty(status) || string.Compare(invoice.state, status, true) == 0)
                                {
                                    // One Info request per kept invoice, keyed by increment_id,
                                    // returns the full invoice details.
                                    InvoiceInfo info = Invoice.Info(Site.Url, Site.KeepAlive, Site.HttpAuthUser, Site.HttpAuthPassword, Site.SessionId, invoice.increment_id);
                                    // The external id is looked up from the detail record and its
                                    // internal_id together with the parent workflow's Id.
                                    info.external_id = Core.RunTime.Truth.GetExternalId(info, info.internal_id, Parent.Id);
                                    infoList.Add(info);
                                    UpdateWorkingDownloadFrom(info.updated_at);
                                }
                                else
                                {
                                    log.Debug(string.Format("Skipping invoice with increment ID {0}, it does not have the status {1}", invoice.increment_id, status));
                                }

                                // Example: with 4 invoices the updates are 0, 25, 50 and 75, since
                                // OutCount is read before it is incremented. Skipped invoices
                                // advance the count as well. An empty list never enters the loop,
                                // so incount is never zero here.
                                progress.Update(Convert.ToInt32((OutCount++ / incount) * 100));
                            }
                            earlyInvoiceList.Clear();
                            earlyInvoiceList = null;
                            // Cancelling breaks out of the loop but still returns the output file
                            // and sets the download-from value, with the result marked Cancelled.
                            LastResult = (!progress.Cancelled ? ResultCode.Success : ResultCode.Cancelled);
                            result = OutputFile.ToTaskReturnFile();
                            SetDownloadFrom();
                        }
                        else
                        {
                            log.Error("Unable to connect to Magento.");
                            LastResult = ResultCode.Fail;
                        }
                    }
                    catch (System.Exception e)
                    {
                        log.Error(e);
                        LastResult = ResultCode.Fail;
                    }
                    finally
                    {
                        // Runs on success, cancellation and failure alike once the stream is open,
                        // so the file always holds the details gathered so far, possibly an empty
                        // list.
                        infoList.Serialize<List<InvoiceInfo>>(stream);
                        log.Debug(string.Format("{0} invoices saved to {1}", infoList.Count, OutputFile), LogLevelEnum.Task);
                    }
                }
            }
            catch (System.Exception e)
            {
                // Catches a failure to open the output stream and any exception thrown while
                // serializing in the finally block.
                log.Error(e);
                LastResult = ResultCode.Fail;
            }
            progress.Complete();
            return result;
        }

        public enum Status
        {
            Pending = 0,
            Paid = 1,
            Cancelled = 2,
            All = 3
        }
    }
}
