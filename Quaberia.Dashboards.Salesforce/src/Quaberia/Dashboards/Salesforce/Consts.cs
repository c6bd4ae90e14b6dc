/*
 * Holds shared constants for Salesforce dashboards: date format strings, element and module
 * labels, and SOQL aggregate query templates. The templates with placeholders take {0} as an
 * inclusive lower bound and {1} as an exclusive upper bound, so adjacent ranges never count a
 * record twice.
 */
namespace Quaberia.Dashboards.Salesforce {
    public static class Consts {
        #region Public Constants

        /// <summary>
        /// Suits Date fields such as CloseDate and ConvertedDate, which SOQL compares against bare
        /// date literals.
        /// </summary>
        public const string DateFormat = "yyyy-MM-dd";

        /// <summary>
        /// 'T' and 'Z' are not .NET format specifiers, so both are copied literally, giving for
        /// example "...T14:05:09.123Z". The value should therefore already be UTC. This suits
        /// DateTime fields such as CreatedDate.
        /// </summary>
        public const string DateTimeFormat = "yyyy-MM-ddTHH:mm:ss.fffZ";

        #endregion

        #region ElementName

        /// <summary>
        /// Internal labels for elements, visible only inside this assembly.
        /// </summary>
        internal static class ElementName {
            internal const string AverageDtd = "Average DTD";
            internal const string AverageWtd = "Average WTD";
            internal const string AverageMtd = "Average MTD";
            internal const string AverageYtd = "Average YTD";
            internal const string Count = "Count";
            internal const string CountDtd = "Count DTD";
            internal const string CountWtd = "Count WTD";
            internal const string CountMtd = "Count MTD";
            internal const string CountYtd = "Count YTD";
            internal const string CustomQuery = "Custom Query";
            internal const string TotalDtd = "Total DTD";
            internal const string TotalWtd = "Total WTD";
            internal const string TotalMtd = "Total MTD";
            internal const string TotalYtd = "Total YTD";
        }

        #endregion

        #region Module

        /// <summary>
        /// Internal module labels; each appears to pair with one of the queries below.
        /// </summary>
        internal static class Module {
            internal const string Account = "Account";
            internal const string Contact = "Contact";
            internal const string NewLead = "New Lead";
            internal const string ConvertedLead = "Converted Lead";
            internal const string NewOpportunity = "New Opportunity";
            internal const string OpportunityPipeline = "Opportunity Pipeline";
            internal const string WonOpportunity = "Won Opportunity";
            internal const string NewQuote = "New Quote";
        }

        #endregion

        #region Query

        /// <summary>
        /// Unlike the two label classes, these templates are public.
        /// </summary>
        public static class Query {
            /// <summary>
            /// Has no placeholders and counts every non-deleted account regardless of date. The
            /// alias recordCount is the key under which the aggregate result is returned.
            /// </summary>
            public const string AccountQuery = "SELECT COUNT(Id) recordCount FROM Account WHERE IsDeleted = false";

            public const string NewAccountQuery =
                "SELECT COUNT(Id) recordCount FROM Account WHERE IsDeleted = false AND CreatedDate >= {0} AND CreatedDate < {1}";

            public const string ContactQuery = "SELECT COUNT(Id) recordCount FROM Contact WHERE IsDeleted = false";

            public const string NewContactQuery =
                "SELECT COUNT(Id) recordCount FROM Contact WHERE IsDeleted = false AND CreatedDate >= {0} AND CreatedDate < {1}";

            public const string NewLeadQuery =
                "SELECT COUNT(Id) recordCount FROM Lead WHERE IsDeleted = false AND CreatedDate >= {0} AND CreatedDate < {1}";

            public const string ConvertedLeadQuery =
                "SELECT COUNT(Id) recordCount FROM Lead WHERE IsDeleted = false AND ConvertedDate >= {0} AND ConvertedDate < {1}";

            public const string NewOpportunityQuery =
                "SELECT COUNT(Id) recordCount, SUM(Amount) recordTotal FROM Opportunity WHERE CreatedDate >= {0} AND CreatedDate < {1}";

            /// <summary>
            /// Filters on CloseDate, a Date field, so its bounds need date literals rather than
            /// datetimes.
            /// </summary>
            public const string WonOpportunityQuery =
                "SELECT COUNT(Id) recordCount, SUM(Amount) recordTotal FROM Opportunity WHERE IsWon = true AND IsClosed = true AND CloseDate >= {0} AND CloseDate < {1}";

            public const string OpportunityPipelineQuery =
                "SELECT COUNT(Id) recordCount, SUM(Amount) recordTotal FROM Opportunity WHERE IsWon = false AND IsClosed = false AND CreatedDate >= {0} AND CreatedDate < {1}";

            /// <summary>
            /// The alias recordTotal carries the summed TotalPrice, matching the name used by the
            /// opportunity queries.
            /// </summary>
            public const string NewQuoteQuery =
                "SELECT COUNT(Id) recordCount, SUM(TotalPrice) recordTotal FROM Quote WHERE IsDeleted = false AND CreatedDate >= {0} AND CreatedDate < {1}";
        }

        #endregion
    }
}
