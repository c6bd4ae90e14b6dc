using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using Quaberia.Core.Objects;
using Quaberia.SAAS.WordPress.Client.Objects;
using Quaberia.SAAS.WordPress.Tasks;
using Quaberia.Tests.Shared;
using Xunit;
using static Quaberia.SAAS.WordPress.Tests.WordPressSite;

namespace Quaberia.SAAS.WordPress.Tests
{
    public class WordPressTaskTests
    {
        [Fact]
        public void ExportUsersPagesThroughTheSiteAndAWrongPasswordIsRefused()
        {
            var site = Start();
            site.Add("users", new { username = "ann", email = "ann@site.test", first_name = "Ann" });
            site.Add("users", new { username = "bob", email = "bob@site.test", first_name = "Bob" });
            var export = Output(new DownloadUsers { PageSize = 2 });

            var run = WorkflowHost.SaveAndRun("wordpress-export-users", null, export);

            Assert.Equal(ResultCode.SuccessData, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "admin", "ann", "bob" }, Records(export.OutputFile).Select(u => u.Value("username")));
            Assert.Equal(new[] { "1", "2" }, site.Requests.Where(r => r.Path.EndsWith("/users")).Select(r => r.Query["page"]));

            Output(export, WrongPassword);
            run = WorkflowHost.SaveAndRun("wordpress-export-users-refused", null, export);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("The provided password is an invalid application password."));
            Assert.Empty(Records(export.OutputFile));
        }

        [Fact]
        public void ExportPostsTakesThoseAfterTheLastRunWithTheirAuthorCategoriesAndTags()
        {
            var site = Start();
            var editor = site.Add("users", new { username = "editor", email = "ed@site.test", name = "Ed" });
            var news = site.Add("categories", new { name = "News" });
            var mugs = site.Add("tags", new { name = "Mugs" });
            site.Add("posts", new { title = "Old", status = "publish", date = "2024-01-01T09:00:00" });
            site.Add("posts", new { title = "Launch", status = "publish", date = "2024-03-01T10:00:00", author = editor["id"], categories = new[] { news["id"] }, tags = new[] { mugs["id"] } });
            site.Add("posts", new { title = "Plans", status = "draft", date = "2024-03-02T11:30:00" });
            var export = Output(new DownloadPosts { DownloadFrom = new DateTime(2024, 2, 1), DownloadDetailed = true });

            var run = WorkflowHost.SaveAndRun("wordpress-export-posts", null, export);

            Assert.Equal(ResultCode.SuccessData, run.Workflow.Tasks[0].LastResult);
            var posts = Records(export.OutputFile);
            Assert.Equal(new[] { "Launch", "Plans" }, posts.Select(p => p.Value("title/rendered")));
            Assert.Equal("Ed", posts[0].Value("author/name"));
            Assert.Equal("News", posts[0].Value("categories/Category/name"));
            Assert.Equal("Mugs", posts[0].Value("tags/Tag/name"));
            Assert.Equal("admin", posts[1].Value("author/username"));
            // The next run takes the posts after the newest one exported.
            Assert.Equal(new DateTime(2024, 3, 2, 11, 30, 0), ((DownloadPosts)run.Workflow.Tasks[0]).DownloadFrom);
            Assert.Contains(site.Requests, r => r.Query["after"] == "2024-02-01T00:00:00" && r.Query["status"] == "any");
        }

        [Fact]
        public void ExportPagesWithTheirParentPage()
        {
            var site = Start();
            var about = site.Add("pages", new { title = "About", status = "publish" });
            site.Add("pages", new { title = "Team", status = "publish", parent = about["id"] });
            var export = Output(new DownloadPages { DownloadAll = true, DownloadDetailed = true });

            var run = WorkflowHost.SaveAndRun("wordpress-export-pages", null, export);

            Assert.Equal(ResultCode.SuccessData, run.Workflow.Tasks[0].LastResult);
            var pages = Records(export.OutputFile);
            Assert.Equal(new[] { "about", "team" }, pages.Select(p => p.Value("slug")));
            Assert.Equal("About", pages[1].Value("parent/title/raw"));
        }

        [Fact]
        public void ExportCommentsWithTheirPostAndTheCommentTheyAnswer()
        {
            var site = Start();
            var post = site.Add("posts", new { title = "Launch", status = "publish" });
            var first = site.Add("comments", new { post = post["id"], author_name = "Ann", content = "Great news" });
            site.Add("comments", new { post = post["id"], parent = first["id"], author = site.Admin["id"], content = "Thanks Ann" });
            var export = Output(new DownloadComments { DownloadAll = true, DownloadDetailed = true });

            var run = WorkflowHost.SaveAndRun("wordpress-export-comments", null, export);

            Assert.Equal(ResultCode.SuccessData, run.Workflow.Tasks[0].LastResult);
            var comments = Records(export.OutputFile);
            Assert.Equal(new[] { "Great news", "Thanks Ann" }, comments.Select(c => c.Value("content/raw")));
            Assert.Equal("Launch", comments[1].Value("post/title/raw"));
            Assert.Equal("Great news", comments[1].Value("parent/content/raw"));
            Assert.Equal("admin", comments[1].Value("author/username"));
        }

        [Fact]
        public void ImportPostsUpdatesTheOneMatchedBySlugCreatesTheOtherAndSkipsBothOnTheNextRun()
        {
            var site = Start();
            var editor = site.Add("users", new { username = "editor", email = "ed@site.test" });
            var news = site.Add("categories", new { name = "News" });
            var mugs = site.Add("tags", new { name = "Mugs" });
            var hello = site.Add("posts", new { title = "Old title", slug = "hello", status = "publish" });
            var import = Files<UploadPosts, Post>(new UploadPosts { PreventReprocessing = true },
                "<Post><external_id>A1</external_id><slug>hello</slug><status>publish</status><title><raw>Hello again</raw></title><author><slug>editor</slug></author><categories><Category><slug>news</slug></Category></categories><tags /></Post>" +
                "<Post><external_id>A2</external_id><slug>second</slug><title><raw>Second</raw></title><categories /><tags><Tag><slug>mugs</slug></Tag></tags></Post>");

            var workflow = WorkflowHost.Save("wordpress-import-posts", import);
            var run = WorkflowHost.Run(workflow);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(2, site.Store["posts"].Count);
            Assert.Equal("Hello again", (string)hello["title"]["raw"]);
            Assert.Equal(editor["id"], hello["author"]);
            Assert.Equal(new[] { (long)news["id"] }, hello["categories"].Values<long>());
            var second = site.Store["posts"].Single(p => (string)p["slug"] == "second");
            Assert.Equal(new[] { (long)mugs["id"] }, second["tags"].Values<long>());
            Assert.Contains(site.Requests, r => r.Method == "POST" && r.Path == $"/wp-json/wp/v2/posts/{hello["id"]}");
            Assert.Equal(new[] { hello["id"].ToString(), second["id"].ToString() }, Records(import.SuccessFile).Select(p => p.Value("id")));

            // The same workflow run again skips what it imported before.
            run = WorkflowHost.Run(workflow);
            Assert.Equal(2, site.Store["posts"].Count);
            Assert.Empty(Records(import.SuccessFile));
            Assert.Equal("The post with external_id 'A2' has already been processed.", Records(import.FailFile)[1].Value("errors/error/message"));
        }

        [Fact]
        public void ImportPagesLinksAChildToTheParentImportedBeforeItAndFailsOneWithAnUnknownParent()
        {
            var site = Start();
            var import = Files<UploadPages, Page>(new UploadPages(),
                "<Page><slug>about</slug><status>publish</status><title><raw>About</raw></title></Page>" +
                "<Page><slug>team</slug><status>publish</status><title><raw>Team</raw></title><parent><slug>about</slug></parent></Page>" +
                "<Page><slug>jobs</slug><title><raw>Jobs</raw></title><parent><slug>careers</slug></parent></Page>");

            var run = WorkflowHost.SaveAndRun("wordpress-import-pages", null, import);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "about", "team" }, site.Store["pages"].Select(p => (string)p["slug"]));
            Assert.Equal(site.Store["pages"][0]["id"], site.Store["pages"][1]["parent"]);
            Assert.Equal(2, Records(import.SuccessFile).Length);
            Assert.Equal("No id was provided for the page and no match was found based on external_id or slug", Records(import.FailFile).Single().Value("errors/error/message"));
        }

        [Fact]
        public void ImportUsersCreatesThemAndFailsOneWithoutAPassword()
        {
            var site = Start();
            var import = Files<UploadUsers, User>(new UploadUsers(),
                "<User><username>ann</username><email>ann@site.test</email><password>pw-ann</password><roles><string>editor</string></roles></User>" +
                "<User><username>bob</username><email>bob@site.test</email><password>pw-bob</password></User>" +
                "<User><username>cat</username><email>cat@site.test</email><password></password></User>");

            var run = WorkflowHost.SaveAndRun("wordpress-import-users", null, import);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "admin", "ann", "bob" }, site.Store["users"].Select(u => (string)u["username"]));
            Assert.Equal("pw-ann", (string)site.Store["users"][1]["password"]);
            Assert.Equal("editor", (string)site.Store["users"][1]["roles"][0]);
            Assert.Equal(new[] { "ann", "bob" }, Records(import.SuccessFile).Select(u => u.Value("slug")));
            var failed = Records(import.FailFile).Single();
            Assert.Equal("cat", failed.Value("username"));
            Assert.Equal("Missing parameter(s): password", failed.Value("errors/error/message"));

            // An input file that cannot be read fails the run.
            run = WorkflowHost.SaveAndRun("wordpress-import-users-unreadable", null, Files<UploadUsers, User>(new UploadUsers(), "<User>"));
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
        }
    }
}
