using System.Collections.Generic;
using System.IO;
using System.Linq;
using ICSharpCode.SharpZipLib.Zip;
using Quaberia.Core;
using Quaberia.Core.Database;
using Quaberia.Core.Helpers;
using Quaberia.Core.Log;
using Quaberia.Core.Objects;
using Quaberia.Filesystem;
using Quaberia.Filesystem.Objects;
using Quaberia.Tests.Shared;
using static Quaberia.Tests.Shared.TestFiles;
using Xunit;

namespace Quaberia.Filesystem.Tests
{
    public class FilesystemTaskTests
    {
        [Fact]
        public void CopyFileCopiesTheRecordsAndKeepsAnOutputItMustNotOverwrite()
        {
            var dir = WorkflowHost.NewFolder("copy");
            var input = Write(dir, "orders.csv", "1,apple\n2,pear\n");
            var output = Path.Combine(dir, "out", "copy.csv");

            var run = WorkflowHost.SaveAndRun("copy", null, new CopyFile { InputFile = FileValue(input), OutputFile = FileValue(output) });
            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal("1,apple\n2,pear\n", File.ReadAllText(output));

            var kept = Write(dir, "kept.csv", "old");
            var refused = WorkflowHost.SaveAndRun("copy-kept", null, new CopyFile { InputFile = FileValue(input), OutputFile = FileValue(kept), OverwriteFile = false });
            Assert.Equal(ResultCode.Fail, refused.Workflow.Tasks[0].LastResult);
            Assert.Equal("old", File.ReadAllText(kept));
        }

        [Fact]
        public void ZipFilesThenUnzipFilesRestoresFilesUnderTheRootWithAPassword()
        {
            var dir = WorkflowHost.NewFolder("zip");
            var a = Write(dir, "root/a.txt", "alpha");
            Write(dir, "root/sub/b.txt", "beta");
            var zip = Path.Combine(dir, "archive.zip");
            var target = Path.Combine(dir, "unzipped");

            var zipTask = new ZipFiles
            {
                Files = new QuaberiaObject(QuaberiaObjectType.ListValue, new List<string> { a, Path.Combine(dir, "root", "sub"), Path.Combine(dir, "missing.txt") }),
                RootDirectory = new QuaberiaObject(QuaberiaObjectType.UriValue, Path.Combine(dir, "root")),
                OutputFile = FileValue(zip),
                Password = "secret",
            };
            var unzip = new UnzipFiles { InputFile = FileValue(zip), Folder = new QuaberiaObject(QuaberiaObjectType.UriValue, target), Password = "secret" };
            var run = WorkflowHost.SaveAndRun("zip", null, zipTask, unzip);

            var zipped = (ZipFiles)run.Workflow.Tasks[0];
            Assert.Equal(ResultCode.Success, zipped.LastResult);
            Assert.Equal(2, zipped.OutCount);
            Assert.Equal(1, zipped.ErrorCount);
            Assert.Contains(run.Log.Warnings, w => w.Contains("missing.txt"));
            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[1].LastResult);
            Assert.Equal("alpha", File.ReadAllText(Path.Combine(target, "a.txt")));
            Assert.Equal("beta", File.ReadAllText(Path.Combine(target, "sub", "b.txt")));
        }

        [Fact]
        public void UnzipFilesSkipsAnEntryThatLeavesTheFolder()
        {
            var dir = WorkflowHost.NewFolder("unzip-slip");
            var zip = Path.Combine(dir, "evil.zip");
            using (var stream = new ZipOutputStream(File.Create(zip)))
            {
                foreach (var name in new[] { "../evil.txt", "good.txt", "README" })
                {
                    stream.PutNextEntry(new ZipEntry(name));
                    var bytes = System.Text.Encoding.UTF8.GetBytes(name);
                    stream.Write(bytes, 0, bytes.Length);
                }
            }
            var target = Path.Combine(dir, "out");

            var run = WorkflowHost.SaveAndRun("unzip-slip", null, new UnzipFiles { InputFile = FileValue(zip), Folder = new QuaberiaObject(QuaberiaObjectType.UriValue, target) });

            var task = run.Workflow.Tasks[0];
            Assert.Equal(2, task.OutCount);
            Assert.Equal(1, task.ErrorCount);
            Assert.True(File.Exists(Path.Combine(target, "good.txt")));
            Assert.Equal("README", File.ReadAllText(Path.Combine(target, "README")));
            Assert.False(File.Exists(Path.Combine(dir, "evil.txt")));
        }

        [Fact]
        public void DeleteFileDeletesEachListedFileAndWarnsOfAMissingOne()
        {
            var dir = WorkflowHost.NewFolder("delete");
            var files = new List<string> { Write(dir, "a.txt", "a"), Path.Combine(dir, "gone.txt"), Write(dir, "b.txt", "b") };

            var run = WorkflowHost.SaveAndRun("delete", null, new DeleteFile { InputFile = new QuaberiaObject(QuaberiaObjectType.ListValue, files) });

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Empty(Directory.GetFiles(dir));
            Assert.Contains(run.Log.Warnings, w => w.Contains("gone.txt"));
        }

        [Fact]
        public void IfFileExistsRunsItsTasksOnlyWhenTheFileIsLongerThanTheMinimum()
        {
            var dir = WorkflowHost.NewFolder("exists");
            var input = Write(dir, "data.txt", "12345");

            foreach (var (minimum, expected) in new[] { (4, true), (5, false) })
            {
                var output = Path.Combine(dir, $"copy{minimum}.txt");
                var condition = new FileExists { InputFile = FileValue(input), MinimumLength = minimum };
                condition.Tasks.Add(new CopyFile { InputFile = FileValue(input), OutputFile = FileValue(output) });

                WorkflowHost.SaveAndRun("exists" + minimum, null, condition);

                Assert.Equal(expected, File.Exists(output));
            }
        }

