/*
 * Exports the site's customer groups to an output file. The task opens the file, connects, fetches
 * the group list and serializes it through SerializeStreamHelper. The list is written even when
 * the connection or the fetch fails; in that case it is empty and the result is Fail. The output
 * file becomes the task's return value only on success.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Common;
using Quaberia.Common.Serialization;
using Quaberia.Core.Extensions;
using Quaberia.Ecommerce.Magento.Objects;

namespace Quaberia.Ecommerce.Magento
{
    [Serializable]
    [Task(Consts.Tasks.ExportCustomerGroups, "Workflow")]
    [HelpLink(Consts.HelpLink.ExportCustomerGroups)]
    public class DownloadCustomerGroups : DownloadBase
    {
        /// <summary>
        /// Passes "customer_groups" to the base and takes Name from the same constant as the Task
        /// attribute.
        /// </summary>
        public DownloadCustomerGroups()
            : base ("customer_groups")
        {
            // Common --> Change based on component!
            base.Name = Consts.Tasks.ExportCustomerGroups;
        }

        #region RunInternal

        /// <summary>
        /// The input object is not read. The method returns a StaticValue object unless the fetch
        /// succeeds.
        /// </summary>
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);

            QuaberiaObject returnObj = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            // Starts empty so the serialize step after the inner try always has a list to write.
            List<CustomerGroup> objs = new List<CustomerGroup>();

            try
            {
                // Processing --> Change based on component!
                using (Stream outStream = OutputFile.OpenWrite("Output File"))
                {
                    try
                    {
                        // On a failed connection nothing is fetched, the empty list is still
                        // written, and returnObj keeps its StaticValue default.
                        if (this.Connect())
                        {
                            // Copies the returned array into a list. InCount and the success
                            // result are set only after the call returns, so a throw skips both.
                            objs = new List<CustomerGroup>(CustomerGroup.List(this.Site.Url, this.Site.KeepAlive, this.Site.User, this.Site.Password, this.Site.SessionId));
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
                        log.Error(ex.Message);
                        LastResult = ResultCode.Fail;
                    }									

                    // Runs after the inner catch, so the file is written on success and failure
                    // alike.
                    SerializeStreamHelper.Serialize(outStream, objs);

                    log.Debug(string.Format("{0} customer groups saved to {1}", objs.Count, OutputFile), LogLevelEnum.Task);
                    OutCount = InCount;
                }
            }
            catch (Exception ex)
            {
                // Reached only for failures in opening, writing or logging around the output
                // stream; fetch errors are handled by the inner catch.
                log.Error(ex.Message);
                LastResult = ResultCode.Fail;
            }

            progress.Complete();

            return returnObj;
        }

        #endregion
    }
}
