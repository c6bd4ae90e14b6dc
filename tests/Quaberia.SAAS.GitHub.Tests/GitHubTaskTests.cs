using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using GitHubApi;
using Quaberia.Core;
using Quaberia.Core.Connections;
using Quaberia.Core.GitHub;
using Quaberia.Core.Objects;
using Quaberia.SAAS.GitHub.Tasks;
using Quaberia.Tests.Shared;
using Xunit;

namespace Quaberia.SAAS.GitHub.Tests
{
    public class GitHubTaskTests
    {
        static GitHubStandIn _github;

        static GitHubConnection Save(string login, string token)
        {
            var connection = new GitHubConnection { Title = "GitHub " + Guid.NewGuid().ToString("N").Substring(0, 6), Username = login, APIKey = token };
            using (var service = new ConnectionService())
            {
                service.SaveConnection(connection);
            }
            return connection;
        }

        static QuaberiaObject NewFile(string folder, string name, string content = null)
        {
            var path = Path.Combine(folder, name);
            if (content != null)
            {
                File.WriteAllText(path, content);
            }
            return new QuaberiaObject(QuaberiaObjectType.FileValue, path);
        }

        static XElement[] Records(QuaberiaObject file) => XElement.Load((string)file.Value).Elements().ToArray();

        static string[] Errors(XElement record) => record.Element("Errors")?.Elements("Error").Select(e => (string)e.Element("Message")).ToArray() ?? new string[0];

        static string Text(GitHubStandIn github, string repository, string path) => Encoding.UTF8.GetString(Convert.FromBase64String((string)github.File(repository, path)["content"]));

