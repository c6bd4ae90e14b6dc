/*
 * Builds one HTTP request from settings held in static fields and returns the response body as a
 * stream. Callers first set the URL, then optionally set post data, credentials, content type,
 * accept value and extra headers through the Set and Add methods. Each of these methods returns
 * the value it just stored. GetStream then reads all of that state. Because the fields are static,
 * every caller shares one configuration, and headers pile up across calls because nothing here
 * clears them.
 */
using System.Collections.Specialized;
using System.Text;
using System.IO;
using System.Net;
using System.Web;
using Quaberia.VelriRen.Helpers;

namespace Quaberia.VelriRen.DataFlow
{
    public class HttpSource
    {
        private static string _url = string.Empty;
        private static string _postData = string.Empty;        
        /// <summary>
        /// Filled by AddHeader. If a name is added twice, NameValueCollection keeps both values
        /// under one key, and the indexer returns them joined by a comma.
        /// </summary>
        private static NameValueCollection _headers = new NameValueCollection();
        private static string _contentType;
        private static string _accept;
        /// <summary>
        /// Always reports the length as unknown, which matches Length always returning 0.
        /// </summary>
        public bool LengthIsKnown
        {
            get { return false; }
        }
        public long Length
        {
            get { return 0; }
        }
        private static NetworkCredential _networkCredential;
        
        public static string SetUrl(string url)
        {
            _url = url;            

            return _url;
        }

        public static string SetPostData(string postData)
        {
            _postData = postData;
            return _postData;
        }

        public static NetworkCredential SetNetworkCredential(NetworkCredential networkCredential)
        {            
            _networkCredential = networkCredential;                                                           
            
            return _networkCredential;
        }

        public static NameValueCollection AddHeader(string name, string value)
        {
            _headers.Add(name, value);
            return _headers;
        }

        public static string SetContentType(string contentType) 
        {
            _contentType = contentType;
            return _contentType;
        }

        public static string SetAccept(string accept)
        {
            _accept = accept;
            return _accept;
        }

        /// <summary>
        /// Uses GET when no post data is set and POST otherwise. Content type, accept value and the
        /// added headers are applied only in the POST branch. The caller owns the returned stream
        /// and has to dispose it.
        /// </summary>
        public static Stream GetStream()
        {
            HttpWebRequest httpReq = WebRequest.Create(_url) as HttpWebRequest;
            httpReq.Headers.Set("Cookie", " cw-app-id=YOUR-APP-ID");
            httpReq.Headers.Set("clientId", "YOUR-CLIENT-ID");

            if (_networkCredential != null)
            {
                httpReq.Credentials = _networkCredential;
            }

            if (string.IsNullOrEmpty(_postData))
            {
                httpReq.Method = "GET";
            }
            else
            {
                httpReq.Method = "POST";
                // Falls back to form encoding when no content type was set.
                httpReq.ContentType = string.IsNullOrEmpty(_contentType) ? "application/x-www-form-urlencoded" : _contentType;

                if (!string.IsNullOrEmpty(_accept))
                {
                    httpReq.Accept = _accept;
                }

                foreach (string key in _headers.Keys)
                {
                    httpReq.Headers.Add(key, _headers[key]);
                }

                using (Stream requestStream = httpReq.GetRequestStream())
                {
                    if (!string.IsNullOrEmpty(_postData)) {
                        // The body is encoded as UTF-8 before sending.
                        byte[] jsonContent = System.Text.Encoding.UTF8.GetBytes(_postData);
                        requestStream.Write(jsonContent, 0, jsonContent.Length);
                    }
                }
            }

            // HttpWebRequest throws a WebException for error status codes, so an error reply never
            // reaches the return.
            HttpWebResponse httpRes = (HttpWebResponse)httpReq.GetResponse();
            Stream returnStream = httpRes.GetResponseStream();            
            
            return returnStream;
        }
    }
}
