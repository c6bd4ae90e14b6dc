using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using ICSharpCode.SharpZipLib.Zip;
using Quaberia.Core;
using Quaberia.Core.Helpers;
using Quaberia.Core.Objects;
using Quaberia.Tasks.Objects;
using Quaberia.Tests.Shared;
using static Quaberia.Tests.Shared.TestFiles;
using Xunit;

namespace Quaberia.Tasks.Tests
{
    /// <summary>The tasks that list, move, merge, split and convert files.</summary>
    public class FileTaskTests
    {
        private static QuaberiaObject Folder(string path) => new QuaberiaObject(QuaberiaObjectType.UriValue, path);

        /// <summary>A folder holding the named files, each containing its own name.</summary>
        private static string FolderWith(string name, params string[] files)
        {
            var folder = WorkflowHost.NewFolder(name);
            foreach (var file in files)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(folder, file)));
                File.WriteAllText(Path.Combine(folder, file), file);
            }
            return folder;
        }

        private static string[] Names(string folder, string search = "*") => Directory.GetFiles(folder, search).Select(Path.GetFileName).OrderBy(n => n).ToArray();

        [Fact]
        public void ListAndCopyFilesCopiesTheMatchingFilesOnly()
        {
            var source = FolderWith("copy", "a.csv", "b.csv", "c.txt");
            var target = WorkflowHost.NewFolder("copy-to");

            var run = WorkflowHost.SaveAndRun("list-copy", null, new ListAndCopyFiles { Folder = Folder(source), Search = "*.csv", DestinationFolder = Folder(target) });

            Assert.Empty(run.Log.Errors);
            Assert.Equal(new[] { "a.csv", "b.csv" }, Names(target));
            Assert.Equal(3, Names(source).Length);
            Assert.Equal(2, run.Workflow.Tasks[0].OutCount);
        }

        [Fact]
        public void ListAndMoveFilesRecursesIntoSubFoldersWhenAsked()
        {
            var source = FolderWith("move", "a.xml", Path.Combine("sub", "b.xml"), "c.txt");
            var target = WorkflowHost.NewFolder("move-to");

            var run = WorkflowHost.SaveAndRun("list-move", null, new ListAndMoveFiles { Folder = Folder(source), Search = "*.xml", Recursive = true, DestinationFolder = Folder(target) });

            Assert.Empty(run.Log.Errors);
            Assert.Equal(new[] { "a.xml", "b.xml" }, Names(target));
            Assert.Equal(new[] { "c.txt" }, Names(source));
            Assert.Empty(Names(Path.Combine(source, "sub")));
        }

        [Fact]
        public void ListAndDeleteFilesDeletesTheMatchingFiles()
        {
            var source = FolderWith("delete", "a.tmp", "b.tmp", "keep.txt");

            var run = WorkflowHost.SaveAndRun("list-delete", null, new ListAndDeleteFiles { Folder = Folder(source), Search = "*.tmp" });

            Assert.Empty(run.Log.Errors);
            Assert.Equal(new[] { "keep.txt" }, Names(source));
        }

        [Fact]
        public void ListFilesWithNoMatchReportsNoDataAndAZipWithoutAnOutputFileFails()
        {
            var source = FolderWith("none", "a.txt", "b.txt");

            var run = WorkflowHost.SaveAndRun("list-none", null,
                new ListAndDeleteFiles { Folder = Folder(source), Search = "*.csv" },
                new ListAndZipFiles { Folder = Folder(source), OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue) });

            Assert.Equal(ResultCode.SuccessNoData, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[1].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("Output File"));
            Assert.Equal(new[] { "a.txt", "b.txt" }, Names(source));
        }

        [Fact]
        public void ListAndZipFilesZipsTheMatchingFiles()
        {
            var source = FolderWith("zip", "a.txt", "b.txt", "c.log");
            var zip = Path.Combine(WorkflowHost.NewFolder("zip-to"), "files.zip");

            var run = WorkflowHost.SaveAndRun("list-zip", null, new ListAndZipFiles { Folder = Folder(source), Search = "*.txt", OutputFile = FileValue(zip) });

            Assert.Empty(run.Log.Errors);
            using (var archive = new ZipFile(zip))
            {
                Assert.Equal(new[] { "a.txt", "b.txt" }, archive.Cast<ZipEntry>().Select(e => Path.GetFileName(e.Name)).OrderBy(n => n));
            }
        }

        [Fact]
        public void ListAndMergeXmlFilesMergesTheRecordsOfEachFile()
        {
            var source = WorkflowHost.NewFolder("merge");
            File.WriteAllText(Path.Combine(source, "one.xml"), "<Orders><Order>1</Order><Order>2</Order></Orders>");
            File.WriteAllText(Path.Combine(source, "two.xml"), "<Orders><Order>3</Order></Orders>");
            var output = Path.Combine(WorkflowHost.NewFolder("merged"), "merged.xml");

            var run = WorkflowHost.SaveAndRun("merge", null, new ListXmlFilesAndMerge { Folder = Folder(source), Search = "*", OutputFile = FileValue(output) });

            Assert.Empty(run.Log.Errors);
            Assert.Equal(new[] { "1", "2", "3" }, XDocument.Load(output).Descendants("Order").Select(o => o.Value).OrderBy(v => v));
        }

        [Fact]
        public void ListAndMergeXmlFilesWithAnUpperCaseSearchMergesTheMatchingFiles()
        {
            var source = WorkflowHost.NewFolder("merge-upper");
            File.WriteAllText(Path.Combine(source, "ONE.XML"), "<Orders><Order>1</Order></Orders>");
            File.WriteAllText(Path.Combine(source, "TWO.XML"), "<Orders><Order>2</Order></Orders>");
            var output = Path.Combine(WorkflowHost.NewFolder("merged-upper"), "merged.xml");

            var run = WorkflowHost.SaveAndRun("merge-upper", null, new ListXmlFilesAndMerge { Folder = Folder(source), Search = "*.XML", OutputFile = FileValue(output) });

            Assert.Empty(run.Log.Errors);
            Assert.Equal(new[] { "1", "2" }, XDocument.Load(output).Descendants("Order").Select(o => o.Value).OrderBy(v => v));
        }

        [Fact]
        public void XmlSplitAndRepeatRunsItsTasksOnEachPartThenDeletesThem()
        {
            var folder = WorkflowHost.NewFolder("split");
            var input = Path.Combine(folder, "orders.xml");
            File.WriteAllText(input, "<Orders>" + string.Concat(Enumerable.Range(1, 5).Select(i => $"<Order><Id>{i}</Id></Order>")) + "</Orders>");
            var parts = Path.Combine(folder, "parts");
            var copies = Path.Combine(folder, "copies");
            var split = new XmlSplitAndFileRepeater { InputFile = FileValue(input), OutputFolder = Folder(parts), XPathQuery = "/Orders/Order", RecordLimit = 2, RetentionOption = RetentionOptionEnum.Delete };
            split.Tasks.Add(new Filesystem.CopyFile
            {
                InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "@(Context.Current[\"FullName\"])") { UseRazorEngine = true },
                OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, copies + "/@(Context.Current[\"Name\"])") { UseRazorEngine = true }
            });

            var run = WorkflowHost.SaveAndRun("split", null, split);

            Assert.Empty(run.Log.Errors);
            Assert.Equal(new[] { "orders_1.xml", "orders_2.xml", "orders_3.xml" }, Names(copies));
            Assert.Equal(new[] { 2, 2, 1 }, Names(copies).Select(n => XDocument.Load(Path.Combine(copies, n)).Descendants("Order").Count()));
            Assert.Empty(Names(parts));
        }

        [Fact]
        public void QuaberiaCsvToQuaberiaXmlGroupsSalesOrderRowsIntoOrdersWithItems()
        {
            var folder = WorkflowHost.NewFolder("csv-xml");
            File.WriteAllText(Path.Combine(folder, "orders.csv"), "Id,CustomerAccountReference,ItemSku,ItemQty\r\nSO1,ACME,P1,2\r\nSO1,ACME,P2,1\r\nSO2,BOLT,P1,5\r\n");
            var task = new QuaberiaCSVtoQuaberiaXML { InputFile = FileValue(Path.Combine(folder, "orders.csv")), Mapping = MappingSpecification.SalesOrders, OutputFile = FileValue(Path.Combine(folder, "orders.xml")) };

            var run = WorkflowHost.SaveAndRun("csv-xml", null, task);

            Assert.Empty(run.Log.Errors);
            var orders = XDocument.Load(Path.Combine(folder, "orders.xml")).Root.Element("SalesOrders").Elements("SalesOrder").ToList();
            Assert.Equal(new[] { "SO1", "SO2" }, orders.Select(o => o.Element("Id").Value));
            Assert.Equal("ACME", orders[0].Element("CustomerAccountReference").Value);
            Assert.Equal(new[] { "P1:2", "P2:1" }, orders[0].Element("SalesOrderItems").Elements("Item").Select(i => i.Element("Sku").Value + ":" + i.Element("Qty").Value));
            Assert.Single(orders[1].Element("SalesOrderItems").Elements("Item"));
        }

        [Fact]
        public void AutoMapperTransformsTheInputWithTheMappingsXsltAndItsParameters()
        {
            WorkflowHost.Init();
            var tree = Path.Combine(RunTime.XsltDirectory, "AUTO_MAPPER_XSLTS", "Shop", "Orders", "Quaberia XML");
            Directory.CreateDirectory(tree);
            Directory.CreateDirectory(Path.Combine(RunTime.XsltDirectory, "Generic"));
            File.WriteAllText(Path.Combine(RunTime.XsltDirectory, "Generic", "Quaberia.xslt"), "<xsl:stylesheet version=\"1.0\" xmlns:xsl=\"http://www.w3.org/1999/XSL/Transform\"/>");
            File.WriteAllText(Path.Combine(tree, "SalesOrders.xslt"),
                "<xsl:stylesheet version=\"1.0\" xmlns:xsl=\"http://www.w3.org/1999/XSL/Transform\"><xsl:param name=\"Prefix\"/>" +
                "<xsl:template match=\"/\"><SalesOrders><xsl:for-each select=\"orders/order\"><SalesOrder><Id><xsl:value-of select=\"concat($Prefix, @no)\"/></Id></SalesOrder></xsl:for-each></SalesOrders></xsl:template></xsl:stylesheet>");
            var folder = WorkflowHost.NewFolder("auto-mapper");
            File.WriteAllText(Path.Combine(folder, "in.xml"), "<orders><order no=\"1\"/><order no=\"2\"/></orders>");
            var mapper = new AutoMapperTask { InputFile = FileValue(Path.Combine(folder, "in.xml")), OutputFile = FileValue(Path.Combine(folder, "out.xml")) };
            mapper.Mapping.InputFormat = "Shop";
            mapper.Mapping.InputType = "Orders";
            mapper.Mapping.OutputFormat = "Quaberia XML";
            mapper.Mapping.OutputType = "SalesOrders";
            mapper.Mapping.Parameters.Add(new VariableWithDescription("Prefix", "WEB-", false, "Order number prefix"));
            var unconfigured = new AutoMapperTask { InputFile = FileValue(Path.Combine(folder, "in.xml")), OutputFile = FileValue(Path.Combine(folder, "none.xml")) };

            var run = WorkflowHost.SaveAndRun("auto-mapper", null, mapper, unconfigured);

            Assert.Equal(new[] { "WEB-1", "WEB-2" }, XDocument.Load(Path.Combine(folder, "out.xml")).Descendants("Id").Select(i => i.Value));
            Assert.Equal(1, run.Workflow.Tasks[0].OutCount);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[1].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("has not been configured"));
            Assert.False(File.Exists(Path.Combine(folder, "none.xml")));
        }

        [Fact]
        public void CreateBackupZipsTheWorkingDirectory()
        {
            var output = Path.Combine(Path.GetTempPath(), "quaberia-backup-" + Guid.NewGuid().ToString("N"), "backup.zip");
            // The backup reads the working directory from the DataPath setting, which test runs
            // in other processes share.
            Core.Settings.Instance.DataPath = WorkflowHost.Init();

            var run = WorkflowHost.SaveAndRun("backup", null, new CreateBackup { OutputFile = FileValue(output) });

            Assert.Empty(run.Log.Errors);
            using (var archive = new ZipFile(output))
            {
                Assert.Contains("My Workflows/backup.wkf", archive.Cast<ZipEntry>().Select(e => e.Name));
            }
        }

        [Fact]
        public void IfMappingExistsLooksTheValueUpInTheNamedMapping()
        {
            WorkflowHost.Init();
            var mapping = new DataMapping { Name = "Couriers" };
            mapping.Mappings.Add(new Mapping("Royal Mail 24", "RM24"));
            mapping.Mappings.Add(new Mapping("DPD Next Day", "DPD"));
            SerializeHelper.Serialize(Path.Combine(RunTime.DataDirectory, Consts.Filename.DataMappings), new List<DataMapping> { mapping }, true);
            var exact = new IfMappingExists { MappingName = "Couriers", MatchValue = "DPD", MappingDirection = Documents.XML.MatchTypeEnum.To };
            exact.Tasks.Add(FlowTaskTests.Set("exact", "yes"));
            var fromExact = new IfMappingExists { MappingName = "Couriers", MatchValue = "DPD" };
            fromExact.Tasks.Add(FlowTaskTests.Set("fromExact", "yes"));
            var contains = new IfMappingExists { MappingName = "Couriers", MatchValue = "Royal Mail 24 (tracked)", ExactMatch = false, ContainsMatchDirection = Documents.XML.ContainsMatchTypeEnum.ValueContainsMapping };
            contains.Tasks.Add(FlowTaskTests.Set("contains", "yes"));

            var run = WorkflowHost.SaveAndRun("if-mapping", null, exact, fromExact, contains);

            Assert.Equal("yes", FlowTaskTests.Var(run.Workflow, "exact"));
            Assert.Null(FlowTaskTests.Var(run.Workflow, "fromExact"));
            Assert.Equal("yes", FlowTaskTests.Var(run.Workflow, "contains"));
        }
    }
}
