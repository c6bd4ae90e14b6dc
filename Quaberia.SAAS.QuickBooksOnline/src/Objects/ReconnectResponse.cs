/*
 * Carries the outcome of an OAuth reconnect: the new token and secret, the server time and any
 * error details.
 */
using System;

namespace Quaberia.SAAS.QuickBooksOnline.Objects
{
	public class ReconnectResponse
	{
		public string OAuthToken { get; set; }
		public string OAuthTokenSecret { get; set; }
		public DateTime ServerTime { get; set; }
		public int ErrorCode { get; set; }
		public string ErrorMessage { get; set; }

		public bool Success
		{
			get
			{
				// Example: ErrorCode 0 with an empty OAuthTokenSecret still reports false.
				return this.ErrorCode == 0 && !string.IsNullOrEmpty(this.OAuthToken) && !string.IsNullOrEmpty(this.OAuthTokenSecret);
			}
		}
	}
}
