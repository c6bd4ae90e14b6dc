using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using Quaberia.Core;
using Quaberia.Core.Connections;
using Quaberia.Core.Editors;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Internet.Ftp.Helpers;
using Quaberia.Internet.Ftp.Objects;

namespace Quaberia.Internet.Ftp
{
	[Serializable()]
	public abstract class BaseFtpTask : Task
	{
		private const string QuaberiaFtpConnectionGroupName = "Quaberia.Internet.Ftp";

		#region Member Variables

		[Browsable(false)]
		private string _connectionGroupName;
		[Browsable(false)]
		internal FtpConnection _connection;

		private bool m_CertificateErrorLogged = false;

		#endregion

		#region Properties

		[Browsable(false)]
		public string ConnectionGroupName
		{
			get
			{
				return this._connectionGroupName;
			}
			set
			{
				// Null is kept as null; any other value is trimmed, so a whitespace-only name
				// becomes empty and turns KeepAlive off.
				this._connectionGroupName = value == null ? value : value.Trim();
			}
		}

		[Browsable(false)]
		public bool KeepAlive
		{
			// Connections are only kept alive when they belong to a named group.
			get { return !string.IsNullOrWhiteSpace(ConnectionGroupName); }
		}

		[Category("File Settings")]
		[DisplayName("FTP Directory")]
		[Description("Full path to location from base of FTP account.")]
		public QuaberiaObject Directory { get; set; }

		[Category("Connection Settings")]
		[DisplayName("FTP Connection")]
		[Description("The connection to the FTP server")]
		[Editor(typeof(ConnectionTypeEditor<FtpConnection>), typeof(UITypeEditor))]
		public ConnectionPointer<FtpConnection> FtpConnectionPointer { get; set; }

		[Category("Connection Settings")]
		[DisplayName("Timeout")]
		[Description("The amount of time in milliseconds to wait for the request to complete. " +
			"The Timeout specified on the connection will be used if not specified on the task.")]
		public int? Timeout { get; set; }

		[Browsable(false)]
		public QuaberiaObject Server { get; set; }

		[Browsable(false)]
		public QuaberiaObject Username { get; set; }

		[Browsable(false)]
		public QuaberiaObject Password { get; set; }

		[Browsable(false)]
		public bool UsePassive { get; set; }

		[Browsable(false)]
		public bool UseSSL { get; set; }

		[Browsable(false)]
		public bool UseBinary { get; set; }

		#endregion

		#region Constructor

		public BaseFtpTask()
		{
			this.ConnectionGroupName = string.Empty;
			this.Directory = new QuaberiaObject(QuaberiaObjectType.StaticValue, @"/");
			this.FtpConnectionPointer = new ConnectionPointer<FtpConnection>();
			this.Server = new QuaberiaObject(QuaberiaObjectType.UriValue, "ftp://");
			this.Username = new QuaberiaObject();
			this.Password = new QuaberiaObject();
			this.UsePassive = true;
			this.UseSSL = false;
			this.UseBinary = true;
		}

		#endregion

		#region Override Methods

		protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
		{
			QuaberiaObject result = new QuaberiaObject();

			try
			{
				this._connection = FtpConnectionPointer.GetConnection(Parent.ConnectionService);

				if (this._connection != null)
				{
					// Override the default certificate validator, by default if the certificate cant be found
					// in the client certificate chain then it will throw an error and not connect to the server.
					// Since we do not expose this method to the UI ChainValidationResult == RemoteCertificateChainErrors.
					// By overriding this validator we can also log a warning describing why the certificate was rejected.
					ServicePointManager.ServerCertificateValidationCallback = this.CertificateValidationCallback;

					result = this.RunFtpInternal(progress, log, input);
				}
				else
				{
					Parent.Log.Error(string.Format("No connection to {0} has been selected in the task settings.", @"an FTP server"));
					LastResult = ResultCode.Fail;
				}
			}
			catch (Exception ex)
			{
				log.Error(ex);
				LastResult = ResultCode.Fail;
			}

			// Cleared whether the run succeeded, failed or threw, so no connection outlives a
			// single run.
			this._connection = null;

			progress.Complete();
			return result;
		}

