/*
 * Describes a connection that keeps OAuth access and refresh tokens and the access token's expiry.
 * GetAccessToken returns a token, and UpdateTokens stores a token response.
 */
using System;
using Quaberia.Internet.Email.Objects;

namespace Quaberia.Internet.Email.Interfaces
{
    /// <summary>
    /// Interface for providers that support OAuth
    /// </summary>
    internal interface IOAuthEmailConnection
    {
        string MicrosoftRefreshToken { get; set; }
        string MicrosoftUsername { get; set; }
        string MicrosoftAccessToken { get; set; }
        DateTime MicrosoftAccessTokenExpiry { get; set; }

        string GetAccessToken(bool autoSave = true);

        void UpdateTokens(OAuthTokenResponse tokens);
    }
}
