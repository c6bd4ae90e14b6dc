using System;
using System.IO;
using System.Linq;
using Quaberia.Core.Objects;
using Quaberia.Tests.Shared;
using WeltaFen.Objects;
using Xunit;
using static Quaberia.Tests.Shared.TestFiles;
using static WeltaFen.Sage50.Tests.TestCompany;

namespace WeltaFen.Sage50.Tests
{
    public class ProjectTests
    {
        [Fact]
        public void ImportProjectsAddsProjectsFailingAnUnknownCustomerThenExportProjectsWritesThem()
        {
            new OrderTests();
            var workspace = Open();
            if (Records("ProjectStatus").Count == 0)
            {
                Add(workspace, "ProjectStatus", ("REFERENCE", "ACTIVE"), ("IS_DEFAULT", 1), ("STATUS_ID", 1));
                Add(workspace, "ProjectStatus", ("REFERENCE", "CLOSED"), ("IS_DEFAULT", 0), ("STATUS_ID", 2));
            }
            workspace.Disconnect();
            var company = new Company();
            foreach (var (reference, account) in new[] { ("KITCHEN", "SHOP01"), ("ROOF", "SHOP01"), ("GARDEN", "NOSUCH") })
            {
                var project = new Project { Id = "pr-" + reference, Reference = reference, Name = reference + " job", Status = "ACTIVE", AccountReference = account,
                    StartDate = new DateTime(2024, 4, 1), EndDate = new DateTime(2024, 5, 1) };
                project.ProjectAddress.Country = "United Kingdom";
                company.Projects.Add(project);
            }
            var file = Input("projects", company);
            var folder = Path.GetDirectoryName(file);
            var import = new ImportProjects { ConnectionPointer = Connection, InputFile = FileValue(file), SuccessFile = FileValue(file + ".ok"), FailFile = FileValue(file + ".fail") };
            var export = new ExportProjects { ConnectionPointer = Connection, OutputFile = FileValue(Path.Combine(folder, "export.xml")) };
            export.ExportSettings.ExportType = ExportTypeEnum.All;

            var (workflow, log) = WorkflowHost.SaveAndRun("projects", null, import, export);

            var projects = Records("Project").ToDictionary(p => p.Text("REFERENCE"));
            Assert.Equal("KITCHEN job", projects["KITCHEN"].Text("NAME"));
            Assert.Equal("SHOP01", projects["ROOF"].Text("CUSTOMER_REF"));
            Assert.False(projects.ContainsKey("GARDEN"));
            Assert.Equal("pr-GARDEN", Output(file + ".fail").Projects.Cast<Project>().Single().Id);
            Assert.True(workflow.Tasks[1].Success, log.All);
            var exported = Output(Path.Combine(folder, "export.xml")).Projects.Cast<Project>().ToList();
            Assert.Equal(new[] { "KITCHEN", "ROOF" }, exported.Select(p => p.Reference).OrderBy(r => r));
            Assert.All(exported, p => Assert.Equal("ACTIVE", p.Status));
            Assert.All(exported, p => Assert.Equal("SHOP01", p.AccountReference));
        }
    }
}
