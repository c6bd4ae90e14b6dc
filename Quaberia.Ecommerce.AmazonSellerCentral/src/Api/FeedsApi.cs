using Quaberia.Ecommerce.AmazonSellerCentral.Model.Feeds_2021_06_30;
using Quaberia.Ecommerce.AmazonSpApi.Api;

namespace Quaberia.Ecommerce.AmazonSellerCentral.Api
{
    /// <summary>
    /// The Feeds 2021-06-30 operations: a document to upload the feed to, the feed itself, its
    /// state, and the document of its processing report.
    /// </summary>
    public class FeedsApi : BaseApi
    {
        public FeedsApi(AmazonSellerCentralClient client) : base(client) { }

        [RateLimit(0.5, 15)]
        public CreateFeedDocumentResponse CreateFeedDocument(CreateFeedDocumentSpecification body)
        {
            AssertParameterProvided(body, nameof(body), nameof(CreateFeedDocument));
            return ApiClient.Post<CreateFeedDocumentSpecification, CreateFeedDocumentResponse>($"{nameof(FeedsApi)}.{nameof(CreateFeedDocument)}", "/feeds/2021-06-30/documents", body);
        }

        [RateLimit(0.0083, 15)]
        public CreateFeedResponse CreateFeed(CreateFeedSpecification body)
        {
            AssertParameterProvided(body, nameof(body), nameof(CreateFeed));
            return ApiClient.Post<CreateFeedSpecification, CreateFeedResponse>($"{nameof(FeedsApi)}.{nameof(CreateFeed)}", "/feeds/2021-06-30/feeds", body);
        }

        [RateLimit(2, 15)]
        public Feed GetFeed(string feedId)
        {
            AssertParameterProvided(feedId, nameof(feedId), nameof(GetFeed));
            return ApiClient.Get<Feed>($"{nameof(FeedsApi)}.{nameof(GetFeed)}", $"/feeds/2021-06-30/feeds/{feedId}", null);
        }

        [RateLimit(0.0222, 10)]
        public FeedDocument GetFeedDocument(string feedDocumentId)
        {
            AssertParameterProvided(feedDocumentId, nameof(feedDocumentId), nameof(GetFeedDocument));
            return ApiClient.Get<FeedDocument>($"{nameof(FeedsApi)}.{nameof(GetFeedDocument)}", $"/feeds/2021-06-30/documents/{feedDocumentId}", null);
        }
    }
}