        [Fact]
        public void FileRepeaterMovesEachMatchingFileAndListFilesHandsTheMovedOnesToDeleteFile()
        {
            var dir = WorkflowHost.NewFolder("repeat");
            var inbox = Path.Combine(dir, "inbox");
            Write(inbox, "a.txt", "a");
            Write(inbox, "b.txt", "b");
            Write(inbox, "c.log", "c");
            var done = Path.Combine(dir, "done");
            var repeater = new FileRepeater { InputDirectory = new QuaberiaObject(QuaberiaObjectType.UriValue, inbox), Search = "*.txt" };
            repeater.Tasks.Add(new MoveFile { InputFile = new QuaberiaObject(QuaberiaObjectType.VariableValue, "FullName"), OutputFile = FileValue(Path.Combine(done, "moved.txt")), PrependTimestamp = true, TimestampFormat = "HHmmssfffffff" });

            var run = WorkflowHost.SaveAndRun("repeat", null, repeater,
                new ListFiles { Folder = new QuaberiaObject(QuaberiaObjectType.UriValue, done), Search = "*_moved.txt" },
                new DeleteFile { InputFile = new QuaberiaObject(QuaberiaObjectType.PreviousValue) });

            Assert.Equal(2, run.Workflow.Tasks[0].OutCount);
            Assert.Equal(new[] { "c.log" }, Directory.GetFiles(inbox).Select(Path.GetFileName));
            Assert.Equal(2, run.Workflow.Tasks[1].OutCount);
            Assert.Empty(Directory.GetFiles(done, "*_moved.txt"));
        }

        [Fact]
        public void FindAndReplaceTextReplacesAListInPlaceAndARegexIntoAnOutputFile()
        {
            var dir = WorkflowHost.NewFolder("replace");
            var input = Write(dir, "orders.txt", "id=1;status=NEW\nid=2;status=OLD\n");
            var output = Path.Combine(dir, "renumbered.txt");

            var run = WorkflowHost.SaveAndRun("replace", null,
                new FindAndReplaceText { InputFile = FileValue(input), Find = new QuaberiaObject(QuaberiaObjectType.ListValue, new List<string> { "NEW", "OLD" }), Replace = "DONE" },
                new FindAndReplaceText { InputFile = new QuaberiaObject(QuaberiaObjectType.PreviousValue), OverwriteInputFile = false, OutputFile = FileValue(output), Find = @"id=(\d)", Replace = "id=0$1" });

            // The second task reads the first one's output, which must be the rewritten input file.
            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[1].LastResult);
            Assert.Equal("id=1;status=DONE\nid=2;status=DONE\n", File.ReadAllText(input).Replace("\r", ""));
            Assert.Equal("id=01;status=DONE\nid=02;status=DONE\n", File.ReadAllText(output).Replace("\r", ""));
        }

        [Fact]
        public void ArchiveWorkflowDataZipsAndClearsTheWorkingFilesKeepingTheNewestArchive()
        {
            var dir = WorkflowHost.NewFolder("archive");
            var external = Write(dir, "external.txt", "kept");
            var archive = Path.Combine(dir, "archives");
            Write(archive, "old.zip", "");
            // Mono on Linux takes a file's creation time from its last write time.
            File.SetCreationTime(Path.Combine(archive, "old.zip"), System.DateTime.Now.AddDays(-2));
            File.SetLastWriteTime(Path.Combine(archive, "old.zip"), System.DateTime.Now.AddDays(-2));
            var task = new ArchiveWorkflowData
            {
                ArchiveDirectory = new QuaberiaObject(QuaberiaObjectType.UriValue, archive),
                ExternalFilesAndDirectories = new QuaberiaObject(QuaberiaObjectType.ListValue, new List<string> { external }),
                HouseKeepingSettings = new HouseKeepingSettings { Type = HouseKeepingSettingsTypeEnum.NumberOfArchives, Number = 1 },
            };
            var path = WorkflowHost.Save("archive", task);
            var working = RunTime.GetWorkingDirectory(path, true);
            Write(working, "orders.xml", "<Orders/>");
            Write(working, "lines.xml", "<Lines/>");

            // The program's job history: the archive is recorded against the run.
            WorkflowHost.InitDatabases();
            string recorded;
            using (var logDatabase = new LogDatabase(DatabaseConnectionManager.Instance.OpenConnection(DatabaseConnectionHelper.GetLogDatabaseConnection())))
            {
                var history = new DatabaseReportingRepository(logDatabase);
                var run = WorkflowHost.Run(path, null, new ReportingService(history));
                Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
                recorded = history.GetJobsForWorkflow(run.Workflow.Id).Single().ArchivePath;
            }

            Assert.Empty(Directory.GetFiles(working));
            Assert.True(File.Exists(external));
            var zip = Assert.Single(Directory.GetFiles(archive));
            Assert.EndsWith("_archive.zip", zip);
            Assert.Equal(zip, recorded);
            using (var zipFile = new ZipFile(zip))
            {
                Assert.Equal(new[] { "external.txt", "lines.xml", "orders.xml" }, zipFile.Cast<ZipEntry>().Select(e => e.Name).OrderBy(n => n));
            }
        }
    }
}
