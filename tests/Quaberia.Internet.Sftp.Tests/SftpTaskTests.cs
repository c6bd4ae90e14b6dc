using System.Collections.Generic;
using System.IO;
using System.Linq;
using Quaberia.Core;
using Quaberia.Core.Connections;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Internet.Sftp.Objects;
using Quaberia.Tests.Shared;
using static Quaberia.Tests.Shared.TestFiles;
using Xunit;

namespace Quaberia.Internet.Sftp.Tests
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

    public class SftpTaskTests
    {
        public SftpTaskTests() => WorkflowHost.InitDatabases();

        static ConnectionPointer<SftpConnection> Pointer(SftpConnection connection) => new ConnectionPointer<SftpConnection>(connection);

        static ResultCode[] Results(Workflow workflow) => workflow.Tasks.Select(t => t.LastResult).ToArray();

        [Fact]
        public void SftpExportDownloadsEachFileByPasswordOrKeyAndFailsForAMissingOne()
        {
            var folder = SftpServer.NewFolder("download", "a.csv", "1,apple\n", "b.csv", "2,pear\n");
            var local = WorkflowHost.NewFolder("download");
            var kept = Path.Combine(local, "kept.csv");
            File.WriteAllText(kept, "kept");
            SftpDownload Download(SftpConnection connection, string name, string output) => new SftpDownload { ConnectionPointer = Pointer(connection), Directory = folder, Filename = name, OutputFile = FileValue(Path.Combine(local, output)) };
            var keep = Download(SftpServer.Connection(), "a.csv", "kept.csv");
            keep.OverwriteFile = false;

            var run = WorkflowHost.SaveAndRun("sftp-download", null, Download(SftpServer.Connection(), "a.csv", "a.csv"), Download(SftpServer.Connection(null), "b.csv", "b.csv"),
                Download(SftpServer.Connection(), "c.csv", "c.csv"), keep);

            Assert.Equal(new[] { ResultCode.Success, ResultCode.Success, ResultCode.Fail, ResultCode.SuccessNoData }, Results(run.Workflow));
            Assert.Equal("1,apple\n", File.ReadAllText(Path.Combine(local, "a.csv")));
            Assert.Equal("2,pear\n", File.ReadAllText(Path.Combine(local, "b.csv")));
            Assert.Equal("kept", File.ReadAllText(kept));
            Assert.Equal(1, run.Workflow.Tasks[2].ErrorCount);
        }

        [Fact]
        public void SftpDeleteRemovesEachFileAndFailsForAMissingFileAConnectionOrALogin()
        {
            var folder = SftpServer.NewFolder("delete", "a.txt", "a", "b.txt", "b", "c.txt", "c");
            var connection = Pointer(SftpServer.Connection());
            SftpDelete Delete(string name, ConnectionPointer<SftpConnection> pointer) => new SftpDelete { ConnectionPointer = pointer, Directory = folder, Filename = name };

            var run = WorkflowHost.SaveAndRun("sftp-delete", null, Delete("a.txt", connection), Delete("b.txt", connection), Delete("missing.txt", connection),
                Delete("c.txt", new ConnectionPointer<SftpConnection>()), Delete("c.txt", Pointer(SftpServer.Connection("wrong"))));

            Assert.Equal(new[] { ResultCode.Success, ResultCode.Success, ResultCode.Fail, ResultCode.Fail, ResultCode.Fail }, Results(run.Workflow));
            Assert.Equal(new[] { "c.txt" }, SftpServer.List(folder));
            Assert.Contains(run.Log.Warnings, w => w.Contains($"An error occurred when deleting file '{folder}/missing.txt'"));
            Assert.Contains("No SFTP connection has been specified", run.Log.Errors);
            Assert.Contains(run.Log.Errors, e => e.StartsWith("Failed to connect to SFTP"));
        }

        [Fact]
        public void SftpListFilesListsFilesRecursivelyIntoAFileOrMatchingOnesAsAList()
        {
            var folder = SftpServer.NewFolder("list", "a.xml", "a", "b.txt", "b", "sub/", null, "sub/c.xml", "c");
            var empty = SftpServer.NewFolder("list-empty");
            var output = Path.Combine(WorkflowHost.NewFolder("list"), "files.xml");
            var connection = Pointer(SftpServer.Connection());

            var run = WorkflowHost.SaveAndRun("sftp-list", null,
                new SftpListFiles { ConnectionPointer = connection, Directory = folder, ListRecursively = true, OutputFile = FileValue(output) },
                new SftpListFiles { ConnectionPointer = connection, Directory = empty, OutputFile = FileValue("") },
                new SftpListFiles { ConnectionPointer = connection, Directory = folder, ListRecursively = true, SearchPattern = "*.xml", OutputFile = FileValue("") }, new RecordOutput());

            Assert.Equal(new[] { ResultCode.SuccessData, ResultCode.SuccessNoData, ResultCode.SuccessData, ResultCode.Success }, Results(run.Workflow));
            List<string> listed;
            using (var file = File.OpenRead(output)) listed = Quaberia.Common.Serialization.SerializeStreamHelper.Deserialize<List<string>>(file);
            Assert.Equal(new[] { folder + "/a.xml", folder + "/b.txt", folder + "/sub/c.xml" }, listed.OrderBy(n => n));
            Assert.Equal(new[] { folder + "/a.xml" }, (List<string>)RecordOutput.Last.Value);
        }

        [Fact]
        public void SftpRepeaterRunsItsTasksForEachMatchingFile()
        {
            var folder = SftpServer.NewFolder("repeat", "a.txt", "a", "b.txt", "b", "c.log", "c");
            var connection = Pointer(SftpServer.Connection());
            var repeater = new SftpRepeater { ConnectionPointer = connection, Directory = folder, SearchPattern = "*.txt" };
            repeater.Tasks.Add(new SftpDelete { ConnectionPointer = connection, Filename = new QuaberiaObject(QuaberiaObjectType.VariableValue, "FullName") });

            var run = WorkflowHost.SaveAndRun("sftp-repeat", null, repeater);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(2, run.Workflow.Tasks[0].OutCount);
            Assert.Equal(new[] { "c.log" }, SftpServer.List(folder));
        }

        [Fact]
        public void SftpRenameRenamesEachFileWithOrWithoutATimestampAndFailsForAMissingOne()
        {
            var folder = SftpServer.NewFolder("rename", "a.txt", "a", "b.txt", "b");
            var connection = Pointer(SftpServer.Connection());
            SftpRename Rename(string name, string output) => new SftpRename { ConnectionPointer = connection, Directory = folder, Filename = name, OutputFile = output };
            var stamped = Rename("b.txt", "b2.txt");
            stamped.PrependTimestamp = true;
            stamped.TimestampFormat = "'T'";

            var run = WorkflowHost.SaveAndRun("sftp-rename", null, Rename("missing.txt", "x.txt"), Rename("a.txt", "renamed.txt"), stamped, new RecordOutput());

            Assert.Equal(new[] { ResultCode.Fail, ResultCode.Success, ResultCode.Success, ResultCode.Success }, Results(run.Workflow));
            Assert.Equal(new[] { "T_b2.txt", "renamed.txt" }, SftpServer.List(folder));
            Assert.Equal("a", SftpServer.Read(folder + "/renamed.txt"));
            Assert.Equal(folder + "/T_b2.txt", RecordOutput.Last.Value);
        }

        [Fact]
        public void SftpImportUploadsEachFileByPasswordOrKeyAndFailsForAWrongLogin()
        {
            var folder = SftpServer.NewFolder("upload", "b.csv", "old");
            var local = WorkflowHost.NewFolder("upload");
            SftpUpload Upload(string input, string output, SftpConnection connection) => new SftpUpload { ConnectionPointer = Pointer(connection), Directory = folder, InputFile = FileValue(input), OutputFile = output };

            var run = WorkflowHost.SaveAndRun("sftp-upload", null, Upload(Write(local, "c.csv", "3,plum\n"), "c.csv", SftpServer.Connection("wrong")),
                Upload(Write(local, "a.csv", "1,apple\n"), "a.csv", SftpServer.Connection()), Upload(Write(local, "b.csv", "2,pear\n"), "b.csv", SftpServer.Connection(null)), new RecordOutput());

            Assert.Equal(new[] { ResultCode.Fail, ResultCode.Success, ResultCode.Success, ResultCode.Success }, Results(run.Workflow));
            Assert.Equal(new[] { "a.csv", "b.csv" }, SftpServer.List(folder));
            Assert.Equal("1,apple\n", SftpServer.Read(folder + "/a.csv"));
            Assert.Equal("2,pear\n", SftpServer.Read(folder + "/b.csv"));
            Assert.Equal(folder + "/b.csv", RecordOutput.Last.Value);
        }
    }
}