        [Fact]
        public void ImportRepositoryFilesCreatesAndUpdatesFilesInTheUsersAndNamedReposAndFailsRejectedRecordsOrExpiredTokens()
        {
            WorkflowHost.InitDatabases(truth: true);
            var github = _github = _github ?? new GitHubStandIn();
            github.Reset();
            github.AddUser("octo-dev", "ghp_valid", TimeSpan.FromHours(1));
            github.AddUser("old-dev", "ghp_expired", TimeSpan.FromMinutes(-5));
            var docs = github.AddRepository("octo-dev", "docs");
            var site = github.AddRepository("acme", "site");
            github.AddRepository("octo-dev", "attic", archived: true);
            github.AddFile("octo-dev/docs", "a.txt", Encoding.UTF8.GetBytes("old A"));

            var folder = WorkflowHost.NewFolder("ImportRepositoryFiles");
            var local = Directory.CreateDirectory(Path.Combine(folder, "local")).FullName;
            Directory.CreateDirectory(Path.Combine(local, "sub"));
            File.WriteAllText(Path.Combine(local, "a.txt"), "new A");
            File.WriteAllText(Path.Combine(local, "sub", "b.txt"), "B");
            string Base64(string text) => Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
            var import = new ImportRepositoryFiles
            {
                ConnectionPointer = new ConnectionPointer<GitHubConnection>(Save("octo-dev", "ghp_valid")),
                InputFile = NewFile(folder, "repositories.xml", "<Repositories>" +
                    $"<Repository><Name>docs</Name><LocalDirectory>{local}/</LocalDirectory><Files>" +
                    "<File><Name>a.txt</Name></File><File><Name>sub/b.txt</Name></File><File><Name>missing.txt</Name></File></Files></Repository>" +
                    "<Repository><Owner>acme</Owner><Name>site</Name><Files>" +
                    $"<File><Operation>Create</Operation><CommitMessage>Add index</CommitMessage><Name>index.html</Name><GitHubName>index.html</GitHubName><Base64Content>{Base64("<h1>Hi</h1>")}</Base64Content></File>" +
                    $"<File><Operation>Update</Operation><Name>guide.md</Name><GitHubName>guide.md</GitHubName><Base64Content>{Base64("# Guide")}</Base64Content></File></Files></Repository>" +
                    "<Repository><Files><File><Name>a.txt</Name></File></Files></Repository>" +
                    "<Repository><Name>attic</Name><Files><File><Name>x.txt</Name><GitHubName>x.txt</GitHubName><Base64Content>eA==</Base64Content></File></Files></Repository>" +
                    "<Repository><Name>ghost</Name><Files><File><Name>x.txt</Name><GitHubName>x.txt</GitHubName><Base64Content>eA==</Base64Content></File></Files></Repository>" +
                    "<Repository><Owner>acme</Owner><Name>site</Name><Files><File><Name>bad.bin</Name><GitHubName>bad.bin</GitHubName><Base64Content>not base64!</Base64Content></File></Files></Repository>" +
                    "<Repository><Name>docs</Name><LocalDirectory>rel</LocalDirectory><Files><File><Name>rel-note.txt</Name></File></Files></Repository>" +
                    "</Repositories>"),
                SuccessFile = NewFile(folder, "success.xml"),
                FailFile = NewFile(folder, "fail.xml")
            };

            var path = WorkflowHost.Save("github-import-repository-files", import);
            var rel = Directory.CreateDirectory(Path.Combine(RunTime.GetWorkingDirectory(path, true), "rel")).FullName;
            File.WriteAllText(Path.Combine(rel, "rel-note.txt"), "note");
            var run = WorkflowHost.Run(path);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "a.txt", "sub/b.txt", "index.html", "rel-note.txt" }, github.Store["files"].Select(f => (string)f["path"]));
            Assert.Equal("new A", Text(github, "octo-dev/docs", "a.txt"));
            Assert.Equal("B", Text(github, "octo-dev/docs", "sub/b.txt"));
            Assert.Equal("<h1>Hi</h1>", Text(github, "acme/site", "index.html"));
            Assert.Equal(new[] { "Updated a.txt", "Created b.txt", "Add index", "Created rel-note.txt" }, github.Store["commits"].Select(c => (string)c["message"]));
            var done = Records(import.SuccessFile);
            Assert.Equal(new[] { (string)docs["id"], (string)site["id"], (string)docs["id"] }, done.Select(r => (string)r.Element("ID")));
            Assert.Equal(new[] { "The file does not exist on the local machine." }, Errors(done[0]));
            Assert.Equal(new[] { "The operation type is set to 'Update' and the file does not exist in the GitHub repository." }, Errors(done[1]));
            var failed = Records(import.FailFile);
            Assert.Equal(new[] { "You must provide a name for the repository." }, Errors(failed[0]));
            Assert.Equal(new[] { "The repository is archived and therefore cannot be updated." }, Errors(failed[1]));
            Assert.Equal(new[] { "The repository, 'ghost', could not be found in GitHub." }, Errors(failed[2]));
            Assert.Equal(new[] { "content is not valid Base64" }, Errors(failed[3]));
            Assert.Equal(4, failed.Length);

            // An expired token is refused at the connection test, and nothing is written.
            import.ConnectionPointer = new ConnectionPointer<GitHubConnection>(Save("old-dev", "ghp_expired"));
            import.InputFile = NewFile(folder, "again.xml", $"<Repositories><Repository><Owner>acme</Owner><Name>site</Name><Files><File><Name>late.txt</Name><GitHubName>late.txt</GitHubName><Base64Content>eA==</Base64Content></File></Files></Repository></Repositories>");
            run = WorkflowHost.SaveAndRun("github-import-repository-files-expired", null, import);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("Bad credentials"));
            Assert.Equal(4, github.Store["files"].Count);
        }

        [Fact]
        public void TestingAConnectionWithAWrongTokenReturnsFalseWithTheReason()
        {
            WorkflowHost.InitDatabases();
            var github = _github = _github ?? new GitHubStandIn();
            github.Reset();
            github.AddUser("octo-dev", "ghp_valid", TimeSpan.FromHours(1));

            var connection = new GitHubConnection { Username = "octo-dev", APIKey = "ghp_wrong" };

            Assert.False(connection.TestConnection(out var error));
            Assert.Contains("Bad credentials", error);
        }
    }
}
