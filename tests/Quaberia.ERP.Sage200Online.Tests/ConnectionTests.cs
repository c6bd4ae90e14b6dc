using System.Linq;
using System.Windows.Forms;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;
using Quaberia.ERP.Sage200Online.Tasks;
using Quaberia.ERP.Sage200Online.UI;
using Quaberia.Tests.Shared;
using Xunit;
using static Quaberia.ERP.Sage200Online.Tests.Sage200Company;

namespace Quaberia.ERP.Sage200Online.Tests
{
    public class ConnectionTests
    {
        [Fact]
        public void TheConnectionTestReadsTheCompanyAndAnExpiredAccessTokenIsRenewedWhileAWrongTokenIsRefused()
        {
            var company = Start();
            company.Add("country_codes", new { code = "GB", name = "United Kingdom" });
            company.Add("country_codes", new { code = "IE", name = "Ireland" });

            Assert.True(SignIn().TestConnection(out var message), message);
            Assert.Equal("Successfully connected to the 'Quaberia Test Ltd' company.", message);

            // The access token has expired: the task renews it with the refresh token and saves both new tokens.
            var expired = SignIn(expiresIn: 0);
            var export = Task(new DownloadCountryCodes());
            export.ConnectionPointer = new ConnectionPointer<Sage200OnlineConnection>(expired);
            var run = WorkflowHost.SaveAndRun("sage200-renew", null, export);
            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "GB", "IE" }, export.Records("OutputFile").Select(r => r.Value("code")));
            var renewed = Load(expired);
            Assert.NotEqual(expired.AccessToken, renewed.AccessToken);
            Assert.NotEqual(expired.RefreshToken, renewed.RefreshToken);
            Assert.Contains(company.Requests, r => r.Path == "/oauth/token" && r.Host == "id.sage.com");

            // The refresh token was used up: a copy that still holds it is refused, in a run and in the connection test.
            Save(expired);
            run = WorkflowHost.SaveAndRun("sage200-renew-refused", null, export);
            Assert.Equal(ResultCode.NotAuthorised, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("Failed to renew the access token for Sage 200 Online: Unknown or invalid refresh token."));
            Assert.False(expired.TestConnection(out message));
            Assert.Contains("Unknown or invalid refresh token.", message);

            // An access token the identity service never issued is refused by the API.
            var forged = SignIn();
            forged.AccessToken = "access-0";
            export.ConnectionPointer = new ConnectionPointer<Sage200OnlineConnection>(Save(forged));
            run = WorkflowHost.SaveAndRun("sage200-forged", null, export);
            Assert.Equal(ResultCode.NotAuthorised, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("Authorization has been denied for this request."));
        }

        [Fact]
        public void SignInFromTheEditorGivesTokensAndTheSiteAndCompanyThatAnExportRunsWith()
        {
            var company = Start();
            company.Add("country_codes", new { code = "GB", name = "United Kingdom" });
            using var form = new Form();
            var editor = new Sage200OnlineConnectionEditor();
            form.Controls.Add(editor);
            form.Show();
            editor.Connection = new Sage200OnlineConnection { Title = "Sage 200 signed in" };

            SignInBrowser.Play(() => ((Button)editor.Controls["btnSignIn"]).PerformClick());

            var connection = (Sage200OnlineConnection)editor.Connection;
            Assert.Equal((Site, CompanyId, "Quaberia Test Ltd"), (connection.SiteId, connection.CompanyId.Value, connection.CompanyName));
            Assert.Contains(editor.Controls[0].Controls.OfType<TextBox>(), t => t.Text == "Quaberia Test Ltd");
            var export = Task(new DownloadCountryCodes());
            export.ConnectionPointer = new ConnectionPointer<Sage200OnlineConnection>(Save(connection));
            var run = WorkflowHost.SaveAndRun("sage200-signed-in", null, export);
            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "GB" }, export.Records("OutputFile").Select(r => r.Value("code")));
        }
    }
}
