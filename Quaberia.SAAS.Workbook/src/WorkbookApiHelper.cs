/*
 * Wraps Workbook's HTTP API in a cookie session. A single CookieContainer per helper carries the
 * ss-id and ss-pid cookies across requests. HelloRequest gets a number from the server, and
 * Handshake posts the username with a password hash salted by that number. After that, each
 * Request sends the stored cookies. Request builds a new HttpClient each time but shares the
 * container, blocks on each async call and returns the response for the caller to read and
 * dispose.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using Quaberia.SAAS.Workbook.Objects;

namespace Quaberia.SAAS.Workbook
{
    public class WorkbookApiHelper
    {
        /// <summary>
        /// Base address that every relative endpoint resolves against; it stays null when the
        /// constructor gets an empty URL.
        /// </summary>
        private Uri uri;
        /// <summary>
        /// Shared by every request, so cookies the server sets during the handshake are sent again
        /// on later calls.
        /// </summary>
        private CookieContainer cookies = new CookieContainer();

        public WorkbookApiHelper(string URL)
        {
            if (!String.IsNullOrEmpty(URL))
                uri = new Uri(URL);
        }

        /// <summary>
        /// Sends a blocking request of the given method. The id and pid are copied to the out
        /// values and, when both are non-empty, written as cookies first. When both are empty, they
        /// are filled from the container after the call. A method other than GET, POST, PUT or
        /// PATCH sends nothing and returns the blank message created below.
        /// </summary>
        public HttpResponseMessage Request(string endpoint, string method, string id, string pid, out string ssid, out string sspid, StringContent content = null)
        {
            HttpClientHandler httpHandler = new HttpClientHandler();
            ssid = id;
            sspid = pid;
            SetCookies(ssid, sspid);

            using (var client = new HttpClient(httpHandler))
            {
                // The handler gets the shared container so Set-Cookie headers from the server are
                // kept for the next request.
                httpHandler.CookieContainer = cookies;
                client.BaseAddress = uri;

                HttpResponseMessage response = new HttpResponseMessage();
                switch (method)
                {
                    case "GET":
                        response = client.GetAsync(endpoint).Result;
                        break;
                    case "POST":
                        response = client.PostAsync(endpoint, content).Result;
                        break;
                    case "PUT":
                        response = client.PutAsync(endpoint, content).Result;
                        break;
                    case "PATCH":
                        // PATCH has no shortcut method on this HttpClient, so it is sent through
                        // SendAsync with an explicit HttpMethod.
                        response = client.SendAsync(new HttpRequestMessage(new HttpMethod("PATCH"), endpoint) { Content = content }).Result;
                        break;
                }

                GetCookies(ref ssid, ref sspid);
                return response;
            }
        }

        /// <summary>
        /// The same request in the form the import tasks call: the session is given as companyId and
        /// patchId, and the reply's body and the address it was sent to are handed back as well.
        /// </summary>
        public HttpResponseMessage Request(string path, string method, string companyId, string patchId, out string serialisedRsponse, StringContent payload, out string originalUrl)
        {
            HttpResponseMessage response = Request(path, method, companyId, patchId, out _, out _, payload);
            serialisedRsponse = response.Content?.ReadAsStringAsync().Result;
            originalUrl = response.RequestMessage?.RequestUri?.ToString();
            return response;
        }

        /// <summary>
        /// Both cookies are written as one comma-separated string, which CookieContainer.SetCookies
        /// splits into two cookies. Nothing is set when either value is empty.
        /// </summary>
        public void SetCookies(string id, string pid)
        {
            if (!String.IsNullOrEmpty(id) && !String.IsNullOrEmpty(pid))
                cookies.SetCookies(uri, String.Format("ss-id={0},ss-pid={1}", id, pid));
        }

        /// <summary>
        /// The cookies are read back from the container only when both values are empty, so a
        /// caller without a session picks up the one the server issued.
        /// </summary>
        public void GetCookies(ref string id, ref string pid)
        {
            if (String.IsNullOrEmpty(id) && String.IsNullOrEmpty(pid))
            {
                var cookieObject = cookies.GetCookies(uri);
                id = cookieObject["ss-id"].Value;
                pid = cookieObject["ss-pid"].Value;
            }
        }

        /// <summary>
        /// A null response yields an empty ApiResponse; otherwise the whole body is parsed as JSON.
        /// </summary>
        public ApiResponse DeserialiseAPIResponse(HttpResponseMessage content)
        {
            ApiResponse apires = new ApiResponse();
            if (content != null)
            {
                apires = JsonConvert.DeserializeObject<ApiResponse>(content.Content.ReadAsStringAsync().Result);
            }
            return apires;
        }

        /// <summary>
        /// Returns true with the parsed body as hello when the reply is 200; any other status
        /// returns false with hello left at 0.
        /// </summary>
        public bool HelloRequest(StringContent content, string id, string pid, out string ssid, out string sspid, out int hello)
        {
            hello = 0;
            HttpResponseMessage resp = Request("/api/auth/hello", "POST", id, pid, out ssid, out sspid, content);
            if (resp != null)
            {
                if (resp.StatusCode == HttpStatusCode.OK)
                {
                    hello = Int32.Parse(resp.Content.ReadAsStringAsync().Result);
                    return true;
                }
            }
            else
            {
                throw new Exception("Failed hello request to Workbook.");
            }
            return false;
        }

        public bool Handshake(APIUser apiUser, string hello, string id, string pid, out string ssid, out string sspid)
        {
            using (SHA256Managed sha256String = new SHA256Managed())
            {
                Encoding UTF8Encoding = Encoding.UTF8;
                // The hash is hex(SHA-256(hex(SHA-256(password)) + hello)), with lowercase hex at
                // each step, so the plain password is not part of the handshake body.
                var _encryptedUsernameAndPassword = ToHex(sha256String.ComputeHash(UTF8Encoding.GetBytes(ToHex(sha256String.ComputeHash(UTF8Encoding.GetBytes(apiUser.Password))) + hello)));

                APIUser encryptedUser = new APIUser();
                encryptedUser.Username = apiUser.Username;
                encryptedUser.Password = _encryptedUsernameAndPassword;
                var content = new StringContent(
                JsonConvert.SerializeObject(encryptedUser)
                , Encoding.UTF8
                , "application/json");

                HttpResponseMessage request = Request("/api/auth/handshake", "POST", id, pid, out ssid, out sspid, content);
                if (request != null)
                {
                    if (request.StatusCode == HttpStatusCode.OK)
                    {
                        return true;
                    }
                    else
                    {
                        // A non-200 reply throws, so this method returns true or throws and never
                        // returns false.
                        throw new Exception("Unsuccessful handshake request to Workbook - please check credentials.");
                    }
                }
                else
                {
                    throw new Exception("Failed handshake request to Workbook.");
                }
            }
        }

        /// <summary>
        /// Writes two lowercase hex digits per byte, high nibble first: byte 175 gives 175 / 16 =
        /// 10 → 'a' and 175 % 16 = 15 → 'f', so "af".
        /// </summary>
        public string ToHex(byte[] bytes)
        {
            if (bytes == null)
                throw new ArgumentNullException("bytes");
            const string hexAlphabet = "0123456789abcdef";
            char[] result = new char[bytes.Length * 2];
            int byteIndex = 0, charIndex = 0;
            while (charIndex < result.Length)
            {
                byte b = bytes[byteIndex++];
                result[charIndex++] = hexAlphabet[b / 16];
                result[charIndex++] = hexAlphabet[b % 16];
            }
            return new string(result);
        }


    }
}
