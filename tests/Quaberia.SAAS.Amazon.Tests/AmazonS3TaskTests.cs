using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Quaberia.Core.Objects;
using Quaberia.Tests.Shared;
using Xunit;
using static Quaberia.SAAS.Amazon.Tests.S3Account;

namespace Quaberia.SAAS.Amazon.Tests
{
    public class AmazonS3TaskTests
    {
        [Fact]
        public void ImportFileUploadsEachFileUnderItsKeyAndAnUnknownAccessKeyIsRefused()
        {
            var s3 = Start();
            UploadFileTask Upload(string name, string content, string key, AmazonS3Connection connection) => new UploadFileTask
            {
                ConnectionPointer = Pointer(connection), Bucket = Text(Bucket), InputFile = NewFile("ImportFile", name, content), OutputFileName = Text(key)
            };

            var run = WorkflowHost.SaveAndRun("s3-import-files", null,
                Upload("orders.csv", "Id,Total\n1,9.99\n2,12.50\n", "orders/2024-03.csv", Connected),
                Upload("stock.xml", "<Stock><Item Sku=\"MUG\" Qty=\"4\"/></Stock>", "stock.xml", Connected));

            Assert.Equal(new[] { ResultCode.Success, ResultCode.Success }, run.Workflow.Tasks.Select(t => t.LastResult).ToArray());
            var objects = s3.Buckets[Bucket].Objects;
            Assert.Equal(new[] { "orders/2024-03.csv", "stock.xml" }, objects.Keys);
            Assert.Equal("Id,Total\n1,9.99\n2,12.50\n", Encoding.UTF8.GetString(objects["orders/2024-03.csv"].Data));
            Assert.Equal("<Stock><Item Sku=\"MUG\" Qty=\"4\"/></Stock>", Encoding.UTF8.GetString(objects["stock.xml"].Data));

            run = WorkflowHost.SaveAndRun("s3-import-file-refused", null, Upload("late.csv", "Id\n3\n", "late.csv", UnknownKey));

            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("The AWS Access Key Id you provided does not exist in our records."));
            Assert.False(s3.Buckets[Bucket].Objects.ContainsKey("late.csv"));
        }

