// Stands in for the Microsoft identity platform (https://login.microsoftonline.com/common/oauth2/v2.0/)
// of one Microsoft 365 account, and for its SMTP submission server (smtp.office365.com, port 587), for
// the calls the e-mail connections make: the sign-in page answers the code id_token request at once
// (no page to fill in, no consent), sending the browser back to its redirect_uri with a new code, an
// ID token that carries the nonce and the account's e-mail address, and the state, in the fragment; the
// token endpoint exchanges the code once, for the same redirect address and the PKCE verifier that
// matches its challenge (S256), and renews with a refresh token (once, a new one each time), for the
// client id it is started with; other grants are refused as invalid_grant. The SMTP server offers
// STARTTLS, then AUTH XOAUTH2 for the account with a live access token (535 otherwise), and keeps each
// message it is sent, with its sender and recipients, under "messages".
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Text;
using System.Threading;
using System.Web;
using ApiStandIn;
using Newtonsoft.Json.Linq;

namespace Microsoft365Api
{
    public class Microsoft365StandIn : StandInServer
    {
        public const string LoginHost = "login.microsoftonline.com";
        public const string SmtpHost = "smtp.office365.com";
        private const string Base = "/common/oauth2/v2.0/";

        private readonly Dictionary<string, DateTime> _accessTokens = new Dictionary<string, DateTime>();
        private readonly HashSet<string> _refreshTokens = new HashSet<string>();
        private readonly TcpListener _smtp;

        public string ClientId { get; }

        /// <summary>The account's e-mail address, the name it signs in to SMTP with.</summary>
        public string Email { get; }

        public Microsoft365StandIn(string clientId, string email)
        {
            ClientId = clientId;
            Email = email;
            Route("GET", Base + "authorize", Authorize);
            Route("POST", Base + "token", Token);
            Start(LoginHost, SmtpHost);
            _smtp = new TcpListener(Dns.GetHostAddresses(SmtpHost).First(IPAddress.IsLoopback), 587);
            _smtp.Start();
            new Thread(AcceptSmtp) { IsBackground = true }.Start();
        }

        #region Sign-in

        private StandInResponse Authorize(StandInRequest request)
        {
            var q = request.Query;
            if (q["client_id"] != ClientId || q["response_type"] != "code id_token" || q["code_challenge_method"] != "S256" || q["redirect_uri"] == null)
            {
                return StandInResponse.Json(new JObject { ["error"] = "invalid_request", ["error_description"] = "AADSTS900144: The request is not valid for this application." }, 400);
            }
            var code = IssueSignInCode(q["redirect_uri"], q["code_challenge"] ?? "");
            var idToken = Base64Url(Encoding.UTF8.GetBytes("{\"alg\":\"none\"}")) + "." + Base64Url(Encoding.UTF8.GetBytes(new JObject
            {
                ["aud"] = ClientId, ["iss"] = "https://" + LoginHost + "/v2.0", ["nonce"] = q["nonce"], ["email"] = Email, ["preferred_username"] = Email,
                ["exp"] = DateTimeOffset.UtcNow.AddHours(1).ToUnixTimeSeconds()
            }.ToString())) + ".";
            var response = new StandInResponse { Status = 302, ContentType = "text/html" };
            response.Headers["Location"] = q["redirect_uri"] + "#code=" + code + "&id_token=" + idToken + "&state=" + Uri.EscapeDataString(q["state"] ?? "");
            return response;
        }

        private StandInResponse Token(StandInRequest request)
        {
            var form = HttpUtility.ParseQueryString(request.Text);
            if (form["client_id"] != ClientId)
            {
                return StandInResponse.Json(new JObject { ["error"] = "unauthorized_client", ["error_description"] = "AADSTS700016: The application was not found." }, 400);
            }
            lock (_accessTokens)
            {
                var granted = form["grant_type"] == "authorization_code"
                    ? RedeemSignInCode(form["code"], form["redirect_uri"] ?? "", form["code_verifier"])
                    : form["grant_type"] == "refresh_token" && _refreshTokens.Remove(form["refresh_token"] ?? "");
                if (!granted)
                {
                    return StandInResponse.Json(new JObject { ["error"] = "invalid_grant", ["error_description"] = "AADSTS70000: The provided grant is invalid, expired, used or was issued for another redirect URI or code verifier." }, 400);
                }
                var access = "EwB" + Guid.NewGuid().ToString("N");
                var refresh = "M.R" + Guid.NewGuid().ToString("N");
                _accessTokens[access] = DateTime.UtcNow.AddHours(1);
                _refreshTokens.Add(refresh);
                return StandInResponse.Json(new JObject { ["token_type"] = "Bearer", ["scope"] = form["scope"], ["expires_in"] = 3600, ["access_token"] = access, ["refresh_token"] = refresh });
            }
        }

