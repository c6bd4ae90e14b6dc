using System;
using System.IO;
using System.Net;

namespace Quaberia.Internet.Ftp.Helpers
{
	/// <summary>
	/// Mono's WebClient asks for the response of an OpenWrite upload before it closes the upload
	/// stream, and an FTP request waits for that close, so the upload never ends. This request
	/// closes its upload stream before it asks the FTP request for the response.
	/// </summary>
	internal class FtpUploadRequest : WebRequest
	{
		private readonly FtpWebRequest _request;
		private Stream _stream;

		public FtpUploadRequest(FtpWebRequest request)
		{
			_request = request;
		}

		public override Uri RequestUri => _request.RequestUri;

		public override string Method { get => _request.Method; set => _request.Method = value; }

		public override ICredentials Credentials { get => _request.Credentials; set => _request.Credentials = value; }

		public override int Timeout { get => _request.Timeout; set => _request.Timeout = value; }

		public override Stream GetRequestStream()
		{
			return _stream = _request.GetRequestStream();
		}

		public override void Abort()
		{
			_request.Abort();
		}

		public override WebResponse GetResponse()
		{
			_stream?.Close();
			return _request.GetResponse();
		}
	}
}