        [Fact]
        public void ImportFileWithoutAnOutputNameUploadsUnderTheInputFilesName()
        {
            var s3 = Start();
            var upload = new UploadFileTask { ConnectionPointer = Pointer(Connected), Bucket = Text(Bucket), InputFile = NewFile("ImportFileByName", "returns.csv", "Id\n4\n") };

            var run = WorkflowHost.SaveAndRun("s3-import-file-by-name", null, upload);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "returns.csv" }, s3.Buckets[Bucket].Objects.Keys);
        }

        [Fact]
        public void ExportFileDownloadsEachObjectToItsFileAndAMissingKeyFails()
        {
            var s3 = Start();
            s3.AddObject(Bucket, "orders/2024-03.csv", Encoding.UTF8.GetBytes("Id,Total\n1,9.99\n"));
            s3.AddObject(Bucket, "orders/2024-04.csv", Encoding.UTF8.GetBytes("Id,Total\n2,12.50\n3,4.00\n"));
            DownloadFileTask Download(string key) => new DownloadFileTask
            {
                ConnectionPointer = Pointer(Connected), Bucket = Text(Bucket), FileName = Text(key), OutputFile = NewFile("ExportFile", Path.GetFileName(key))
            };
            var march = Download("orders/2024-03.csv");
            var april = Download("orders/2024-04.csv");

            // The next task uploads the file the download output, under another key.
            var copy = new UploadFileTask { ConnectionPointer = Pointer(Connected), Bucket = Text(Bucket), InputFile = new QuaberiaObject(QuaberiaObjectType.PreviousValue), OutputFileName = Text("copies/2024-04.csv") };

            var run = WorkflowHost.SaveAndRun("s3-export-files", null, march, april, copy);

            Assert.Equal(new[] { ResultCode.Success, ResultCode.Success, ResultCode.Success }, run.Workflow.Tasks.Select(t => t.LastResult).ToArray());
            Assert.Equal("Id,Total\n1,9.99\n", File.ReadAllText((string)march.OutputFile.Value));
            Assert.Equal("Id,Total\n2,12.50\n3,4.00\n", File.ReadAllText((string)april.OutputFile.Value));
            Assert.Equal("Id,Total\n2,12.50\n3,4.00\n", Encoding.UTF8.GetString(s3.Buckets[Bucket].Objects["copies/2024-04.csv"].Data));

            run = WorkflowHost.SaveAndRun("s3-export-file-missing", null, Download("orders/2024-05.csv"));

            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("The specified key does not exist."));
        }

        [Fact]
        public void ExportFileListWritesTheObjectsUnderTheFolderAndTellsWhetherThereWereAny()
        {
            var s3 = Start();
            var march = s3.AddObject(Bucket, "orders/2024-03.csv", Encoding.UTF8.GetBytes("Id,Total\n1,9.99\n"));
            s3.AddObject(Bucket, "orders/2024-04.csv", Encoding.UTF8.GetBytes("Id,Total\n2,12.50\n3,4.00\n"));
            s3.AddObject(Bucket, "stock.xml", Encoding.UTF8.GetBytes("<Stock/>"));
            var list = new ListFilesTask { ConnectionPointer = Pointer(Connected), Bucket = Text(Bucket), Prefix = Text("orders/"), OutputFile = NewFile("ExportFileList", "files.xml") };

            var run = WorkflowHost.SaveAndRun("s3-export-file-list", null, list);

            Assert.Equal(ResultCode.SuccessData, run.Workflow.Tasks[0].LastResult);
            var entries = XElement.Load((string)list.OutputFile.Value).Elements("ListEntry").ToArray();
            Assert.Equal(new[] { "orders/2024-03.csv", "orders/2024-04.csv" }, entries.Select(e => (string)e.Element("Name")));
            Assert.Equal(new[] { "16", "24" }, entries.Select(e => (string)e.Element("Size")));
            Assert.Equal(march.ETag, (string)entries[0].Element("ETag"));
            Assert.Equal("quaberia", (string)entries[0].Element("Owner").Element("DisplayName"));
            Assert.Equal("STANDARD", (string)entries[0].Element("StorageClass").Element("Value"));

            list.Prefix = Text("returns/");
            run = WorkflowHost.SaveAndRun("s3-export-file-list-empty", null, list);
            Assert.Equal(ResultCode.SuccessNoData, run.Workflow.Tasks[0].LastResult);
            Assert.Empty(XElement.Load((string)list.OutputFile.Value).Elements());

            list.Bucket = Text("quaberia-taken");
            run = WorkflowHost.SaveAndRun("s3-export-file-list-refused", null, list);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("Access Denied"));
        }

        [Fact]
        public void ExportFileListWritesEveryObjectOfAFolderLongerThanOnePage()
        {
            var s3 = Start();
            for (var i = 1; i <= 1001; i++)
            {
                s3.AddObject(Bucket, $"orders/{i:D4}.csv", Encoding.UTF8.GetBytes("Id\n" + i + "\n"));
            }
            var list = new ListFilesTask { ConnectionPointer = Pointer(Connected), Bucket = Text(Bucket), Prefix = Text("orders/"), OutputFile = NewFile("ExportFileListPages", "files.xml") };

            var run = WorkflowHost.SaveAndRun("s3-export-file-list-pages", null, list);

            Assert.Equal(ResultCode.SuccessData, run.Workflow.Tasks[0].LastResult);
            var names = XElement.Load((string)list.OutputFile.Value).Elements("ListEntry").Select(e => (string)e.Element("Name")).ToArray();
            Assert.Equal(1001, names.Length);
            Assert.Equal("orders/1001.csv", names.Last());
        }

        [Fact]
        public void ImportBucketCreatesEachBucketAndRefusesAnInvalidOrTakenName()
        {
            var s3 = Start();
            CreateBucket Create(string name) => new CreateBucket { ConnectionPointer = Pointer(Connected), Bucket = Text(name) };

            // Each new bucket, the task's output, gets a file from the next task.
            UploadFileTask Into(string content) => new UploadFileTask
            {
                ConnectionPointer = Pointer(Connected), Bucket = new QuaberiaObject(QuaberiaObjectType.PreviousValue), InputFile = NewFile("ImportBucket", "readme.txt", content), OutputFileName = Text("readme.txt")
            };

            var run = WorkflowHost.SaveAndRun("s3-import-buckets", null, Create("quaberia-reports"), Into("Reports"), Create("quaberia-invoices"), Into("Invoices"));

            Assert.All(run.Workflow.Tasks, t => Assert.Equal(ResultCode.Success, t.LastResult));
            Assert.Equal(new[] { "quaberia-invoices", "quaberia-reports", "quaberia-taken", "quaberia-test" }, s3.Buckets.Keys.OrderBy(k => k));
            Assert.Equal("quaberia", s3.Buckets["quaberia-reports"].Owner.DisplayName);
            Assert.Equal("Reports", Encoding.UTF8.GetString(s3.Buckets["quaberia-reports"].Objects["readme.txt"].Data));
            Assert.Equal("Invoices", Encoding.UTF8.GetString(s3.Buckets["quaberia-invoices"].Objects["readme.txt"].Data));

            run = WorkflowHost.SaveAndRun("s3-import-bucket-invalid", null, Create("Quaberia_Reports"));
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("The specified bucket is not valid."));

            run = WorkflowHost.SaveAndRun("s3-import-bucket-taken", null, Create("quaberia-taken"));
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("The requested bucket name is not available."));
            Assert.Equal("someone-else", s3.Buckets["quaberia-taken"].Owner.DisplayName);
            Assert.Equal(4, s3.Buckets.Count);
        }

        [Fact]
        public void ImportBucketSavedBeforeVersion2CreatesTheBucketItNamed()
        {
            var s3 = Start();
            var path = WorkflowHost.Save("s3-import-bucket-v1", new CreateBucket { AccessKey = Text(AccessKey), SecretKey = Text(Connected.SecretAccessKey), BucketName = Text("quaberia-reports") });
            File.WriteAllText(path, File.ReadAllText(path).Replace("Version=" + typeof(CreateBucket).Assembly.GetName().Version, "Version=1.0.0.0"));

            var run = WorkflowHost.Run(path);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Contains("quaberia-reports", s3.Buckets.Keys);
        }
    }
}