        private static string Base64Url(byte[] bytes) => Convert.ToBase64String(bytes).TrimEnd('=').Replace('+', '-').Replace('/', '_');

        #endregion

        #region SMTP

        private void AcceptSmtp()
        {
            while (true)
            {
                TcpClient client;
                try { client = _smtp.AcceptTcpClient(); } catch (Exception) { return; }
                new Thread(() => { try { using (client) Converse(client.GetStream()); } catch (Exception) { } }) { IsBackground = true }.Start();
            }
        }

        /// <summary>One SMTP session: STARTTLS first, then XOAUTH2, then the messages.</summary>
        private void Converse(Stream stream)
        {
            var reader = new StreamReader(stream, Encoding.ASCII);
            var secure = false;
            string user = null, from = null;
            var to = new List<string>();
            Action<string> reply = text => { var bytes = Encoding.ASCII.GetBytes(text + "\r\n"); stream.Write(bytes, 0, bytes.Length); stream.Flush(); };
            reply("220 " + SmtpHost + " Microsoft ESMTP MAIL Service ready");
            for (var line = reader.ReadLine(); line != null; line = reader.ReadLine())
            {
                var verb = line.Split(' ')[0].ToUpperInvariant();
                if (verb == "EHLO") reply("250-" + SmtpHost + " Hello\r\n250-SIZE 157286400\r\n" + (secure ? "250 AUTH LOGIN XOAUTH2" : "250 STARTTLS"));
                else if (verb == "STARTTLS" && !secure)
                {
                    reply("220 2.0.0 SMTP server ready");
                    // The core's certificate names this host too, and this process trusts it.
                    var tls = new SslStream(stream);
                    tls.AuthenticateAsServer(Certificate, false, SslProtocols.Tls12, false);
                    stream = tls;
                    reader = new StreamReader(stream, Encoding.ASCII);
                    secure = true;
                }
                else if (!secure) reply("530 5.7.57 Client not authenticated to send mail. Error: 530 5.7.57 STARTTLS first");
                else if (verb == "AUTH")
                {
                    var parts = line.Split(' ');
                    var sasl = parts.Length > 2 && parts[1] == "XOAUTH2" ? Encoding.UTF8.GetString(Convert.FromBase64String(parts[2])).Split('\x01') : new string[0];
                    DateTime expiry;
                    bool live;
                    lock (_accessTokens) live = sasl.Length > 1 && sasl[1].StartsWith("auth=Bearer ") && _accessTokens.TryGetValue(sasl[1].Substring(12), out expiry) && expiry > DateTime.UtcNow;
                    if (live && sasl[0] == "user=" + Email)
                    {
                        user = Email;
                        reply("235 2.7.0 Authentication successful");
                    }
                    else reply("535 5.7.3 Authentication unsuccessful");
                }
                else if (verb == "QUIT") { reply("221 2.0.0 Service closing transmission channel"); return; }
                else if (verb == "NOOP") reply("250 2.0.0 OK");
                else if (verb == "RSET") { from = null; to.Clear(); reply("250 2.0.0 Resetting"); }
                else if (user == null) reply("530 5.7.57 Client not authenticated to send mail.");
                else if (verb == "MAIL") { from = Address(line); to.Clear(); reply("250 2.1.0 Sender OK"); }
                else if (verb == "RCPT") { to.Add(Address(line)); reply("250 2.1.5 Recipient OK"); }
                else if (verb == "DATA" && from != null && to.Count > 0)
                {
                    reply("354 Start mail input; end with <CRLF>.<CRLF>");
                    var data = new StringBuilder();
                    for (var text = reader.ReadLine(); text != null && text != "."; text = reader.ReadLine()) data.Append(text.StartsWith(".") ? text.Substring(1) : text).Append("\r\n");
                    lock (Store) Store["messages"].Add(new JObject { ["user"] = user, ["from"] = from, ["to"] = new JArray(to), ["data"] = data.ToString() });
                    reply("250 2.0.0 OK Queued");
                }
                else reply("503 5.5.1 Bad sequence of commands");
            }
        }

        private static string Address(string line) => line.Substring(line.IndexOf('<') + 1, line.IndexOf('>') - line.IndexOf('<') - 1);

        #endregion

        public override void Dispose()
        {
            _smtp.Stop();
            base.Dispose();
        }
    }
}
