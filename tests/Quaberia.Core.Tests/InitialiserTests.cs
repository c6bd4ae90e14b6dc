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
        }
    }
}
