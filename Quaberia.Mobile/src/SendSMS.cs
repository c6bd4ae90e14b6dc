using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;

using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace Quaberia.Mobile
{
	[Serializable]
	[SystemAttribute ("Other", "Mobile")]
	[TaskAttribute ("Send SMS", "Workflow")]
	[HelpLink ("sms/send-sms.html")]
	public class SendSMS : Task, ILicense
	{
		#region Properties

		/// <summary>
		/// Enter the address of who you are sending the text message
		/// </summary>
		[Category ("SMS Settings")]
		[DisplayName ("To")]
		[Description ("Enter the address of who you are sending the text message")]
		public QuaberiaObject To { get; set; }

		/// <summary>
		/// Enter the group address of who you are sending the text message (optional)
		/// </summary>
		[Category ("SMS Settings")]
		[DisplayName ("To Group")]
		[Description ("Enter the group address of who you are sending the text message (optional)")]
		public QuaberiaObject ToGroup { get; set; }

		/// <summary>
		/// Enter the number or name of the sender
		/// </summary>
		[Category ("SMS Settings")]
		[DisplayName ("From")]
		[Description ("Enter the number or name of the sender")]
		public QuaberiaObject From { get; set; }

		/// <summary>
		/// Enter the message to be delivered to the recipiant(s)
		/// </summary>
		[Category ("SMS Settings")]
		[DisplayName ("Message")]
		[Description ("Enter the message to be delivered to the recipiant(s)")]
		public QuaberiaObject Message { get; set; }

		/// <summary>
		/// Enter the address of who you are sending the text message
		/// </summary>
		[Category ("Proxy Server")]
		[DisplayName ("Use Proxy Server")]
		[Description ("Enter the address of who you are sending the text message")]
		public Boolean UseProxy { get; set; }

		/// <summary>
		/// Enter the username for your proxy server
		/// </summary>
		[Category ("Proxy Server")]
		[DisplayName ("To")]
		[Description ("Enter the username for your proxy server")]
		public QuaberiaObject ProxyUserName { get; set; }

		/// <summary>
		/// Enter the password for your proxy server if you use one
		/// </summary>
		[Category ("Proxy Server")]
		[DisplayName ("Proxy Password")]
		[Description ("Enter the password for your proxy server if you use one")]
		public QuaberiaObject ProxyPassword { get; set; }

		/// <summary>
		/// Username for logging into the SMS gateway
		/// </summary>
		[Category ("SMS Settings")]
		[DisplayName ("Username")]
		[Description ("Username for logging into the SMS gateway")]
		public QuaberiaObject Username { get; set; }

		/// <summary>
		/// Password for the SMS Gateway
		/// </summary>
		[Category ("SMS Settings")]
		[DisplayName ("Password")]
		[Description ("Password for the SMS Gateway")]
		public QuaberiaObject Password { get; set; }

		/// <summary>
		/// Enable this to send the SMS to the server but does not use any credits and does not to deliver to a recipient during testing.
		/// </summary>
		[Category ("SMS Settings")]
		[DisplayName ("Test Mode")]
		[Description ("Enable this to send the SMS to the server but does not use any credits and does not to deliver to a recipient during testing.")]
		public Boolean TestMode { get; set; }

		/// <summary>
		/// Enable this option to receive more detailed error messages if the SMS is not being sent.
		/// </summary>
		[Category ("SMS Settings")]
		[DisplayName ("Debug Mode")]
		[Description ("Enable this option to receive more detailed error messages if the SMS is not being sent.")]
		public Boolean DebugMode { get; set; }

		/// <summary>
		/// Stores the Result of the last time this was run
		/// </summary>
		[Category ("SMS Settings")]
		[DisplayName ("Result")]
		[Description ("The result of the last time the task was run is stored in this setting")]
		public QuaberiaObject Result { get; set; }

		#endregion

		public SendSMS ()
			: base ()
		{
			Name = "Send SMS";
			UseProxy = false;
			DebugMode = false;
			TestMode = false;
		}

		#region Public Methods

		/// <summary>
		/// This hides the inherited Condition from the property grid for this task.
		/// </summary>
		[System.ComponentModel.Browsable (false)]
		public new ResultCode Condition { get; set; }

		protected override QuaberiaObject RunInternal (Quaberia.Core.Interfaces.IProgress progress, Quaberia.Core.Interfaces.ILog log, QuaberiaObject input)
		{
			progress.Update (0);
			// If the send fails, the empty object is returned as it stands.
			var result = new QuaberiaObject ();

			try
			{
				if (SendTxtLocal ())
				{
					result.Type = QuaberiaObjectType.StaticValue;
					// On success the output carries the recipients in To. The gateway's raw reply
					// is kept in Result instead.
					result.Value = To;
					LastResult = ResultCode.Success;
				}
				else
				{
					LastResult = ResultCode.Fail;
				}
			}
			catch (Exception ex)
			{
				log.Error (ex);
				LastResult = ResultCode.Fail;
			}

			// Completion is reported on both success and failure, because the catch above swallows
			// the exception.
			progress.Complete ();
			return result;
		}
		#endregion

		#region Private Methods

		/// <summary>
		/// Sends the text via the web page www.txtlocal.com if it can get to the internet
		/// 
		/// Reference the web site and documentation for more information on how it works
		/// </summary>
		private Boolean SendTxtLocal ()
		{
			var url = "https://www.txtlocal.com/sendsmspost.php";

			// Test and debug modes go to the gateway as "1" or "0" flags. Every other field is
			// URL-encoded so that characters like '&' or '=' in the message cannot split the form.
			var post = string.Format ("uname={0}&pword={1}&message={2}&from={3}&selectednums={4}&test={5}&info={6}&group={7}",
				Encode (Username), Encode (Password), Encode (Message), Encode (From), Encode (To), TestMode ? "1" : "0", DebugMode ? "1" : "0", Encode (ToGroup));

			StreamWriter myWriter = null;

			var objRequest = (HttpWebRequest) WebRequest.Create (url);

			if (UseProxy)
			{
				objRequest.Proxy = WebRequest.DefaultWebProxy;
				// The process's default credentials apply unless a proxy username is given. A
				// missing proxy password is then sent as an empty string.
				objRequest.Proxy.Credentials = CredentialCache.DefaultCredentials;

				if (ProxyUserName != null && (string) ProxyUserName != "")
				{
					objRequest.Proxy.Credentials = new NetworkCredential ((string) ProxyUserName, ProxyPassword != null ? (string) ProxyPassword : "");
				}
			}

			objRequest.Method = "POST";
			// The length is the UTF-8 byte count of the body. A StreamWriter built on a stream
			// writes UTF-8 with no byte order mark, so the two agree. Because every value is
			// URL-encoded first, the body is plain ASCII and byte count equals character count.
			// Changing the writer's encoding would make the declared length wrong.
			objRequest.ContentLength = Encoding.UTF8.GetByteCount (post);
			objRequest.ContentType = "application/x-www-form-urlencoded";
			try
			{
				myWriter = new StreamWriter (objRequest.GetRequestStream ());
				myWriter.Write (post);
			}
			finally
			{
				// Closing the writer also closes the request stream. This must happen before
				// GetResponse, or the body is never finished and sent.
				if (myWriter != null)
				{
					myWriter.Close ();
				}
			}

			using (var sr = new StreamReader (objRequest.GetResponse ().GetResponseStream ()))
			{
				Result = sr.ReadToEnd ();
				sr.Close (); // close reader
			}

			// Errors from the connection or the gateway status reach RunInternal as exceptions,
			// where they are logged and marked as failed. A gateway that refuses the message with
			// a normal status replies "Error=...", which returns false.
			return !((string) Result).StartsWith ("Error=");
		}

		private static string Encode (object value)
		{
			// Convert.ToString turns null into an empty string, so unset optional fields such as
			// ToGroup post as empty values instead of failing.
			return WebUtility.UrlEncode (Convert.ToString (value));
		}
		#endregion
	}
}
