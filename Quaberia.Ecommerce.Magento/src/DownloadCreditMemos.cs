/*
 * Exports credit memos from a Magento site as a workflow task. It connects, adds a state filter
 * for the chosen status to the filter set from FilterableDownloadBase, and lists the matching
 * memos. It then fetches full details for each memo whose state matches and serializes the detail
 * list to the task's output file. The run reads the inherited site session and filters, updates
 * the working download-from point for each kept memo, and sets the download-from value once the
 * loop ends.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Quaberia.Core.Objects;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Common.Serialization;
using Quaberia.Ecommerce.Magento.XmlRpc;
using Quaberia.Ecommerce.Magento.Objects;

namespace Quaberia.Ecommerce.Magento
{
    [Serializable]
    [Task("Export Credit Memos", "Workflow"), 
    HelpLink("magento/export-credit-memos.html")]
    public class DownloadCreditMemos : FilterableDownloadBase
    {
        /// <summary>
        /// All sends no state filter and keeps every listed memo; each other value is turned into a
        /// state string by the switch in RunInternal.
        /// </summary>
        [Category("Credit Memo Settings"), 
        DisplayName("Export Status"), 
        Description("")]
        public DownloadCreditMemos.Status CreditMemoStatus { get; set; }

        public DownloadCreditMemos()
            : base("credit_memos")
        {
            this.Name = "Export Credit Memos";
            this.CreditMemoStatus = DownloadCreditMemos.Status.Refunded;
        }

        /// <summary>
        /// Returns the output file object only when the connection succeeds and the loop ends,
        /// whether it finished or was cancelled. After a failed connection or an exception it
        /// returns the empty FileValue object made at the start, with LastResult set to Fail.
        /// </summary>
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            QuaberiaObject result = new QuaberiaObject(QuaberiaObjectType.FileValue);
            List<CreditMemoInfo> infoList = new List<CreditMemoInfo>();
            try
            {
                // The stream stays open through the finally block below, so the collected list is
                // written whether the run succeeded, was cancelled or threw.
                using (Stream stream = OutputFile.OpenWrite("Output File"))
                {
                    try
                    {
                        if (Connect())
                        {
                            var filters = GetFilters();
                            string status = null;

                            if (CreditMemoStatus != DownloadCreditMemos.Status.All)
                            {
                                // Maps the enum to the state strings sent in the filter: Pending
                                // to 1, Refunded to 2, Cancelled to 3. These are not the enum's
                                // own numeric values, which run from 0 to 2.
                                switch (CreditMemoStatus)
                                {
                                    case DownloadCreditMemos.Status.Pending:
                                        status = "1";
                                        break;

                                    case DownloadCreditMemos.Status.Refunded:
                                        status = "2";
                                        break;

                                    case DownloadCreditMemos.Status.Cancelled:
                                        status = "3";
                                        break;
                                }

                                // status stays null only for a value outside the three cases; then
                                // no filter is added and every listed memo is kept.
                                if (!string.IsNullOrEmpty(status))
                                {
                                    var orderStatusStruct = new XmlRpcStruct();
                                    orderStatusStruct.Add(FilterType.eq.ToString(), status);
                                    filters.Add("state", orderStatusStruct);
                                }
                            }

                            LogFilters(filters);
                            // One list call returns summary records; copying them into a list
                            // gives the Count used for logging and progress.
                            var earlyCreditMemoList = new List<CreditMemo>(CreditMemo.List(Site.Url, Site.KeepAlive, Site.HttpAuthUser, Site.HttpAuthPassword, Site.SessionId, filters));
                            InCount = earlyCreditMemoList.Count;
                            // Held as a float so the progress division below is done in floating
                            // point and not as integer division.
                            float incount = InCount;

                            if (DownloadAll)
                            {
                                log.Info(string.Format("Downloading {0} credit memos(s)", incount));
                            }
                            else
                            {
                                log.Info(string.Format("Downloading {0} credit memos(s) from {1}", incount, WorkingDownloadFrom.ConvertFromUtc(TimeZoneInfo.Local).ToString()));
                            }

                            foreach (CreditMemo memo in earlyCreditMemoList)
                            {
                                if (progress.Cancelled)
                                {
                                    break;
                                }

                                // Each memo is checked again here against the state code, ignoring
                                // case; with no status every memo passes.
                                if (string.IsNullOrEmpty(status) || string.Compare(memo.state, status, true) == 0)
                                {
                                    // Details are fetched one memo at a time by increment_id, so
                                    // each kept memo costs one more request.
                                    CreditMemoInfo info = CreditMemo.Info(Site.Url, Site.KeepAlive, Site.HttpAuthUser, Site.HttpAuthPassword, Site.SessionId, memo.increment_id);
                                    // Looked up as a CreditMemo of this workflow, as the import keeps its ids.
                                    info.external_id = Core.RunTime.Truth.GetExternalId(memo, memo.internal_id, Parent.Id);
                                    infoList.Add(info);
                                    // SetDownloadFrom is only reached after the loop, so an
                                    // exception part way through skips it.
                                    UpdateWorkingDownloadFrom(info.updated_at);
                                }
                                else
                                {
                                    log.Debug(string.Format("Skipping credit memo with increment ID {0}, it does not have the status {1}", memo.increment_id, status));
                                }

                                // OutCount is read before it is incremented, so each update
                                // reports the share finished before this memo, and skipped memos
                                // still advance it. The loop body runs only when incount is above
                                // zero, so the division never sees zero.
                                progress.Update(Convert.ToInt32((OutCount++ / incount) * 100));
                            }

                            // A cancelled run still returns the output file and moves the
                            // download-from point, but is marked Cancelled.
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
                        // Runs on every path once the stream is open, so a failed or cancelled run
                        // writes whatever details were collected, possibly an empty list.
                        infoList.Serialize<List<CreditMemoInfo>>(stream);
                        log.Debug(string.Format("{0} credit memos saved to {1}", infoList.Count, OutputFile), LogLevelEnum.Task);
                    }
                }
            }
            catch (System.Exception e)
            {
                // Catches a failure to open the output stream and any exception raised while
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
            Refunded = 1,
            Cancelled = 2,
            All = 3
        }
    }
}
