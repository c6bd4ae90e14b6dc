using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.GitHub;
using Quaberia.Core.Helpers;
using Quaberia.Core.Objects;
using Quaberia.Tests.Shared;
using Xunit;

namespace Quaberia.Core.Tests
{
    public class InitialiserTests
    {
        [Fact]
        public void TheInitialiserCataloguesTheTasksAndConnectionTypesOfTheProgramFolder()
        {
            var assemblies = Directory.GetFiles(WorkflowHost.ProgramFolder, "Quaberia.*.dll");

            WorkflowHost.RunInitialiser();

            var log = File.ReadAllText(Path.Combine(Path.GetDirectoryName(RunTime.ConnectionTypesFile), "initialiser_log.txt"));
            Assert.All(assemblies, a => Assert.Contains("Processing file " + a, log));
            Assert.Equal(typeof(GitHubConnection), ConnectionTypeCache.ExternalInstance.GetTypeByName("GitHub"));
            var tasks = SerializeHelper.Deserialize<List<TaskInfo>>(RunTime.TaskLibraryFile, "Tasks");
            Assert.NotEmpty(tasks);
            Assert.All(tasks, t => Assert.NotNull(Assembly.LoadFrom(Path.Combine(WorkflowHost.ProgramFolder, new AssemblyName(t.AssemblyName).Name + ".dll"))
                .GetType(t.TypeName).GetCustomAttribute<TaskAttribute>()));
            foreach (var part in new[] { "Quaberia.WeltaFen.Sage50", "Quaberia.WeltaFen.Sage200V10", "Quaberia.ERP.Sage50US" })
                Assert.Contains(tasks, t => new AssemblyName(t.AssemblyName).Name == part);
            // The Sage 50 UK tasks take the Sage 50 UK connection of Quaberia.Sage.Sage50.
            var connectionTypes = SerializeHelper.Deserialize<ConnectionTypes>(RunTime.ConnectionTypesFile, "ConnectionTypes");
            Assert.StartsWith("Quaberia.Sage.Sage50.Objects.Sage50Company, Quaberia.Sage.Sage50,", connectionTypes["Sage 50 UK"].TypeName);
            Assert.StartsWith("WeltaFen.Sage200V10.Helpers.Sage200Company, Quaberia.WeltaFen.Sage200V10,", connectionTypes["Sage 200 v10 (2015)"].TypeName);
            Assert.StartsWith("Quaberia.ERP.Sage50US.Sage50USConnection, Quaberia.ERP.Sage50US,", connectionTypes["Sage 50 US v2018.0"].TypeName);
        }
    }
}
