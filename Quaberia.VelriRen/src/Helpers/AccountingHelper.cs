/*
 * Builds authenticated URLs for a general-ledger web service and runs service methods through
 * them, reporting the outcome as a bool plus a message instead of throwing. GetConnectionDetails
 * first fetches a client token with a plain GET. It then hashes that token with the user's
 * password and places both in a connection URL. ExecuteMethod appends a method name to that URL
 * and posts parameters through the shared static HttpSource. Every response is parsed as XML, and
 * a root element named PsaError becomes a failure whose text is the message.
 */
using Quaberia.VelriRen.DataFlow;
using Quaberia.Core;
using System;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using System.Xml.XPath;

namespace Quaberia.VelriRen.Helpers
{
    public static class AccountingHelper
    {
        #region Public Methods

        /// <summary>
        /// Passes no output stream, so the response is only inspected and never copied out.
        /// </summary>
        public static bool ExecuteMethod(string connection, string method, string parameterList, out string message, bool invoicePaymentMethod = false)
        {
            return ExecuteMethod(connection, method, parameterList, (Stream)null, out message, invoicePaymentMethod);
        }

        /// <summary>
        /// Returns true only when the response parsed as XML and reported no error. Any exception,
        /// whether from the network, XML parsing or a service error, is caught and becomes false
        /// with its text in message. The URL and post data live on the static HttpSource and must
        /// both be set before GetStream is called.
        /// </summary>
        public static bool ExecuteMethod(string connection, string method, string parameterList, Stream outputStream, out string message, bool invoicePaymentMethod = false)
        {
            message = string.Empty;

            try
            {
                var response = new XmlDocument();

                // The method name is appended as another query parameter, so connection must
                // already hold a query string, as the URL from GetConnectionDetails does.
                HttpSource.SetUrl($"{connection}&method={method}");
                HttpSource.SetPostData(parameterList);

                using (var sr = new StreamReader(HttpSource.GetStream()))
                {
                    response.LoadXml(sr.ReadToEnd());
                    sr.Close();

                    if (outputStream != null)
                    {
                        // The final true leaves outputStream open after the writer is disposed, so
                        // the caller keeps ownership of it. The response is written out even when
                        // it turns out to be a PsaError.
                        using (StreamWriter writer = new StreamWriter(outputStream, RunTime.DefaultEncoding, 1024, true))
                        {
                            writer.Write(response.InnerXml);
                        }
                    }
                }

                if (outputStream != null)
                {
                    // Evaluated from the document root, "PsaError" matches only when the document
                    // element itself is PsaError.
                    if (checkXML(response, "PsaError"))
                    {
                        message = response.SelectSingleNode("PsaError").InnerText;
                        throw new Exception(message);
                    }

                    // For invoice payment calls, a PsaData reply counts as failure unless its text
                    // starts with the exact success phrase. On success that text is left in
                    // message.
                    if (invoicePaymentMethod && checkXML(response, "PsaData"))
                    {
                        message = response.SelectSingleNode("PsaData").InnerText;

                        if (!message.StartsWith("Invoice payment update was successful"))
                        {
                            throw new Exception(message);
                        }
                    }
                }
                else
                {
                    if (checkXML(response, "PsaError"))
                    {
                        message = response.SelectSingleNode("PsaError").InnerText;
                        throw new Exception(message);
                    }

                    if (invoicePaymentMethod && checkXML(response, "PsaData"))
                    {
                        message = response.SelectSingleNode("PsaData").InnerText;

                        if (!message.StartsWith("Invoice payment update was successful"))
                        {
                            throw new Exception(message);
                        }
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                message = ex.Message;

                return false;
            }
        }


        /// <summary>
        /// Returns an empty string when no client token was obtained. The hashed password is always
        /// 32 hex characters, so the token alone decides this. useSsl only switches the scheme.
        /// </summary>
        public static string GetConnectionDetails(string psaSite, string psaDir, string company, string username,
            string password, bool useSsl)
        {
            string guid = GetClientToken(psaSite, psaDir, useSsl);
            string passwd = GetServerPassword(guid, password);
            // d is a random non-negative number sent as a query parameter; its generator is seeded
            // with the current second.
            int d = new Random(DateTime.Now.Second).Next(int.MaxValue);

            string connection = string.Empty;

            if ((!string.IsNullOrEmpty(guid)) && (!string.IsNullOrEmpty(passwd)))
            {
                if (useSsl)
                {
                    connection =
                        $"https://{psaSite}/{psaDir}/services/system_io/GLEntry/GeneralLedger.aspx?company={company}&ptpass=1&username={username}&password={passwd}&guid={guid}&d={d.ToString()}";
                }
                else
                {
                    connection =
                        $"http://{psaSite}/{psaDir}/services/system_io/GLEntry/GeneralLedger.aspx?company={company}&ptpass=1&username={username}&password={passwd}&guid={guid}&d={d.ToString()}";
                }
            }

            return connection;
        }

        #endregion

        /// <summary>
        /// Reads the text of a root PsaToken element from the GetClientToken reply. On any failure
        /// it logs, when logging is available, and returns an empty string.
        /// </summary>
        private static string GetClientToken(string psaSite, string psaDir, bool useSsl)
        {
            string guid = string.Empty;
            int d = new Random(DateTime.Now.Second).Next(int.MaxValue);

            string connection = string.Empty;

            if (useSsl)
            {
                connection = "https://" + psaSite + "/" + psaDir +
                             "/services/system_io/GLEntry/GeneralLedger.aspx?method=GetClientToken&d=" + d.ToString();
            }
            else
            {
                connection = "http://" + psaSite + "/" + psaDir +
                             "/services/system_io/GLEntry/GeneralLedger.aspx?method=GetClientToken&d=" + d.ToString();
            }

            try
            {
                var response = new XmlDocument();
                var clientToken = WebRequest.Create(connection) as HttpWebRequest;

                clientToken.Headers.Set("Cookie", " cw-app-id=YOUR_APP_ID");
                clientToken.Headers.Set("clientId", "YOUR_CLIENT_ID");

                using (var clientTokenResponse = clientToken.GetResponse() as HttpWebResponse)
                {
                    using (var sr = new StreamReader(clientTokenResponse.GetResponseStream()))
                    {
                        response.LoadXml(sr.ReadToEnd());
                        sr.Close();
                    }
                }

                // A reply whose root is not PsaToken makes SelectSingleNode return null, and the
                // resulting exception lands in the catch below.
                guid = response.SelectSingleNode("PsaToken").InnerText;
            }
            catch (Exception ex)
            {
                if (RunTime.CanLog)
                {
                    RunTime.ActiveWorkflow.Log.Error(ex);
                }
            }

            return guid;
        }

        /// <summary>
        /// MD5-hashes the token followed by the password as UTF-16 little-endian bytes and writes
        /// the 16-byte digest as uppercase hex, so byte 0x0A becomes "0A" and the result is 32
        /// characters.
        /// </summary>
        private static string GetServerPassword(string guid, string userPassword)
        {
            var hashProvider = new MD5CryptoServiceProvider();

            byte[] bytValue = hashProvider.ComputeHash(Encoding.Unicode.GetBytes(guid + userPassword));

            hashProvider.Clear();

            var strBuilder = new StringBuilder();

            foreach (byte b in bytValue)
            {
                strBuilder.Append(b.ToString("X2"));
            }

            return strBuilder.ToString();
        }

        #region XML Methods

        private static bool checkXML(Stream xmlStream, string searchNode)
        {
            xmlStream.Position = 0;

            var xmlDoc = new XPathDocument(xmlStream);
            XPathNavigator xPathNav = xmlDoc.CreateNavigator();

            return xPathNav.Select(searchNode).Count > 0;
        }

        /// <summary>
        /// Re-serializes the document through RunTime.DefaultEncoding into an XPathDocument and
        /// reports whether the expression selects at least one node.
        /// </summary>
        private static bool checkXML(XmlDocument xmlDoc, string searchNode)
        {
            XPathDocument xPathDoc;

            using (var ms = new MemoryStream(RunTime.DefaultEncoding.GetBytes(xmlDoc.InnerXml)))
            {
                xPathDoc = new XPathDocument(ms);
            }

            return xPathDoc.CreateNavigator().Select(searchNode).Count > 0;
        }

        #endregion
    }
}
