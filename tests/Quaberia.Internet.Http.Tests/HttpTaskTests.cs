using System;
using System.IO;
using System.Linq;
using Quaberia.Core;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Tests.Shared;
using Xunit;

namespace Quaberia.Internet.Http.Tests
{
    /// <summary>Keeps the output of the task before it.</summary>
    public class RecordOutput : Task
    {
        public static QuaberiaObject Last;

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            Last = input;
            LastResult = ResultCode.Success;
            return input;
        }
    }

    public class HttpTaskTests : IDisposable
    {
        readonly HttpServer _server = new HttpServer();

        public HttpTaskTests() => WorkflowHost.Init();

        public void Dispose() => _server.Dispose();

        HttpTask Http(HttpMethod method, string path, string input = null, string outputFile = "") => new HttpTask
        {
            Method = method, Url = _server.Url + path, OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, outputFile),
            Input = input == null ? new QuaberiaObject(QuaberiaObjectType.FileValue) : new QuaberiaObject(QuaberiaObjectType.StaticValue, input)
        };

        [Fact]
        public void HttpTaskSendsAFileAFormAndCompressedDataThenDownloadsAndDeletesWhatItSent()
        {
            var dir = WorkflowHost.NewFolder("http");
            var orders = Path.Combine(dir, "orders.csv");
            File.WriteAllText(orders, "1,apple\n2,pear\n");
            var post = Http(HttpMethod.POST, "orders");
            post.Input = new QuaberiaObject(QuaberiaObjectType.FileValue, orders);
            post.HeaderValues.Add(new Variable("X-Api-Key", "k1"));
            var put = Http(HttpMethod.PUT, "customers", "gold & silver");
            put.FormValues.Add(new Variable("name", "Ann Lee"));
            put.FormValues.Add(new Variable("city", "York"));
            put.ContentsField = "notes";
            var patch = Http(HttpMethod.PATCH, "stock", "apple,10\npear,4\n");
            patch.CompressData = true;
            var copy = Path.Combine(dir, "copy.csv");

            var run = WorkflowHost.SaveAndRun("http", null, post, put, patch, Http(HttpMethod.DELETE, "stock"),
                Http(HttpMethod.GET, "orders", outputFile: copy), Http(HttpMethod.GET, "customers"), new RecordOutput());

            Assert.All(run.Workflow.Tasks, t => Assert.Equal(ResultCode.Success, t.LastResult));
            var sentOrders = _server.Sent("/orders")[0];
            Assert.Equal("1,apple\n2,pear\n", sentOrders.Body);
            Assert.Equal("k1", sentOrders.Headers["X-Api-Key"]);
            Assert.Equal("Quaberia Software Ltd/Quaberia", sentOrders.Headers["User-Agent"]);
            Assert.Equal("name=Ann+Lee&city=York&notes=gold+%26+silver", _server.Sent("/customers")[0].Body);
            var sentStock = _server.Sent("/stock");
            Assert.Equal(new[] { "PATCH", "DELETE" }, sentStock.Select(r => r.Method).ToArray());
            Assert.Equal("apple,10\npear,4\n", sentStock[0].Body);
            Assert.Equal("gzip", sentStock[0].Headers["Content-Encoding"]);
            Assert.Null(_server.Stored("/stock"));
            Assert.Equal("1,apple\n2,pear\n", File.ReadAllText(copy));
            Assert.Equal("name=Ann+Lee&city=York&notes=gold+%26+silver", RecordOutput.Last.Value);
        }

        [Fact]
        public void HttpTaskFailsForAnAnswerWithAnErrorAfterItsRetriesAndForAnEmptyUrl()
        {
            var error = Path.Combine(WorkflowHost.NewFolder("http-error"), "error.txt");
            var missing = Http(HttpMethod.GET, "missing", outputFile: error);
            missing.Retries = 2;
            var noUrl = Http(HttpMethod.POST, "", "1,apple");
            noUrl.Url = "";

            var run = WorkflowHost.SaveAndRun("http-error", null, missing, Http(HttpMethod.POST, "nothing", ""), noUrl);

            Assert.Equal(new[] { ResultCode.Fail, ResultCode.Success, ResultCode.Fail }, run.Workflow.Tasks.Select(t => t.LastResult).ToArray());
            Assert.Equal(3, _server.Sent("/missing").Count);
            Assert.Equal("No resource at /missing", File.ReadAllText(error));
            Assert.Equal(1, run.Workflow.Tasks[0].ErrorCount);
            Assert.Equal(new[] { "/missing", "/missing", "/missing", "/nothing" }, _server.Requests.Select(r => r.Path).ToArray());
        }
    }
}
