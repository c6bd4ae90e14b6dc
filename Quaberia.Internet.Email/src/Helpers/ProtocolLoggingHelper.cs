/*
 * Acts as a MailKit protocol logger that writes each connection, sent chunk and received chunk to
 * the active workflow's debug log when logging is available. Before client data is logged, the
 * ranges AuthenticationSecretDetector reports are overwritten with '*' in a copy of the buffer, so
 * the buffer MailKit passed in is left unchanged.
 */
using MailKit;
using System;
using System.Text;
using Quaberia.Core;

namespace Quaberia.Internet.Email.Helpers
{
	public class ProtocolLoggingHelper : IProtocolLogger
	{
		public IAuthenticationSecretDetector AuthenticationSecretDetector { get; set; }

		public void LogConnect(Uri uri)
		{
			if (RunTime.CanLog)
			{			
				RunTime.ActiveWorkflow.Log.Debug($"Connecting to {uri}", Quaberia.Core.Objects.LogLevelEnum.Task);
			}
		}

		public void LogClient(byte[] buffer, int offset, int count)
		{
			var secrets = AuthenticationSecretDetector?.DetectSecrets(buffer, offset, count);
			if (secrets != null && secrets.Count > 0)
			{
				buffer = (byte[])buffer.Clone();
				foreach (var secret in secrets)
				{
					// Each secret's StartIndex is treated as an absolute index into buffer, not
					// relative to offset.
					for (var i = 0; i < secret.Length; i++) buffer[secret.StartIndex + i] = (byte)'*';
				}
			}

			Log("Sent", buffer, offset, count);
		}

		public void LogServer(byte[] buffer, int offset, int count)
		{
			Log("Received", buffer, offset, count);
		}

		private void Log(string type, byte[] buffer, int offset, int count)
		{
			if (RunTime.CanLog)
			{
				// Only the count bytes starting at offset are decoded, so a UTF-8 character split
				// across two chunks shows as replacement characters.
				var part = new byte[count];
				Array.Copy(buffer, offset, part, 0, count);

				string content = UTF8Encoding.UTF8.GetString(part);
				// Trimming happens only when the text ends in a newline, and then TrimEnd removes
				// all trailing whitespace.
				if (content.EndsWith(Environment.NewLine))
				{
					content = content.TrimEnd();
				}

				RunTime.ActiveWorkflow.Log.Debug($"{type}: {content}", Quaberia.Core.Objects.LogLevelEnum.Task);
			}
		}

		public void Dispose()
		{
		}
	}
}
