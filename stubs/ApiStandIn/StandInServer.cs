// Stands in for no library: the shared core of the web API stand-ins (stubs/<Name>Api). An
// HttpListener on 127.0.0.1 on a free port routes each request to the handler that its API
// registered, keeps every request it is sent and answers in JSON from a JsonStore. For an API whose
// code fixes an https host name, it also serves that name over TLS on port 443 of the loopback
// address the name points at (an /etc/hosts entry), with a self-signed certificate that only this
// process trusts (a stand-in started by itself keeps its certificate in a file, for other processes
// to trust with Mono's cert-sync).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Mono.Security.Interface;
using Mono.Security.X509;
using Newtonsoft.Json.Linq;

namespace ApiStandIn
{
    public abstract class StandInServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly List<Tuple<string, Regex, Func<StandInRequest, StandInResponse>>> _routes = new List<Tuple<string, Regex, Func<StandInRequest, StandInResponse>>>();
        private readonly List<TcpListener> _tlsListeners = new List<TcpListener>();
        private readonly List<string> _httpsHosts = new List<string>();
        private X509Certificate2 _certificate;

        /// <summary>The certificate the https host names are served with (null before Start, or with none), for a stand-in that serves TLS on another port.</summary>
        protected X509Certificate2 Certificate => _certificate;
        private readonly Dictionary<string, Tuple<string, string>> _signInCodes = new Dictionary<string, Tuple<string, string>>();

        /// <summary>What the API keeps: the records it was sent or seeded with.</summary>
        public JsonStore Store { get; } = new JsonStore();

        /// <summary>Every request received, in order.</summary>
        public List<StandInRequest> Requests { get; } = new List<StandInRequest>();

        public int Port { get; }

        /// <summary>
        /// Where a stand-in started by itself keeps its certificate, with its key (PKCS#12), to serve the
        /// same one at each start; the certificate alone is written beside it as .crt (PEM) for cert-sync.
        /// Null: a new certificate at each start.
        /// </summary>
        public static string CertificateFile { get; set; }

        /// <summary>The port the https host names are served on (443 unless the API's code fixes another).</summary>
        protected int HttpsPort { get; set; } = 443;

        /// <summary>The plain base URL, http://127.0.0.1:port/.</summary>
        public string Url { get; }

