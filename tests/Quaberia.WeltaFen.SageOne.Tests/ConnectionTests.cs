using System;
using System.Linq;
using System.Windows.Forms;
using Quaberia.Core.Objects;
using Quaberia.Tests.Shared;
using WeltaFen.SageOne;
using WeltaFen.SageOne.Api.Objects;
using WeltaFen.SageOne.Tasks;
using WeltaFen.SageOne.UI;
using Xunit;
using static Quaberia.WeltaFen.SageOne.Tests.SageOneBusiness;

namespace Quaberia.WeltaFen.SageOne.Tests
{
    public class ConnectionTests
    {
        [Fact]
        public void TheConnectionTestChecksTheTokensAndRefreshesAnExpiredAccessToken()
        {
            var business = Start();
            Assert.False(new SageOneConnection().TestConnection(out var error));
            Assert.Equal("A Refresh Token was not found in your connection, please try again.", error);

            var connection = business.SignedIn();
            var signedIn = connection.AccessTokenResponse;
            connection.AccessTokenResponse = new AccessTokenResponse { access_token = signedIn.access_token, refresh_token = signedIn.refresh_token, expires = DateTime.Now.AddMinutes(-1), refresh_token_expires = signedIn.refresh_token_expires };
            Assert.True(connection.TestConnection(out error));
            Assert.NotEqual(signedIn.refresh_token, connection.AccessTokenResponse.refresh_token);
            Assert.True(connection.AccessTokenResponse.expires > DateTime.Now.AddMinutes(4));
            Assert.Contains(business.Requests, r => r.Path == "/token" && r.Host == SageAccountingApi.SageAccountingStandIn.OAuthHost);
        }

        [Fact]
        public void ARunRefreshesAndSavesAnExpiredAccessTokenAndStopsWhenTheRefreshTokenIsUsedOrExpired()
        {
            var business = Start();
            business.Add("tax_rates", new { name = "Standard 20.00%", percentage = 20.0 });
            var connection = business.SignedIn();
            var used = connection.AccessTokenResponse.refresh_token;
            business.ExpireAccessTokens();
            connection.AccessTokenResponse.expires = DateTime.Now.AddSeconds(-1);
            Save(connection);
            var export = new ExportTaxRates { ConnectionPointer = connection.Pointer(), OutputFile = NewFile("ExportTaxRates", "rates.xml"), ExportAll = true };

            var run = Run("sageone-refresh", export);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal("Standard 20.00%", Records(export.OutputFile, "tax_rates").Single().Value("name"));
            var saved = Load(connection);
            Assert.NotEqual(used, saved.AccessTokenResponse.refresh_token);
            Assert.True(saved.AccessTokenResponse.expires > DateTime.Now);

            // The refresh token given up in the refresh is refused.
            saved.AccessTokenResponse.refresh_token = used;
            saved.AccessTokenResponse.expires = DateTime.Now.AddSeconds(-1);
            Save(saved);
            run = Run("sageone-refresh-used", export);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("Failed to refresh the access token: 400") && e.Contains("invalid_grant"));

            saved.AccessTokenResponse.refresh_token_expires = DateTime.Now.AddSeconds(-1);
            Save(saved);
            run = Run("sageone-refresh-expired", export);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("The refresh token has expired. Please log in to Sage Business Cloud Accounting again via the connection manager."));
        }

        [Fact]
        public void SignInFromTheEditorListsTheBusinessAndGivesTokensThatAnExportRunsWith()
        {
            var business = Start();
            business.Add("tax_rates", new { name = "Standard 20.00%", percentage = 20.0 });
            using var form = new Form();
            var editor = new SageOneConnectionEditor();
            form.Controls.Add(editor);
            form.Show();
            editor.Connection = new SageOneConnection();

            SignInBrowser.Play(() => ((Button)editor.Controls["btnLogin"]).PerformClick());

            var businesses = (ListBox)editor.Controls["lbBusiness"];
            Assert.Equal(new[] { "Tea Shop Ltd" }, businesses.Items.Cast<object>().Select(b => b.ToString()));
            businesses.SelectedIndex = 0;
            var connection = Save((SageOneConnection)editor.Connection);
            Assert.Equal(BusinessId, connection.BusinessId);
            var export = new ExportTaxRates { ConnectionPointer = connection.Pointer(), OutputFile = NewFile("ExportTaxRates", "rates.xml"), ExportAll = true };
            var run = Run("sageone-signed-in", export);
            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal("Standard 20.00%", Records(export.OutputFile, "tax_rates").Single().Value("name"));
        }
    }
}
