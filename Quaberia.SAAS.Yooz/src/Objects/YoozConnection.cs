using System;
using System.ComponentModel;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.SAAS.Yooz.Api;
using Quaberia.SAAS.Yooz.Model;
using Quaberia.SAAS.Yooz.UI;

namespace Quaberia.SAAS.Yooz.Objects;

/// <summary>
/// Holds credentials and a cached access token, renewed whenever it is missing or near expiry.
/// </summary>
[ConnectionTypeName("Yooz")]
[ConnectionEditor(typeof(YoozConnectionEditor))]
[HelpLink("yooz/connection.html")]
public class YoozConnection : PersistentConnection
{
	/// <summary>
	/// The current access token
	/// </summary>
	private string _accessToken;

	/// <summary>
	/// The time at which the current access token will expire
	/// </summary>
	private DateTime _accessTokenExpiresAt;

	/// <summary>
	/// The number of seconds to 'grace expiry by', so we reauthenticate
	/// slightly earlier than the Yooz API requires, to prevent the
	/// situation where the token expires in the time between which we
	/// check if our local copy has expired, and making an API request.
	/// </summary>
	private const int ExpiryGracePeriodSeconds = 10;

	[DisplayName("URL")]
	[Description("Enter the first part of the URL you use to access Yooz. For example, https://eu1.getyooz.com/")]
	public string BaseUrl { get; set; }

	[DisplayName("Application ID")]
	[Description("Enter your application ID. This can be found within Yooz by hovering your mouse over the Yooz logo.")]
	public string ApplicationId { get; set; }

	[Description("Enter the username you use to log into Yooz.")]
	public string Username { get; set; }

	[Description("Enter the password you use to log into Yooz.")]
	[PasswordPropertyText(true)]
	public string Password { get; set; }

	public OrganisationalUnit Organisation { get; set; }

	/// <summary>
	/// Open means a token is held, not that it is still valid; GetAccessToken renews expired ones.
	/// </summary>
	public override bool IsOpen => !string.IsNullOrEmpty(_accessToken);

	public YoozConnection()
	{
		BaseUrl = "https://eu1.getyooz.com/";
	}

	protected override bool Open(out string message)
	{
		if (string.IsNullOrEmpty(BaseUrl))
		{
			message = "A URL must be provided";
			return false;
		}

		if (string.IsNullOrEmpty(ApplicationId))
		{
			message = "An application ID must be provided";
			return false;
		}

		if (string.IsNullOrEmpty(Username))
		{
			message = "A username must be provided";
			return false;
		}

		if (string.IsNullOrEmpty(Password))
		{
			message = "A password must be provided";
			return false;
		}

		Uri baseUri;

		// Only absolute http or https URLs are accepted before any sign-in attempt.
		if (!Uri.TryCreate(BaseUrl, UriKind.Absolute, out baseUri) || (baseUri.Scheme != "https" && baseUri.Scheme != "http"))
		{
			message = "The URL provided is not valid";
			return false;
		}

		try
		{
			RenewAccessToken(baseUri);

			message = "Successfully connected to Yooz";
			return true;
		}
		catch (Exception ex)
		{
			message = $"Failed to obtain an access token from Yooz: {ex.Message}";
			return false;
		}
	}

	public string GetAccessToken()
	{
		//Check if the existing token is defined and has not expired
		if (string.IsNullOrEmpty(_accessToken) || DateTime.Now >= _accessTokenExpiresAt)
		{
			// BaseUrl is not checked again here, so an invalid value makes the Uri constructor
			// throw.
			RenewAccessToken(new Uri(BaseUrl));
		}

		return _accessToken;
	}

	private void RenewAccessToken(Uri baseUri)
	{
		//Authenticate to get a token
		var tokenResponse = AuthenticationHelper.GetAccessToken(baseUri, Username, Password);

		//Store it
		_accessToken = tokenResponse.AccessToken;
		// For example ExpiresIn 3600 stores an expiry 3590 seconds from now.
		_accessTokenExpiresAt = DateTime.Now.AddSeconds(tokenResponse.ExpiresIn).AddSeconds(-ExpiryGracePeriodSeconds);
	}

	/// <summary>
	/// Only the token is cleared; the stale expiry is ignored because an empty token forces
	/// renewal.
	/// </summary>
	public override void Close()
	{
		//Clear the access token
		_accessToken = null;
	}

	/// <summary>
	/// Connections are equal when settings and organisation code match; the token is not compared.
	/// </summary>
	public override bool Equals(object obj)
	{
		var o = obj as YoozConnection;

		if (o != null)
		{
			return BaseUrl == o.BaseUrl
				&& ApplicationId == o.ApplicationId
				&& Username == o.Username
				&& Password == o.Password
				&& Organisation?.Code == o.Organisation?.Code;
		}

		return false;
	}

	public override int GetHashCode()
	{
		// Only the first non-null setting feeds the hash, which stays consistent with Equals
		// because equal objects share that value.
		return BaseUrl?.GetHashCode()
			?? ApplicationId?.GetHashCode()
			?? Username?.GetHashCode()
			?? Password?.GetHashCode()
			?? Organisation?.Code?.GetHashCode()
			?? 0;
	}
}