        protected StandInServer()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Url = $"http://127.0.0.1:{Port}/";
            _listener.Prefixes.Add(Url);
        }

        /// <summary>
        /// Registers a handler; {name} in the pattern matches one path segment (or the part of one
        /// before a suffix such as .json) and is handed on in request.Values. The first route
        /// registered that matches wins.
        /// </summary>
        protected void Route(string method, string pattern, Func<StandInRequest, StandInResponse> handler)
        {
            var regex = "^" + Regex.Replace(Regex.Escape(pattern), @"\\\{(\w+)}", "(?<$1>[^/]+?)") + "$";
            _routes.Add(Tuple.Create(method, new Regex(regex), handler));
        }

        /// <summary>
        /// Serves the API's sign-in page at the path (GET): a plain stand-in for the sign-in service,
        /// with no page to fill in and no consent. It sends the browser on (302) to the redirect_uri it
        /// was given, with a new code, the state it was sent and what else the service sends back
        /// (sendBack, e.g. "realmId=...").
        /// </summary>
        protected void SignInPage(string path, string sendBack = null)
        {
            Route("GET", path, request =>
            {
                var redirect = request.Query["redirect_uri"];
                var code = IssueSignInCode(redirect, request.Query["code_challenge"]);
                var state = request.Query["state"];
                var response = new StandInResponse { Status = 302, ContentType = "text/html" };
                response.Headers["Location"] = redirect + (redirect.Contains("?") ? "&" : "?") + "code=" + Uri.EscapeDataString(code) + (state != null ? "&state=" + Uri.EscapeDataString(state) : "") + (sendBack != null ? "&" + sendBack : "");
                return response;
            });
        }

        /// <summary>A new one-time code for the redirect address and the PKCE challenge (or none), for RedeemSignInCode.</summary>
        protected string IssueSignInCode(string redirectUri, string codeChallenge)
        {
            var code = "SI" + Guid.NewGuid().ToString("N");
            lock (_signInCodes) _signInCodes[code] = Tuple.Create(redirectUri, codeChallenge);
            return code;
        }

        /// <summary>
        /// Takes a code that the sign-in page (or IssueSignInCode) issued, once, for the same redirect address (null: any)
        /// and, where the page was sent a PKCE challenge, the verifier that matches it (S256); false
        /// for an unknown, used or mismatched code.
        /// </summary>
        protected bool RedeemSignInCode(string code, string redirectUri, string codeVerifier = null)
        {
            Tuple<string, string> issued;
            lock (_signInCodes)
            {
                if (code == null || !_signInCodes.TryGetValue(code, out issued)) return false;
                _signInCodes.Remove(code);
            }
            if (redirectUri != null && issued.Item1 != redirectUri) return false;
            if (issued.Item2 == null) return true;
            using (var sha = SHA256.Create())
            {
                var hash = codeVerifier == null ? "" : Convert.ToBase64String(sha.ComputeHash(Encoding.ASCII.GetBytes(codeVerifier))).TrimEnd('=').Replace('+', '-').Replace('/', '_');
                return hash == issued.Item2;
            }
        }

        /// <summary>A response that refuses the request (e.g. a 401), or null to let it through.</summary>
        protected virtual StandInResponse Authenticate(StandInRequest request) => null;

        /// <summary>Lets the API add what every answer carries (e.g. a rate limit header).</summary>
        protected virtual void Answering(StandInRequest request, StandInResponse response)
        {
        }

        /// <summary>Starts listening, and serving each host name given over https on port 443.</summary>
        protected void Start(params string[] httpsHosts)
        {
            foreach (var host in httpsHosts)
            {
                IPAddress address = null;
                try { address = Dns.GetHostAddresses(host).FirstOrDefault(IPAddress.IsLoopback); } catch (SocketException) { }
                if (address == null)
                {
                    throw new InvalidOperationException($"The host name {host} must point at this machine: add '127.0.0.1 {host}' to /etc/hosts (.ci/run writes it).");
                }
                // The listener takes requests for the name on the same port as for 127.0.0.1.
                _listener.Prefixes.Add($"http://{host}:{Port}/");
                _httpsHosts.Add(host);
                // Names on the same address share its port 443 (one certificate names them all).
                if (_tlsListeners.Any(l => ((IPEndPoint)l.LocalEndpoint).Address.Equals(address))) continue;
                var tls = new TcpListener(address, HttpsPort);
                tls.Start();
                _tlsListeners.Add(tls);
                new Thread(() => AcceptTls(tls, address)) { IsBackground = true }.Start();
            }
            if (httpsHosts.Length > 0)
            {
                _certificate = CertificateFile != null && File.Exists(CertificateFile) ? new X509Certificate2(File.ReadAllBytes(CertificateFile), "stand-in") : SelfSigned(httpsHosts);
                // Mono's TLS (HttpClient, HttpWebRequest, SslStream) of this process trusts this
                // certificate; another process, only once the certificate kept in a file is added with cert-sync.
                var settings = MonoTlsSettings.DefaultSettings;
                settings.TrustAnchors = settings.TrustAnchors ?? new System.Security.Cryptography.X509Certificates.X509CertificateCollection();
                settings.TrustAnchors.Add(_certificate);
            }
            _listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        /// <summary>The base URL a client used, https://host for a host served over TLS.</summary>
        public string ExternalUrl(StandInRequest request)
        {
            return _httpsHosts.Contains(request.Host) ? $"https://{request.Host}/" : $"http://{request.Headers["Host"]}/";
        }

        private void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try { context = _listener.GetContext(); } catch (Exception) { return; }
                var request = new StandInRequest(context.Request);
                lock (Requests) Requests.Add(request);
                StandInResponse response;
                try
                {
                    response = Authenticate(request) ?? Dispatch(request);
                }
                catch (Exception ex)
                {
                    response = StandInResponse.Json(new JObject { ["errors"] = ex.Message }, 400);
                }
                Answering(request, response);
                Reply(context.Response, response);
            }
        }

        private StandInResponse Dispatch(StandInRequest request)
        {
            foreach (var route in _routes.Where(r => r.Item1 == request.Method))
            {
                var match = route.Item2.Match(request.Path);
                if (match.Success)
                {
                    foreach (var name in route.Item2.GetGroupNames().Where(n => !char.IsDigit(n[0])))
                    {
                        request.Values[name] = Uri.UnescapeDataString(match.Groups[name].Value);
                    }
                    return route.Item3(request);
                }
            }
            return StandInResponse.Json(new JObject { ["errors"] = "Not Found" }, 404);
        }

        private static void Reply(HttpListenerResponse response, StandInResponse reply)
        {
            var bytes = reply.Content ?? Encoding.UTF8.GetBytes(reply.Body?.ToString(Newtonsoft.Json.Formatting.None) ?? "");
            response.StatusCode = reply.Status;
            response.ContentType = reply.ContentType;
            foreach (var header in reply.Headers)
            {
                response.Headers[header.Key] = header.Value;
            }
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.Close();
        }

        /// <summary>Each TLS connection is relayed, decrypted, to the listener.</summary>
        private void AcceptTls(TcpListener tls, IPAddress address)
        {
            while (true)
            {
                TcpClient client;
                try { client = tls.AcceptTcpClient(); } catch (Exception) { return; }
                // A thread of its own: a relay lasts as long as the client keeps its connection,
                // and relays waiting on the thread pool would starve it.
                new Thread(() =>
                {
                    try
                    {
                        using (client)
                        using (var secure = new SslStream(client.GetStream()))
                        using (var inner = new TcpClient())
                        {
                            secure.AuthenticateAsServer(_certificate, false, SslProtocols.Tls12, false);
                            inner.Connect(address, Port);
                            var plain = inner.GetStream();
                            System.Threading.Tasks.Task.WaitAny(secure.CopyToAsync(plain), plain.CopyToAsync(secure));
                        }
                    }
                    catch (Exception)
                    {
                        // A client that drops the connection ends its relay.
                    }
                }) { IsBackground = true }.Start();
            }
        }

        /// <summary>A certificate for the host names, valid for two days around now (ten years when kept in a file), with its private key.</summary>
        private static X509Certificate2 SelfSigned(string[] hosts)
        {
            var key = new RSACryptoServiceProvider(2048);
            var builder = new X509CertificateBuilder(3)
            {
                SerialNumber = Guid.NewGuid().ToByteArray(),
                IssuerName = "CN=" + hosts[0],
                SubjectName = "CN=" + hosts[0],
                NotBefore = DateTime.UtcNow.AddDays(-1),
                NotAfter = DateTime.UtcNow.AddDays(CertificateFile != null ? 3650 : 1),
                SubjectPublicKey = key,
                Hash = "SHA256"
            };
            builder.Extensions.Add(new Mono.Security.X509.Extensions.SubjectAltNameExtension(null, hosts, null, null));
            var pkcs12 = new PKCS12 { Password = "stand-in" };
            pkcs12.AddCertificate(new Mono.Security.X509.X509Certificate(builder.Sign(key)));
            pkcs12.AddPkcs8ShroudedKeyBag(key);
            var certificate = new X509Certificate2(pkcs12.GetBytes(), "stand-in");
            // Mono reads a key whose private exponent starts with a zero byte (one key in 256) back
            // from PKCS#12 without it, and a server without its key fails every handshake: such a
            // key is made again.
            if (!certificate.HasPrivateKey) return SelfSigned(hosts);
            if (CertificateFile != null)
            {
                File.WriteAllBytes(CertificateFile, pkcs12.GetBytes());
                File.WriteAllText(Path.ChangeExtension(CertificateFile, ".crt"), "-----BEGIN CERTIFICATE-----\n" + Convert.ToBase64String(certificate.RawData, Base64FormattingOptions.InsertLineBreaks) + "\n-----END CERTIFICATE-----\n");
            }
            return certificate;
        }

        public virtual void Dispose()
        {
            _listener.Close();
            _tlsListeners.ForEach(l => l.Stop());
            if (_certificate != null)
            {
                MonoTlsSettings.DefaultSettings.TrustAnchors.Remove(_certificate);
            }
        }
    }
}
