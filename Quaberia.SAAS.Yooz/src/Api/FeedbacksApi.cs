/*
 * Sends a Feedback object as a JSON POST to the feedbacks resource and ignores the response body.
 */
using Quaberia.SAAS.Yooz.Model;

namespace Quaberia.SAAS.Yooz.Api
{
    internal class FeedbacksApi : BaseApi
    {
        internal FeedbacksApi(YoozApiClient apiClient) : base(apiClient)
        { }

        internal void PostFeedback(Feedback feedback)
        {
            ApiClient.Post("feedbacks", feedback);
        }
    }
}
