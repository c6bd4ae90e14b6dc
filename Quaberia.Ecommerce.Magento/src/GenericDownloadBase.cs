/*
 * Runs a two-stage download. A subclass supplies the item list, and when detailed download is on,
 * each item is expanded one at a time through GenerateDownloadInfo. The collected results are
 * serialized as one list to the task's output file. Connect and TaskValidation gate the work,
 * progress is reported per item, and cancellation ends the loop early. The output stream is opened
 * first, and the list is written even after a failure or cancellation, so the file holds whatever
 * was gathered.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;

using Quaberia.Common.Serialization;
using Quaberia.Core.Attributes;
using Quaberia.Core.Editors;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.Magento.Objects;

namespace Quaberia.Ecommerce.Magento
{
    /// <summary>
    /// Because InfoType must derive from ListType, the default GenerateDownloadInfo and the
    /// non-detailed path can cast list items directly.
    /// </summary>
    [Serializable]
    public abstract class GenericDownloadBase<ListType, InfoType> : DownloadBase 
        where ListType : BaseObject
        where InfoType : ListType
    {
        /// <summary>
        /// Set at the start of RunInternal, so subclass hooks called during the run can reach the
        /// same log and progress.
        /// </summary>
        protected ILog _log;
        protected IProgress _progress;
        private string _objectTypeName;

        #region Task Properties

        [Category("Magento Settings")]
        [DisplayName("Download Detailed")]
        [Description("Specifies if the detailed data should be downloaded or just the list.")]
        public virtual bool DownloadDetailed { get; set; }

        #endregion

        #region Tasks

        /// <summary>
        /// Default Constructor
        /// </summary>
        public GenericDownloadBase(string objectTypeName, string fileType) :
            base(fileType)
        {
            Name = "Generic Download Base";
            _objectTypeName = objectTypeName;
            DownloadDetailed = true;
        }

        protected abstract List<ListType> GenerateDownloadList();
        protected virtual bool TaskValidation(out string message)
        {
            message = string.Empty;
            return true;
        }
        /// <summary>
        /// When the two types differ and this is not overridden, the cast throws. The detailed loop
        /// then logs a warning, and because the as-cast yields null, the item is dropped.
        /// </summary>
        protected virtual InfoType GenerateDownloadInfo(ListType listType)
        {
            return (InfoType)listType;
        }
        protected abstract string GetObjectId(ListType listType);

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            _progress = progress;
            _log = log;
            _progress.Update(0);
            // Stays an empty file-valued object unless the run reaches the success path.
            QuaberiaObject Result = new QuaberiaObject(QuaberiaObjectType.FileValue);
            List<InfoType> downloadList = new List<InfoType>();
            try
            {
                using (Stream outputFileStream = OutputFile.OpenWrite("Output File"))
                {
                    try
                    {
                        if (Connect())
                        {

                            string message;
                            if (!TaskValidation(out message))
                            {
                                throw new Exception(message);
                            }

                            List<ListType> Items = GenerateDownloadList();

                            // InCount records how many items were listed. iCount is a float so
                            // that the progress ratio below is not integer division.
                            float iCount = InCount = Items.Count;
                            int itemIndex = 0;

                            if (DownloadDetailed)
                            {
                                log.Info(string.Format("Downloading details for {0} {1}(s).", iCount, _objectTypeName));
                                InfoType infoType = default(InfoType);
                                foreach (ListType item in Items)
                                {
                                    if (progress.Cancelled) break;
                                    // Progress is reported before each item from its zero-based
                                    // index. With 3 items the updates are 0, 33 and 67 (33.3 and
                                    // 66.7 rounded), then 100 after the loop.
                                    progress.Update(Convert.ToInt32(((float)itemIndex++ / iCount) * 100.0f));
                                    try
                                    {
                                        infoType = GenerateDownloadInfo(item);
                                    }
                                    catch (Exception ex)
                                    {
                                        log.Warning(string.Format("Failed to download the full info for {0} with id {1} : {2}",
                                            _objectTypeName,
                                            GetObjectId(item),
                                            ex.Message));
                                        // On failure the plain list item is kept as a fallback when
                                        // it is already of InfoType; otherwise it is left out.
                                        infoType = item as InfoType;
                                    }
                                    finally {
                                        // The finally adds whatever the try or the catch produced,
                                        // skipping null, then resets the variable before the next
                                        // item.
                                        if (infoType != null) { downloadList.Add(infoType); }
                                        infoType = default(InfoType);
                                    }
                                }
                            }
                            else
                            {
                                if (Items != null && Items.Count > 0)
                                {
                                    // This cast only succeeds when the items are already of
                                    // InfoType at runtime, which holds when both types are the
                                    // same.
                                    downloadList.AddRange(Items.ConvertAll(item => (InfoType)item));
                                }
                            }
                            progress.Update(100);
                            // A cancelled run also reaches this point and is recorded as
                            // Cancelled; its file holds only the items finished before the break.
                            LastResult = progress.Cancelled ? ResultCode.Cancelled : ResultCode.Success;

                            Result = this.OutputFile.ToTaskReturnFile();
                        }
                        else
                        {
                            log.Error("Unable to connect to Magento.");
                            LastResult = ResultCode.ConnectionFailed;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any exception from validation, listing or the non-detailed cast lands
                        // here and is recorded as ConnectionFailed. The serialization below still
                        // runs.
                        log.Error(ex);
                        LastResult = ResultCode.ConnectionFailed;
                    }
                    SerializeStreamHelper.Serialize<List<InfoType>>(outputFileStream, downloadList);
                    log.Debug(string.Format("{0} {1}s saved to {2}", downloadList.Count, _objectTypeName, OutputFile), LogLevelEnum.Task);
                    // OutCount copies the listed count rather than downloadList.Count, so items
                    // dropped in the detailed loop do not lower it.
                    OutCount = InCount;
                }
            }
            catch (Exception ex)
            {
                // Catches failures to open the output file and serialization errors, which are
                // also recorded as ConnectionFailed.
                log.Error(ex);
                LastResult = ResultCode.ConnectionFailed;
            }
            // Completion is signalled on every path, after both catches.
            progress.Complete();

            return Result;
        }
        #endregion
    }
}
