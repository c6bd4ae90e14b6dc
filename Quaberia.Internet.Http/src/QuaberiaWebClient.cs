/*
 * Extends WebClient so each request it builds carries the configured timeout, protocol version and
 * optional keep-alive, and adds upload overloads that can gzip the body. When compressing, the
 * bytes go through UploadData with a Content-Encoding header set just for that call; otherwise the
 * ordinary WebClient upload runs.
 */
using System;
using System.Net;
using System.IO.Compression;
using System.IO;
using System.Collections.Specialized;
using System.Linq;
using System.Web;
using System.Text;
using Quaberia.Core.Objects;

namespace Quaberia.Internet.Http
{
	[Serializable]
	public class QuaberiaWebClient : WebClient
	{
		private HttpWebRequest _objWebRequest;
		private int _timeout;
		private bool? _keepAlive;
		private HttpVersionEnum _protocolVersion;

		public QuaberiaWebClient(string address, int timeout, HttpVersionEnum protocolVersion = HttpVersionEnum.v1_1, bool? keepAlive = null)
		{
			_timeout = timeout;
			_protocolVersion = protocolVersion;
			_keepAlive = keepAlive;
		}

		protected override WebRequest GetWebRequest(Uri address)
		{
			_objWebRequest = (HttpWebRequest)base.GetWebRequest(address);
			// The same millisecond value bounds both the wait for a response and each stream read
			// or write.
			_objWebRequest.Timeout = _objWebRequest.ReadWriteTimeout = _timeout;
			if (_protocolVersion == HttpVersionEnum.v1_0)
			{
				_objWebRequest.ProtocolVersion = new Version("1.0");
			}
			else
			{
				_objWebRequest.ProtocolVersion = new Version("1.1");
			}
			if (_keepAlive != null)
			{
				_objWebRequest.KeepAlive = _keepAlive.Value;
			}

			return _objWebRequest;
		}

		// Support GZip compression when uploading and the compress data flag is set
		public string UploadString(string address, string method, string data, bool compress)
		{
			if (compress)
			{
				byte[] rawData = GetGZipBytes(data);
				// Set on the client's Headers for this call only, and removed once it
				// completes.
				Headers.Set("Content-Encoding", "gzip");
				byte[] result;
				try
				{
					result = UploadData(address, method, rawData);
				}
				finally
				{
					// Removed in finally so a failed upload does not leave the header on later
					// calls from this client.
					Headers.Remove("Content-Encoding");
				}
				// The compressed path decodes the reply as UTF-8 whatever the client's Encoding
				// is.
				return Encoding.UTF8.GetString(result);
			}
			else
			{
				return UploadString(address, method, data);
			}
		}

		// Support GZip compression when uploading and the compress data flag is set
		public byte[] UploadValues(string address, string method, NameValueCollection values, bool compress)
		{
			if (compress)
			{
				// Keys go in as given and values are URL-encoded, so a = "1", b = "x y" becomes
				// "a=1&b=x+y"; a key with several values gets them comma-joined.
				var body = String.Join("&",
								 values.AllKeys.Select(k =>
								 k + "=" + HttpUtility.UrlEncode(values[k]))
								 .ToArray());

				byte[] rawData = GetGZipBytes(body);
				Headers.Set("Content-Encoding", "gzip");
				Headers.Set("Content-Type", "application/x-www-form-urlencoded");
				try
				{
					return UploadData(address, method, rawData);
				}
				finally
				{
					Headers.Remove("Content-Encoding");
				}
			}
			else
			{
				return UploadValues(address, method, values);
			}
		}

		private byte[] GetGZipBytes(string data)
		{
			byte[] result = null;
			using (MemoryStream resultStream = new MemoryStream())
			{
				using (GZipStream compressionStream = new GZipStream(resultStream, CompressionMode.Compress))
				{
					using (var stmWriter = new StreamWriter(compressionStream))
					{
						stmWriter.Write(data);
					}
				}

				// Read only after the writer and GZipStream are disposed, so the gzip trailer is
				// already written; ToArray still works on the closed MemoryStream.
				result = resultStream.ToArray();
			}

			return result;
		}
	}
}
