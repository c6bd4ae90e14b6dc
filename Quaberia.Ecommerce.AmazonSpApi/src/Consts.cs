/*
 * Holds the string constants the connector shares: system identity and credentials, live and
 * sandbox base URLs per region, the token endpoint, HTTP header names, an error message,
 * marketplace IDs with display names, and AWS region codes with names per region. The marketplace
 * and region values are read by the extension methods that convert between enums, IDs and names,
 * so an ID string must match exactly the text it is compared with. Because these are const fields,
 * their values are compiled into the code that uses them, so changing a public one needs every
 * dependent assembly to be rebuilt.
 */
using System.Linq;

namespace Quaberia.Ecommerce.AmazonSpApi
{
    public class Consts
    {
        internal const string SystemName = "Amazon";

        internal const string AppId = "YOUR_APP_ID";

        internal const string AwsAccessKeyId = "YOUR_AWS_ACCESS_KEY_ID";
        internal const string AwsSecretAccessKey = "YOUR_AWS_SECRET_ACCESS_KEY";

        /// <summary>
        /// A .NET custom format: HH is the 24-hour clock, fff gives three-digit milliseconds, and T
        /// and Z are copied as literal characters, so the text only reads as UTC if the caller
        /// formats a UTC DateTime.
        /// </summary>
        public const string DateFormat = "yyyy-MM-ddTHH:mm:ss.fffZ";

        /// <summary>
        /// Base URLs for the three regions in live and sandbox form, the OAuth token endpoint, a
        /// redirect URL, and the header names used on requests; the header names are public so code
        /// outside this assembly can read them.
        /// </summary>
        public static class Api
        {
            internal const string EuropeEndpoint = "https://sellingpartnerapi-eu.amazon.com";
            internal const string NorthAmericaEndpoint = "https://sellingpartnerapi-na.amazon.com";
            internal const string FarEastEndpoint = "https://sellingpartnerapi-fe.amazon.com";

            internal const string EuropeSandboxEndpoint = "https://sandbox.sellingpartnerapi-eu.amazon.com";
            internal const string NorthAmericaSandboxEndpoint = "https://sandbox.sellingpartnerapi-na.amazon.com";
            internal const string FarEastSandboxEndpoint = "https://sandbox.sellingpartnerapi-fe.amazon.com";

            internal const string RedirectUrl = "https://integrator.example";

            /// <summary>
            /// Token endpoint for the OAuth exchange, separate from the regional base URLs above,
            /// so one endpoint serves every region.
            /// </summary>
            internal const string LwaTokenEndpoint = "https://api.amazon.com/auth/o2/token";

            public const string AccessTokenHeader = "x-amz-access-token";
            public const string DateHeader = "x-amz-date";
            /// <summary>
            /// Lower case, like the other header names here except the rate limit one, so code that
            /// compares header names exactly must use the same spelling.
            /// </summary>
            public const string HostHeader = "host";
            public const string RateLimitHeader = "x-amzn-RateLimit-Limit";
            public const string UserAgentHeader = "user-agent";
        }

        internal static class Error
        {
            /// <summary>
            /// Shared text for a response that cannot be parsed, so every caller reports the same
            /// message.
            /// </summary>
            internal const string FailedToParseResponse = "Failed to parse the response from the Amazon API.";
        }

        /// <summary>
        /// Each marketplace has an Id and a Name constant; the Id values serve as case labels in
        /// ToMarketplaceEnum, so they must stay compile-time constants and distinct from one
        /// another, or that switch stops compiling.
        /// </summary>
        public static class Marketplace
        {
            public const string AeId = "A2VIGQ35RCS4UG";
            public const string AeName = "United Arab Emirates";

            public const string AuId = "A39IBJ37TRP1C6";
            public const string AuName = "Australia";

            public const string BrId = "A2Q3Y263D00KWC";
            public const string BrName = "Brazil";

            public const string CaId = "A2EUQ1WTGCTBG2";
            public const string CaName = "Canada";

            public const string DeId = "A1PA6795UKMFR9";
            public const string DeName = "Germany";

            public const string EgId = "ARBP9OOSHTCHU";
            public const string EgName = "Egypt";

            public const string EsId = "A1RKKUPIHCS9HS";
            public const string EsName = "Spain";

            public const string FrId = "A13V1IB3VIYZZH";
            public const string FrName = "France";

            public const string InId = "A21TJRUUN4KGV";
            public const string InName = "India";

            public const string ItId = "APJ6JRA9NG5V4";
            public const string ItName = "Italy";

            public const string JpId = "A1VC38T7YXB528";
            public const string JpName = "Japan";

            public const string MxId = "A1AM78C64UM0Y8";
            public const string MxName = "Mexico";

            public const string NlId = "A1805IZSGTT6HS";
            public const string NlName = "Netherlands";

            public const string PlId = "A1C3SOZRARQ6R3";
            public const string PlName = "Poland";

            public const string SeId = "A2NODRKZP88ZB9";
            public const string SeName = "Sweden";

            public const string SgId = "A19VAU5U5O7RUS";
            public const string SgName = "Singapore";

            public const string TrId = "A33AVAJ2PDY3EV";
            public const string TrName = "Turkey";

            public const string UkId = "A1F83G8C2ARO7P";
            public const string UkName = "United Kingdom";

            public const string UsId = "ATVPDKIKX0DER";
            public const string UsName = "United States of America";
        }

        /// <summary>
        /// AWS region code and display name per selling region, read by ToAwsRegion and
        /// ToRegionName; the display name also appears in token refresh error messages.
        /// </summary>
        public static class Region
        {
            public const string EuropeAwsRegion = "eu-west-1";
            public const string EuropeName = "Europe";

            public const string NorthAmericaAwsRegion = "us-east-1";
            public const string NorthAmericaName = "North America";

            public const string FarEastAwsRegion = "us-west-1";
            public const string FarEastName = "Far East";
        }
    }
}
