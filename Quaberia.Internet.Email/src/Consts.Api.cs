/*
 * Groups the internal constants for email connections: relative help-page paths, default host and
 * port pairs for sending and receiving, and OAuth endpoints with scopes. These values are all
 * compile-time constants, so callers get them copied in at build time.
 */
using Quaberia.Internet.Email.Objects;

namespace Quaberia.Internet.Email
{
    public static partial class Consts
    {
        /// <summary>
        /// Each path is relative, with no scheme or leading slash, and there is one per connection
        /// or task page.
        /// </summary>
        internal static class HelpLink
        {
            public const string Pop3Connection = "email/connection-pop3.html";
            public const string SmtpConnection = "email/connection-smtp.html";
            public const string EmailIntegrationReport = "email/send-integration-report.html";
            public const string EmailRepeater = "email/email-repeater.html";
            public const string IfEmailExists = "email/if-email-exists.html";
            public const string SendEmail = "email/send-email.html";
        }

        /// <summary>
        /// Each nested class keeps a host together with its port, so a host and its port can be
        /// changed as a pair.
        /// </summary>
        internal class Default
        {
            #region SMTP 
            internal static class Smtp
            {
                internal const string MicrosoftServer = "smtp.office365.com";
                /// <summary>
                /// 587 is the standard message submission port, where the session usually starts in
                /// plain text and upgrades with STARTTLS.
                /// </summary>
                internal const int MicrosoftPort = 587;
            }
            #endregion

            #region POP 3
            internal static class Pop
            {
                internal const string MicrosoftServer = "outlook.office365.com";
                /// <summary>
                /// 995 is the POP3 port that uses TLS from the first byte.
                /// </summary>
                internal const int MicrosoftPort = 995;
            }
            #endregion
        }

        internal static class OAuth
        {
            /// <summary>
            /// The authorize and token URLs repeat this base with "authorize" and "token" appended,
            /// but each is its own literal, so editing the base does not change them.
            /// </summary>
            internal const string MicrosoftBaseUrl = "https://login.microsoftonline.com/common/oauth2/v2.0/";
            internal const string MicrosoftAuthorizeUrl = "https://login.microsoftonline.com/common/oauth2/v2.0/authorize";
            internal const string MicrosoftTokenUrl = "https://login.microsoftonline.com/common/oauth2/v2.0/token";
            internal const string MicrosoftClientId = "YOUR_MICROSOFT_CLIENT_ID";
            internal const string MicrosoftRedirectUri = "https://login.microsoftonline.com/common/oauth2/nativeclient";

            /// <summary>
            /// Scopes are separated by spaces, as OAuth 2.0 requires, and offline_access asks for a
            /// refresh token like the one IOAuthEmailConnection stores.
            /// </summary>
            internal const string MicrosoftSmtpScope = "https://outlook.office.com/SMTP.Send openid email offline_access";
            /// <summary>
            /// This scope differs from the SMTP scope only in its first permission.
            /// </summary>
            internal const string MicrosoftPopScope = "https://outlook.office.com/POP.AccessAsUser.All openid email offline_access";
        }
    }
}
