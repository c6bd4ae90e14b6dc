using System.Linq;
using Quaberia.Core;
using Quaberia.Core.Objects;
using Quaberia.Tests.Shared;
using TxtLocalApi;
using Xunit;

namespace Quaberia.Mobile.Tests
{
    /// <summary>Keeps the output of the task before it.</summary>
    public class CaptureInput : Task
    {
        public static string Input;

        protected override QuaberiaObject RunInternal(Core.Interfaces.IProgress progress, Core.Interfaces.ILog log, QuaberiaObject input)
        {
            Input = input;
            LastResult = ResultCode.Success;
            return input;
        }
    }

    public class SendSmsTests
    {
        private static SendSMS Sms(string password, string message) => new SendSMS
        {
            Username = "shop", Password = password, From = "Quaberia", To = "447700900001,447700900002", Message = message, TestMode = true
        };

        [Fact]
        public void AMessageIsPostedToTheGatewayForEachNumberAndBadSendsFail()
        {
            using (var gateway = new TxtLocalApiServer("shop", "p&ss"))
            {
                gateway.Route("https://www.txtlocal.com/");
                var run = WorkflowHost.SaveAndRun("sms", null, Sms("wrong", "Hi"), Sms("p&ss", ""), Sms("p&ss", "Orders 1001 & 1002 = shipped"), new CaptureInput());

                Assert.Equal(new[] { ResultCode.Fail, ResultCode.Fail, ResultCode.Success, ResultCode.Success }, run.Workflow.Tasks.Select(t => t.LastResult).ToArray());
                var sent = gateway.Messages.Single();
                Assert.Equal(new[] { "Orders 1001 & 1002 = shipped", "Quaberia", "447700900001,447700900002", "1", "0", "" }, new[] { "message", "from", "selectednums", "test", "info", "group" }.Select(f => sent[f]));
                Assert.Equal("TestMode=1&From=Quaberia&SentTo=447700900001,447700900002", (string)((SendSMS)run.Workflow.Tasks[2]).Result);
                Assert.Equal("447700900001,447700900002", CaptureInput.Input);
                Assert.Equal(2, run.Log.Errors.Count(e => e.Contains("WebException")));
            }
        }
    }
}
