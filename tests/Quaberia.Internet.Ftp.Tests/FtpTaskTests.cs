using System.Collections.Generic;
using System.IO;
using System.Linq;
using Quaberia.Core;
using Quaberia.Core.Connections;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Internet.Ftp.Objects;
using Quaberia.Tests.Shared;
using static Quaberia.Tests.Shared.TestFiles;
using Xunit;

namespace Quaberia.Internet.Ftp.Tests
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

    public class FtpTaskTests
    {
        public FtpTaskTests() => WorkflowHost.InitDatabases();

        static ConnectionPointer<FtpConnection> Pointer(FtpConnection connection) => new ConnectionPointer<FtpConnection>(connection);

        [Fact]
        public void FtpImportUploadsEachFileDirectlyOrUnderATemporaryNameOrFolder()
        {
            var folder = FtpServer.NewFolder("upload", "tmp/", null, "stock.csv", "old");
            var local = WorkflowHost.NewFolder("upload");
            var connection = Pointer(FtpServer.Connection());
            var direct = new FtpUpload { FtpConnectionPointer = connection, Directory = folder, InputFile = FileValue(Write(local, "orders.csv", "1,apple\n2,pear\n")) };
            var viaFile = new FtpUpload { FtpConnectionPointer = connection, Directory = folder, InputFile = FileValue(Write(local, "s.csv", "apple,10\n")), OutputFile = "stock.csv" };
            viaFile.TemporaryUploadSetting.Option = TemporaryUploadOption.TemporaryFile;
            var viaFolder = new FtpUpload { FtpConnectionPointer = connection, Directory = folder, InputFile = FileValue(Write(local, "prices.csv", "apple,0.5\n")) };
            viaFolder.TemporaryUploadSetting.Option = TemporaryUploadOption.TemporaryDirectory;

            var run = WorkflowHost.SaveAndRun("ftp-upload", null, direct, viaFile, viaFolder);

            Assert.All(run.Workflow.Tasks, t => Assert.Equal(ResultCode.Success, t.LastResult));
            Assert.Equal(new[] { "orders.csv", "prices.csv", "stock.csv", "tmp" }, FtpServer.List(folder));
            Assert.Empty(FtpServer.List(folder + "/tmp"));
            Assert.Equal("1,apple\n2,pear\n", FtpServer.Read(folder + "/orders.csv"));
            Assert.Equal("apple,10\n", FtpServer.Read(folder + "/stock.csv"));
            Assert.Equal("apple,0.5\n", FtpServer.Read(folder + "/prices.csv"));
        }

        [Fact]
        public void FtpImportThroughATemporaryFolderReplacesAnExistingFile()
        {
            var folder = FtpServer.NewFolder("upload-replace", "tmp/", null, "prices.csv", "old");
            var local = WorkflowHost.NewFolder("upload-replace");
            var upload = new FtpUpload { FtpConnectionPointer = Pointer(FtpServer.Connection()), Directory = folder, InputFile = FileValue(Write(local, "prices.csv", "apple,0.5\n")) };
            upload.TemporaryUploadSetting.Option = TemporaryUploadOption.TemporaryDirectory;

            var run = WorkflowHost.SaveAndRun("ftp-upload-replace", null, upload);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "prices.csv", "tmp" }, FtpServer.List(folder));
            Assert.Equal("apple,0.5\n", FtpServer.Read(folder + "/prices.csv"));
        }

        [Fact]
        public void FtpImportWithoutAnInputFileFailsAndOfAnExistingOneWithoutOverwriteSkips()
        {
            var folder = FtpServer.NewFolder("upload-rejected", "orders.csv", "kept");
            var local = WorkflowHost.NewFolder("upload-rejected");
            var connection = Pointer(FtpServer.Connection());
            var missing = new FtpUpload { FtpConnectionPointer = connection, Directory = folder, InputFile = FileValue("") };
            var existing = new FtpUpload { FtpConnectionPointer = connection, Directory = folder, InputFile = FileValue(Write(local, "orders.csv", "new")), OverwriteFile = false };

            var run = WorkflowHost.SaveAndRun("ftp-upload-rejected", null, missing, existing);

            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("A file name must be provided in the Input File setting"));
            Assert.Equal(ResultCode.SuccessNoData, run.Workflow.Tasks[1].LastResult);
            Assert.Equal(new[] { "orders.csv" }, FtpServer.List(folder));
            Assert.Equal("kept", FtpServer.Read(folder + "/orders.csv"));
        }

        [Fact]
        public void FtpExportDownloadsEachFileAndFailsForAMissingOne()
        {
            var folder = FtpServer.NewFolder("download", "a.csv", "1,apple\n", "b.csv", "2,pear\n");
            var local = WorkflowHost.NewFolder("download");
            var connection = Pointer(FtpServer.Connection());
            var kept = Write(local, "kept.csv", "kept");
            FtpDownload Download(string name, string output) => new FtpDownload { FtpConnectionPointer = connection, Directory = folder, Filename = name, OutputFile = FileValue(Path.Combine(local, output)) };
            var keep = Download("a.csv", "kept.csv");
            keep.OverwriteFile = false;

            var run = WorkflowHost.SaveAndRun("ftp-download", null, Download("a.csv", "a.csv"), Download("b.csv", "b.csv"), Download("c.csv", "c.csv"), keep);

            var tasks = run.Workflow.Tasks;
            Assert.Equal(new[] { ResultCode.Success, ResultCode.Success, ResultCode.Fail, ResultCode.SuccessNoData }, tasks.Select(t => t.LastResult).ToArray());
            Assert.Equal("1,apple\n", File.ReadAllText(Path.Combine(local, "a.csv")));
            Assert.Equal("2,pear\n", File.ReadAllText(Path.Combine(local, "b.csv")));
            Assert.Equal("kept", File.ReadAllText(kept));
            Assert.Equal(1, tasks[2].ErrorCount);
        }

        [Fact]
        public void FtpDeleteRemovesFilesByNameOrRootedPathAndFailsWithoutAConnectionOrAFile()
        {
            var folder = FtpServer.NewFolder("delete", "a.txt", "a", "b.txt", "b", "c.txt", "c");
            var connection = Pointer(FtpServer.Connection());

            var run = WorkflowHost.SaveAndRun("ftp-delete", null,
                new FtpDelete { FtpConnectionPointer = connection, Directory = folder, Filename = "a.txt" },
                new FtpDelete { FtpConnectionPointer = connection, Directory = "/elsewhere", Filename = folder + "/b.txt" },
                new FtpDelete { FtpConnectionPointer = connection, Directory = folder, Filename = "missing.txt" },
                new FtpDelete { Directory = folder, Filename = "c.txt" });

            var tasks = run.Workflow.Tasks;
            Assert.Equal(new[] { ResultCode.Success, ResultCode.Success, ResultCode.Fail, ResultCode.Fail }, tasks.Select(t => t.LastResult).ToArray());
            Assert.Equal(new[] { "c.txt" }, FtpServer.List(folder));
            Assert.Contains(run.Log.Errors, e => e.Contains("No connection to an FTP server has been selected"));
        }

        [Fact]
        public void FtpListFilesListsMatchingFilesRecursivelyIntoAFileOrAsAList()
        {
            var folder = FtpServer.NewFolder("list", "a.xml", "a", "b.txt", "b", "sub/", null, "sub/c.xml", "c");
            var empty = FtpServer.NewFolder("list-empty");
            var output = Path.Combine(WorkflowHost.NewFolder("list"), "files.xml");
            var connection = Pointer(FtpServer.Connection());

            var run = WorkflowHost.SaveAndRun("ftp-list", null,
                new FtpListFiles { FtpConnectionPointer = connection, Directory = folder, ListRecursively = true, SearchPattern = "*.xml", OutputFile = FileValue(output) },
                new FtpListFiles { FtpConnectionPointer = connection, Directory = empty, OutputFile = FileValue("") },
                new FtpListFiles { FtpConnectionPointer = connection, Directory = folder, OutputFile = FileValue("") }, new RecordOutput());

            var tasks = run.Workflow.Tasks;
            Assert.Equal(new[] { ResultCode.Success, ResultCode.SuccessNoData, ResultCode.Success, ResultCode.Success }, tasks.Select(t => t.LastResult).ToArray());
            var listed = Quaberia.Common.Serialization.SerializeStreamHelper.Deserialize<List<string>>(File.OpenRead(output));
            Assert.Equal(new[] { "a.xml", "sub/c.xml" }, listed.OrderBy(n => n));
            Assert.Equal(new[] { "a.xml", "b.txt" }, ((List<string>)RecordOutput.Last.Value).OrderBy(n => n));
        }

        [Fact]
        public void FtpRepeaterRunsItsTasksForEachMatchingFile()
        {
            var folder = FtpServer.NewFolder("repeat", "a.txt", "a", "b.txt", "b", "c.log", "c");
            var connection = Pointer(FtpServer.Connection());
            var repeater = new FtpRepeater { FtpConnectionPointer = connection, Directory = folder, SearchPattern = "*.txt" };
            repeater.Tasks.Add(new FtpDelete { FtpConnectionPointer = connection, Filename = new QuaberiaObject(QuaberiaObjectType.VariableValue, "FullName") });

            var run = WorkflowHost.SaveAndRun("ftp-repeat", null, repeater);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(2, run.Workflow.Tasks[0].OutCount);
            Assert.Equal(new[] { "c.log" }, FtpServer.List(folder));
        }

        [Fact]
        public void FtpRenameRenamesFilesReplacingAnExistingOneOnlyWhenAllowed()
        {
            var folder = FtpServer.NewFolder("rename", "a.txt", "a", "b.txt", "b", "c.txt", "c", "old.txt", "old");
            var connection = Pointer(FtpServer.Connection());
            FtpRename Rename(string name, string output, bool overwrite) => new FtpRename { FtpConnectionPointer = connection, Directory = folder, Filename = name, OutputFile = output, OverwriteFile = overwrite };

            var run = WorkflowHost.SaveAndRun("ftp-rename", null, Rename("a.txt", "renamed.txt", false), Rename("c.txt", "renamed.txt", false),
                Rename("missing.txt", "x.txt", true), Rename("b.txt", "old.txt", true), new RecordOutput());

            var tasks = run.Workflow.Tasks;
            Assert.Equal(new[] { ResultCode.Success, ResultCode.Fail, ResultCode.Fail, ResultCode.Success }, tasks.Take(4).Select(t => t.LastResult).ToArray());
            Assert.Equal(folder + "/old.txt", RecordOutput.Last.Value);
            Assert.Equal(new[] { "c.txt", "old.txt", "renamed.txt" }, FtpServer.List(folder));
            Assert.Equal("b", FtpServer.Read(folder + "/old.txt"));
            Assert.Equal("a", FtpServer.Read(folder + "/renamed.txt"));
        }

        [Fact]
        public void FtpRenameGivesAFileANameWithASpace()
        {
            var folder = FtpServer.NewFolder("rename-space", "a.txt", "a");

            var run = WorkflowHost.SaveAndRun("ftp-rename-space", null, new FtpRename { FtpConnectionPointer = Pointer(FtpServer.Connection()), Directory = folder, Filename = "a.txt", OutputFile = "stock list.txt" });

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "stock list.txt" }, FtpServer.List(folder));
        }
    }
}
