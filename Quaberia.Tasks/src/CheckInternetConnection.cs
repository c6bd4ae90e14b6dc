/*
 * Decides a workflow condition by pinging two public hosts in turn, treating a successful reply
 * from either as a working internet connection. The outcome is stored in ConditionMet and
 * LastResult. The ConditionTask base run is then called, on both the success and the failure path,
 * and its return becomes the task's output.
 */
namespace Quaberia.Tasks
{
    using System;
    using System.CodeDom;
    using System.Windows.Forms;
    using Quaberia.Core;
    using Quaberia.Core.Attributes;
    using Quaberia.Core.Interfaces;
    using Quaberia.Core.Objects;
    using ZO = Quaberia.Core.Objects.QuaberiaObject;

    [Serializable]
    [SystemAttribute("Other", "Quaberia")]
    [TaskAttribute("Check Internet Connection", "Workflow")]
    [HelpLink("quaberia-core/check-internet-connection.html")]
    public class CheckInternetConnection : ConditionTask
    {
        public CheckInternetConnection()
        {
            Name = "Check Internet Connection";
        }

        protected override ZO RunInternal(IProgress progress, ILog log, ZO input)
        {
            progress.Update(0);
            ZO output = new ZO();
            try
            {
                // The || short-circuits, so the second host is pinged only when the first reply is
                // not Success; with a 10-second timeout each, a dead connection can wait about 20
                // seconds here.
                if (Ping("www.google.com") == System.Net.NetworkInformation.IPStatus.Success || Ping("www.yahoo.com") == System.Net.NetworkInformation.IPStatus.Success)
                {
                    log.Debug("Internet connection available");
                    this.ConditionMet = true;
                }
                else
                {
                    log.Debug("No connection to the internet");

                    this.ConditionMet = false;
                }
                this.LastResult = Core.Objects.ResultCode.Success;
            }
            catch (Exception ex)
            {
                // Ping.Send throws rather than returning a status for some failures, such as a
                // host name that cannot be resolved, so an offline machine can end here with the
                // condition false and the result Fail.
                log.Error(ex.Message);
                System.Console.WriteLine(ex.StackTrace);
                this.ConditionMet = false;
                this.LastResult = Core.Objects.ResultCode.Fail;
            }
            output = base.RunInternal(progress, log, input);
            progress.Complete();

            return output;
        }

        private System.Net.NetworkInformation.IPStatus Ping(string host)
        {
            System.Net.NetworkInformation.Ping ping = new System.Net.NetworkInformation.Ping();
            // The timeout is in milliseconds, so 10000 waits up to 10 seconds for a reply.
            return ping.Send(host, 10000).Status;
        }
    }
}
