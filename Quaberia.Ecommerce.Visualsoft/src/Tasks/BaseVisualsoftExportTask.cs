/*
 * Exports records of one type from Visualsoft to an XML file. A derived task supplies GetRecords,
 * and the derived tasks here build it on one of the two GetPaginatedData helpers. Each helper
 * calls a caller-supplied page function repeatedly and merges every page's records into the first
 * response object. RunVisualsoftInternal keeps the output stream open while records are fetched,
 * then serializes the whole list under a root element named from the record type. It sets the
 * input and output counts to the record total, and the result code depends only on whether
 * progress was cancelled, so records gathered before a cancellation are still written.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Quaberia.Common.Serialization;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.Visualsoft.Client;
using Quaberia.Ecommerce.Visualsoft.Interfaces;

namespace Quaberia.Ecommerce.Visualsoft.Tasks
{
    public abstract class BaseVisualsoftExportTask<TRecord> : BaseVisualsoftTask
    {
        #region Properties

        [Category("File Settings")]
        [DisplayName("Output File")]
        [Description("The file to export the records to.")]
        public QuaberiaObject OutputFile { get; set; }

        [Category("Export Settings")]
        [DisplayName("Page Size")]
        [Description("The number of records to download per page.")]
        public int PageSize { get; set; }

        [Category("Export Settings")]
        [DisplayName("Timeout")]
        [Description("The amount of time (in seconds) to wait for the Visualsoft API to respond to each request.")]
        public override int Timeout { get; set; }

        #endregion

        #region Constructors

        public BaseVisualsoftExportTask(string dataType)
        {
            // The default file name embeds the data type passed by the derived task; for example,
            // "customers" gives visualsoft_export_customers.xml.
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, string.Format("visualsoft_export_{0}.xml", dataType));
            // Default of 50 records per request. The first paging helper uses it as the page size,
            // and the second uses it as the batch length.
            PageSize = 50;
        }

        #endregion

        #region Methods

        protected override QuaberiaObject RunVisualsoftInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            using (Stream outFile = OutputFile.OpenWrite("Output File"))
            {
                List<TRecord> Records = GetRecords();

                // The root element comes from GetXmlRootElement: a record type with XmlType name X
                // is written under "XS".
                SerializeStreamHelper.Serialize(outFile, Records, GetXmlRootElement(typeof(TRecord)), null, null);

                // Exports have no separate failure set, so the input and output counts are the
                // same.
                InCount = OutCount = Records.Count;
            }

            LastResult = progress.Cancelled ? ResultCode.Cancelled : ResultCode.Success;
            return OutputFile.ToTaskReturnFile();
        }

        protected abstract List<TRecord> GetRecords();

        /// <summary>
        /// Pages by offset: getPage receives (PageSize, Start) and returns one page. The first
        /// response with a Result becomes the accumulator, and later pages append their Records to
        /// it, so metadata such as DateTime in the returned object comes from the first page.
        /// </summary>
        public VisualsoftResponse<TList> GetPaginatedData<TList>(Func<int, int, VisualsoftResponse<TList>> getPage) where TList: IVisualsoftList<TRecord>
        {
            VisualsoftResponse<TList> Result = null;
            VisualsoftResponse<TList> Page;

            int Start = 0;

            // The loop ends when a page holds fewer than PageSize records or progress is
            // cancelled. A full last page therefore costs one more request, which returns a short
            // or empty page.
            do
            {
                Parent.Log.Debug($"Fetching next page of results, starting from record {Start + 1}.", LogLevelEnum.Task);
                Page = getPage(PageSize, Start);
                if (Page.Result != null)
                {
                    if (Result == null)
                    {
                        Result = Page;
                    }
                    else
                    {
                        Result.Result.Records.AddRange(Page.Result.Records);
                    }
                    // The next offset is the number of records merged so far; for example, two
                    // pages of 50 give Start 100 for the third request.
                    Start = Result.Result.Records.Count;
                }
                else
                {
                    // A page with no Result aborts the whole export with an exception listing the
                    // API's errors one per line, and records already merged are lost.
                    if (Page.Errors != null && Page.Errors.Count > 0)
                    {
                        throw new Exception(string.Join(Environment.NewLine, Page.Errors));
                    }
                    else
                    {
                        throw new Exception("An unexpected error has occurred: The response from Visualsoft does not contain any results");
                    }
                }
            } while (Page.Result.Records.Count >= PageSize && !Parent.Progress.Cancelled);

            return Result;
        }
        
        /// <summary>
        /// Pages by input values instead of offsets: parameters are cut into chunks of PageSize and
        /// each chunk goes to getPage. For example, 120 parameters with PageSize 50 give batches of
        /// 50, 50 and 20. Empty parameters make no request and return null.
        /// </summary>
        public VisualsoftResponse<TList> GetPaginatedData<TInput, TList>(Func<IEnumerable<TInput>, VisualsoftResponse<TList>> getPage, IEnumerable<TInput> parameters) where TList : IVisualsoftList<TRecord>
        {
            VisualsoftResponse<TList> Result = null;
            VisualsoftResponse<TList> Page;

            int Start = 0;

            while (Start < parameters.Count()) 
            {
                var Batch = parameters.Skip(Start).Take(PageSize);

                Parent.Log.Debug("Fetching next page of results", LogLevelEnum.Task);
                Page = getPage(Batch);
                if (Page.Result != null)
                {
                    if (Result == null)
                    {
                        Result = Page;
                    }
                    else
                    {
                        Result.Result.Records.AddRange(Page.Result.Records);
                    }
                    // Advances by the size of the batch just sent, which is PageSize except for
                    // the last batch.
                    Start += Batch.Count();
                }
                else
                {
                    if (Page.Errors != null && Page.Errors.Count > 0)
                    {
                        throw new Exception(string.Join(Environment.NewLine, Page.Errors));
                    }
                    else
                    {
                        throw new Exception("An unexpected error has occurred: The response from Visualsoft does not contain any results");
                    }
                }
            }

            return Result;
        }

        #endregion
    }
}
