/*
 * Exports the site's stores in the same shape as the customer group export. It opens the output
 * file, connects, fetches the store list with the HTTP auth pair and session id, and serializes
 * the list. A failed connection or fetch still writes an empty list and sets the result to Fail.
 * Only a successful fetch returns the output file as the task's result.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Common;
using Quaberia.Common.Serialization;
using Quaberia.Ecommerce.Magento.Objects;
using Quaberia.Core.Extensions;

namespace Quaberia.Ecommerce.Magento
{
    [Serializable]
    [Task(Consts.Tasks.ExportStores, "Workflow")]
    [HelpLink(Consts.HelpLink.ExportStores)]
    public class DownloadStores : DownloadBase
    {
        public DownloadStores()
            : base ("stores")
        {
            // Common --> Change based on component!
            base.Name = Consts.Tasks.ExportStores;
        }

        #region RunInternal

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            QuaberiaObject returnObj = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            // Empty until the fetch succeeds, so any failure serializes an empty list.
            List<Store> objs = new List<Store>();

            try
            {
                // Processing --> Change based on component!
                using (Stream outStream = OutputFile.OpenWrite("Output File"))
                {
                    try
                    {
                        if (this.Connect())
                        {
                            // If List throws, control jumps to the inner catch before InCount or
                            // the success result is set.
                            objs = new List<Store>(Store.List(this.Site.Url, this.Site.KeepAlive, this.Site.HttpAuthUser, this.Site.HttpAuthPassword, this.Site.SessionId));
                            InCount = objs.Count;
                            LastResult = ResultCode.Success;
                            returnObj = OutputFile.ToTaskReturnFile();
                        }
                        else
                        {
                            log.Error(Consts.CONNECTION_ERROR);
                            LastResult = ResultCode.Fail;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Logs the exception object rather than only its message, unlike the
                        // customer group export.
                        log.Error(ex);
                        LastResult = ResultCode.Fail;
                    }

                    SerializeStreamHelper.Serialize(outStream, objs);

                    // InCount is not reset on failure, so on that path this logs whatever value it
                    // held before the run.
                    log.Debug(string.Format("{0} stores saved to {1}", InCount, OutputFile), LogLevelEnum.Task);
                    OutCount = InCount;
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
                LastResult = ResultCode.Fail;
            }

            return returnObj;
        }

        #endregion
    }
}