		#endregion

		#region Protected Virtual Method

		protected abstract QuaberiaObject RunFtpInternal(IProgress progress, ILog log, QuaberiaObject input);

		#endregion

		#region Public Methods

		public Uri GenerateUri(string server, string directory, string outputFile)
		{
			Uri uri;
			// Rootedness is tested before trimming strips the leading slash; a rooted file name
			// ignores the task directory. Example: directory "in", file "/a.txt" gives
			// server/a.txt, file "a.txt" gives server/in/a.txt.
			bool rootedPath = outputFile.StartsWith("/") || outputFile.StartsWith("\\");

			server = server.Trim(new char[] { '/', '\\' });
			directory = directory.Trim(new char[] { '/', '\\' });
			outputFile = outputFile.Trim(new char[] { '/', '\\' });

			if (!rootedPath && !string.IsNullOrEmpty(directory))
			{
				uri = new Uri(server + "/" + directory + "/" + outputFile);
			}
			else
			{
				uri = new Uri(server + "/" + outputFile);
			}

			return uri;
		}

		public static Uri GenerateUri(string server, string directory)
		{
			// Only forward slashes are trimmed here, unlike the three-argument overload which also
			// trims backslashes.
			server = server.Trim(new char[] { '/' });
			directory = directory.Trim(new char[] { '/' });

			Uri uri;
			if (!string.IsNullOrEmpty(directory))
			{
				uri = new Uri(string.Format("{0}/{1}", server, directory));
			}
			else
			{
				// An empty or slash-only directory targets the server root.
				uri = new Uri(server);
			}

			return uri;
		}

		#endregion

		#region Internal Methods

		internal string GetStringResponse(FtpWebRequest ftpWebRequest)
		{
			var responseString = string.Empty;
			using (var ftpWebResponse = (FtpWebResponse)ftpWebRequest.GetResponse())
			{
				using (var responseStream = ftpWebResponse.GetResponseStream())
				{
					using (var streamReader = new StreamReader(responseStream, RunTime.DefaultEncoding))
					{
						responseString = streamReader.ReadToEnd();

						streamReader.Close();
					}

					responseStream.Close();
				}

				ftpWebResponse.Close();
			}
			Parent.Log.Debug(string.Format("Response from FTP server:{0}{1}", Environment.NewLine, responseString), LogLevelEnum.Task);

			return responseString;
		}

		internal bool FileExists(Uri uri, int retries)
		{
			var fileExists = false;
			FtpWebResponse ftpWebReponse = null;
			FtpWebRequest ftpWebRequest = null;

			Parent.Log.Debug($"Checking if file exists: '{uri.AbsolutePath}'", LogLevelEnum.Task);

			try
			{
				ftpWebRequest = FtpHelper.CreateFtpWebRequest(uri, this._connection, this.ConnectionGroupName, this.KeepAlive, this.Timeout);
				ftpWebRequest.Method = WebRequestMethods.Ftp.GetDateTimestamp;

				ftpWebReponse = (FtpWebResponse)ftpWebRequest.GetResponse();
				fileExists = true;
			}
			catch (WebException webException)
			{
				var forceThrowException = true;
				if (webException.Response != null)
				{
					ftpWebReponse = (FtpWebResponse)webException.Response;

					// A 550-style "file unavailable" reply is the one failure treated as "does not
					// exist"; anything else is retried or rethrown.
					if (ftpWebReponse.StatusCode == FtpStatusCode.ActionNotTakenFileUnavailable)
					{
						fileExists = false;
						forceThrowException = false;
					}
				}

				if (forceThrowException && retries > 0)
				{
					Parent.Log.Debug($"Error checking for file, retrying request", LogLevelEnum.Task);
					// Retries recurse with one fewer attempt, so retries = 2 allows up to three
					// requests in total before the error is rethrown.
					fileExists = FileExists(uri, retries -= 1);
				}
				else if (forceThrowException)
				{
					throw;
				}
			}
			finally
			{
				if (ftpWebReponse != null)
				{
					ftpWebReponse.Close();
					ftpWebReponse = null;
				}

				if (ftpWebRequest != null)
				{
					ftpWebRequest = null;
				}
			}

			return fileExists;
		}

