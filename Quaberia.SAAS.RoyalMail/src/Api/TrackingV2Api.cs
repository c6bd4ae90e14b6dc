using System;
using System.Collections.Generic;
using System.Linq;
using RestSharp;
using Quaberia.SAAS.RoyalMail.Api;
using Quaberia.SAAS.RoyalMail.Model;

namespace Quaberia.SAAS.RoyalMail.Api
{
    /// <summary>
    /// Class to define the functions for using the SummariesV2 Api
    /// </summary>
    public class TrackingV2Api : BaseApi
    {
        /// <summary>
        /// Initialises a new instance of the <see cref="TrackingV2Api"/> class
        /// </summary>
        public TrackingV2Api(RoyalMailApiClient apiClient) : base(apiClient) { }

        /// <summary>
        /// Fetches the summary of a max. of 30 tracking numbers
        /// </summary>
        /// <param name="mailPieceIds">An enumerable of tracking numbers to get the summaries of</param>
        /// <returns><see cref="SummaryResponse"/></returns>
        public SummaryResponse GetSummary(IEnumerable<string> mailPieceIds)
        {
            // Runs before the count check so an absent sequence is reported as a missing parameter
            // rather than failing inside Count().
            AssertParameterProvided<string>(mailPieceIds, "mailPieceId", nameof(GetSummary));

            // Count() walks the whole sequence, and Join below walks it again, so a lazily built
            // enumerable is evaluated twice.
            if (mailPieceIds.Count() > 30)
            {
                // Exactly 30 ids is still accepted; one more is rejected here before any request
                // is sent.
                throw new Exception("A maximum of 30 tracking numbers can be provided in the mailPieceId parameter when calling GetSummary");
            }

            // All ids go in one comma-separated mailPieceId value, e.g. "A1,B2" for two ids; an id
            // containing a comma would be split on the receiving side.
            var requestOptions = new List<Parameter>()
            {
                new QueryParameter("mailPieceId", string.Join(",", mailPieceIds), true)
            };

            // The path is relative and is resolved against the base address configured on
            // ApiClient.
            return ApiClient.Get<SummaryResponse>("mailpieces/v2/summary", requestOptions);
        }
    }
}