		#endregion

		#region Private Methods

		private bool CertificateValidationCallback(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
		{
			// Only the first certificate problem per task instance is logged, so repeated
			// handshakes do not flood the log.
			if (!this.m_CertificateErrorLogged)
			{
				if ((sslPolicyErrors & SslPolicyErrors.RemoteCertificateChainErrors) == SslPolicyErrors.RemoteCertificateChainErrors)
				{
					if (RunTime.CanLog)
					{
						//Dont even log an error on the task here, this is used for filtering in the user interface
						RunTime.ActiveWorkflow.Log.Warning("Trusted certificate not found.");
						this.m_CertificateErrorLogged = true;
					}
				}
				else if ((sslPolicyErrors & SslPolicyErrors.RemoteCertificateNameMismatch) == SslPolicyErrors.RemoteCertificateNameMismatch)
				{
					if (RunTime.CanLog)
					{
						//Dont even log an error on the task here, this is used for filtering in the user interface
						RunTime.ActiveWorkflow.Log.Warning("Certificate name mismatch.");
						this.m_CertificateErrorLogged = true;
					}
				}
			}
			// Any policy error still rejects the certificate; the callback only adds logging.
			return sslPolicyErrors == SslPolicyErrors.None;
		}

		/// <summary>
		/// Issues a cheap PWD request on the same connection group, and swallows any failure, then
		/// always clears the connection.
		/// </summary>
		protected void Disconnect()
		{
			try
			{
				FtpWebRequest ftpWebRequest = FtpHelper.CreateFtpWebRequest(GenerateUri(this._connection.Server, this.Directory), this._connection, this.ConnectionGroupName, this.KeepAlive, this.Timeout);
				ftpWebRequest.Method = WebRequestMethods.Ftp.PrintWorkingDirectory;
				using (var Response = ftpWebRequest.GetResponse())
				{
					Response.Close();
				}
			}
			catch
			{
				// Ignore any error come back from this, just return silently
			}
			finally
			{
				this._connection = null;
			}
		}

		protected void ProcessException(Exception ex, ILog log)
		{
			log.Error(ex);
			if (ex is WebException)
			{
				var wex = ex as WebException;
				// Unreachable hosts are reported as connection failures and marked Failed rather
				// than Error.
				if (wex.Status == WebExceptionStatus.ConnectFailure || wex.Status == WebExceptionStatus.NameResolutionFailure)
				{
					EmailReportHelper.SendConnectionFailureReport(this._connection, wex.Message, Parent, log);
					LastResult = ResultCode.Fail;
					return;
				}
				else if (wex.Status == WebExceptionStatus.ProtocolError && wex.Response is FtpWebResponse)
				{
					var response = wex.Response as FtpWebResponse;
					// Login and availability replies also count as connection failures; other FTP
					// protocol errors are plain errors.
					if (response.StatusCode == FtpStatusCode.NotLoggedIn || response.StatusCode == FtpStatusCode.AccountNeeded || 
						response.StatusCode == FtpStatusCode.NeedLoginAccount || response.StatusCode == FtpStatusCode.ServiceNotAvailable)
					{
						EmailReportHelper.SendConnectionFailureReport(this._connection, wex.Message, Parent, log);
						LastResult = ResultCode.Fail;
						return;
					}

					LastResult = ResultCode.Fail;
					return;
				}

				LastResult = ResultCode.Fail;
				return;
			}
			else
			{
				LastResult = ResultCode.Fail;
			}
		}

		protected string ParseFtpResourceQuaberiaObject(QuaberiaObject ftpResourceQuaberiaObject, string ftpResourceTaskPropertyName)
		{
			string ftpResourceAsString = (string)ftpResourceQuaberiaObject;
			// Copy the Quaberia Object, changes we make will be temporary
			QuaberiaObject ftpResourceTaskParameterCopy = ftpResourceQuaberiaObject.Clone();

			if (ftpResourceQuaberiaObject.Type == QuaberiaObjectType.FileValue)
			{
				// For Quaberia Objects with type File (Local File) we show a warning and change the type to String (Text or Script) for this task-run
				// We use a copy of the output so we do not modify actual Quaberia Object
				this._log.Warning($"The '{ftpResourceTaskPropertyName}' property on the '{this.Name}' task is set to a type of 'File', this Quaberia Object type is reserved for local Quaberia Object resources and so the type will be treated as a 'Text or script' Value. You should change the Quaberia Object Type of the '{ftpResourceTaskPropertyName}' property to a 'Text or script' to stop seeing this warning.");
				ftpResourceTaskParameterCopy.Type = QuaberiaObjectType.StaticValue;
			}

			if (ftpResourceQuaberiaObject.Type == QuaberiaObjectType.UriValue)
			{
				// We only want FTP Quaberia Object types (Folder, HTTP or FTP location) and Value starts with FTP scheme or begins with /
				if (System.IO.Path.IsPathRooted(ftpResourceAsString) && !ftpResourceAsString.StartsWith("ftp://") && !ftpResourceAsString.StartsWith("/"))
				{
					// For Quaberia Objects with type Folder, HTTP or FTP location, if the Value is a local root file (begins with drive letter)
					// then we show a warning and change the Type to a String (Text or Script) We use a copy of the output so
					// we do not modify actual Quaberia Object
					this._log.Warning($"The '{ftpResourceTaskPropertyName}' property on the '{this.Name}' task is set to a type of 'Folder, HTTP or FTP location' but the provided value was not a valid FTP Uri, the type will be treated as a Static Value instead. You should change the Quaberia Object Type of the '{ftpResourceTaskPropertyName}' property to a 'Text or script' to stop seeing this warning.");
					ftpResourceTaskParameterCopy.Type = QuaberiaObjectType.StaticValue;
				}
			}

			ftpResourceAsString = ftpResourceTaskParameterCopy;
			// Strips the workflow working folder prefix so a value resolved relative to it becomes
			// a server-relative path.
			if (RunTime.ActiveWorkflow != null && ftpResourceAsString.StartsWith(RunTime.ActiveWorkflow.WorkingDirectory))
			{
				// Removes the Quaberia Working Folder from the front of the Quaberia Object value if within the working folder
				ftpResourceAsString = ftpResourceAsString.Substring(RunTime.ActiveWorkflow.WorkingDirectory.Length);
			}

			ftpResourceTaskParameterCopy = null;

			return ftpResourceAsString;
		}
		#endregion

		#region Upgrade

		public override void Upgrade(Version serializedVersion)
		{
			Version version = new Version(2, 0, 0);
			// Moves pre-2.0 inline server, username and password settings into a saved connection
			// referenced by pointer.
			if (this.ShouldUpgrade(serializedVersion, version))
			{
				string server = QuaberiaObjectHelper.GetObjectValue(this.Server);
				string user = QuaberiaObjectHelper.GetObjectValue(this.Username);
				string pass = QuaberiaObjectHelper.GetObjectValue(this.Password);

				FtpConnection conn = new FtpConnection
				{
					Title = string.Format("FTP connection to {0}", server),
					Server = (QuaberiaObject)server,
					Username = (QuaberiaObject)user,
					Password = (QuaberiaObject)pass,
					UseBinary = this.UseBinary,
					UsePassive = this.UsePassive,
					UseSSL = this.UseSSL
				};

				// Use the connection service as the upgrade method does not have access to the Workflow that this task 
				// is in like the PerformBuiltInTaskUpgradeSettings method, which gets called just after upgrade and will
				// ensure settings in that workflow are up to date with this.
				try
				{
					using (var connectionService = new ConnectionService())
					{
						var upgradedConnection = (FtpConnection)connectionService.SaveConnectionAvoidingDuplicates(conn);
						this.FtpConnectionPointer = new ConnectionPointer<FtpConnection>(upgradedConnection);
					}

					// This only changes the local parameter, so the caller's version value is not
					// updated by it.
					serializedVersion = version;
				}
				catch (Exception upgradeException)
				{
					if (RunTime.CanLog)
					{
						RunTime.ActiveWorkflow.Log.Error(new Exception("An error occurred which prevented the SFTP connection being converted to a newer format", upgradeException));
					}
				}
			}
		}

		#endregion
	}
}
