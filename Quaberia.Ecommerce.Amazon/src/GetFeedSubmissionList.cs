/*
 * Exports the list of Amazon MWS feed submissions made within a date window to the task's output
 * file, once for each enabled region. RunTask opens the output stream and calls GetSubmissions
 * with a North American client, then with a European client. It serializes the collected results
 * as one list. GetSubmissions sends one request built from SubmittedFrom and SubmittedTo, then
 * follows NextToken pages until no token comes back, merging the submission info from every page.
 * After a successful run the window slides forward, so the next run starts where this one ended.
 */
#region Using Directives

using MarketplaceWebService;
using MarketplaceWebService.Model;
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using System.Collections.Generic;
using System.Threading;
using System.Xml.Serialization;
using Quaberia.Common.Serialization;
using Quaberia.Core.Attributes;
using Quaberia.Core.Editors;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

#endregion

namespace Quaberia.Ecommerce.Amazon
{
	[Serializable]
	[Task("Export Feed Submission List", "Workflow")]
	public class GetFeedSubmissionList : AmazonBase
	{
		#region JobIngredient Properties

		[Category("Feed Settings")]
		[DisplayName("Submitted From")]
		[Description("The date the feed was submitted from")]
		public DateTime SubmittedFrom
		{
			get; set;
		}

		[Category("Feed Settings")]
		[DisplayName("Submitted To")]
		[Description("The date the feed was submitted to")]
		public DateTime SubmittedTo
		{
			get; set;
		}

		#endregion

		#region JobIngredient Runtime

		public GetFeedSubmissionList() : base("export_feed_submission_list")
		{
			Name = "Export Feed Submission List";
			// Default window example: a task built at 10:00 covers 10:00 yesterday to 10:00 today.
			SubmittedFrom = DateTime.Now.AddDays(-1);
			SubmittedTo = DateTime.Now;
		}

		protected override QuaberiaObject RunTask(IProgress progress, ILog log, QuaberiaObject input)
		{
			progress.Update(0);

			var returnFile = new QuaberiaObject(QuaberiaObjectType.FileValue);

			try
			{
				using (Stream outStream = OutputFile.OpenWrite("Output File"))
				{
					var feedSubmissionListResultList = new List<GetFeedSubmissionListResult>();
					// Each region adds at most one merged result. If neither region is enabled, an
					// empty list is still serialized.
					if (Channels.IsAnyNaChannelEnabled && ShouldProcessRegion(Region.NA))
					{
						feedSubmissionListResultList.Add(GetSubmissions(CreateMarketplaceWebServiceClient("https://mws.amazonservices.ca", "YOUR_NA_ACCESS_KEY", "YOUR_NA_SECRET_KEY"), ServiceUrl.CA));
					}

					if (Channels.IsAnyEuChannelEnabled && ShouldProcessRegion(Region.EU))
					{
						feedSubmissionListResultList.Add(GetSubmissions(CreateMarketplaceWebServiceClient("https://mws-eu.amazonservices.com", "YOUR_EU_ACCESS_KEY", "YOUR_EU_SECRET_KEY"), ServiceUrl.UK));
					}

					// Runs only after both regions finish, so an exception in either region skips
					// serialization, and the catch marks the run failed.
					SerializeStreamHelper.Serialize(outStream, feedSubmissionListResultList);
				}

				returnFile = OutputFile.ToTaskReturnFile();
				// The window advances only on success. A run over 9:00–10:00 that finishes at
				// 10:07 leaves 10:00–10:07 for the next run. A failed run keeps its window, so the
				// same range is asked for again.
				SubmittedFrom = SubmittedTo;
				SubmittedTo = DateTime.Now;

				LastResult = ResultCode.Success;
			}
			catch (Exception e)
			{
				log.Error(e);
				LastResult = ResultCode.Fail;
			}
			progress.Complete();
			return returnFile;
		}

		private GetFeedSubmissionListResult GetSubmissions(MarketplaceWebServiceClient client, ServiceUrl channel)
		{
			// The do-while always runs at least once, and useFirstRequest makes that first pass
			// use the date-based request instead of the token request.
			var nextToken = string.Empty;
			var getFeedSubmissionListResult = new GetFeedSubmissionListResult();

			var useFirstRequest = true;
			do
			{
				if (useFirstRequest)
				{
					useFirstRequest = false;
					GetFeedSubmissionListResponse response = GetSubmissionsResponse(client, channel);
					if (response.IsSetGetFeedSubmissionListResult())
					{
						GetFeedSubmissionListResult result = response.GetFeedSubmissionListResult;
						// A null token becomes empty, which ends the loop. If the first response
						// carries no result, the token stays empty and an empty result is
						// returned.
						nextToken = result.NextToken ?? string.Empty;
						if (result.IsSetFeedSubmissionInfo())
						{
							getFeedSubmissionListResult.FeedSubmissionInfo.AddRange(result.FeedSubmissionInfo);
						}
					}
				}
				else
				{
					// The pause comes only before follow-up pages. The first page is requested at
					// once.
					Thread.Sleep(APICallDelay);
					GetFeedSubmissionListByNextTokenResponse response = GetNextSubmissionsResponse(client, nextToken, channel);
					if (response.IsSetGetFeedSubmissionListByNextTokenResult())
					{
						GetFeedSubmissionListByNextTokenResult result = response.GetFeedSubmissionListByNextTokenResult;
						// If a page response lacks its result, nextToken keeps its previous value,
						// so the loop asks for the same token again.
						nextToken = result.NextToken ?? string.Empty;
						if (result.IsSetFeedSubmissionInfo())
						{
							getFeedSubmissionListResult.FeedSubmissionInfo.AddRange(result.FeedSubmissionInfo);
						}
					}
				}
			}
			while (string.IsNullOrEmpty(nextToken) == false);

			return getFeedSubmissionListResult;
		}

		/// <summary>
		/// Only the first page carries the date range; later pages are selected by the token alone.
		/// </summary>
		private GetFeedSubmissionListResponse GetSubmissionsResponse(MarketplaceWebServiceClient client, ServiceUrl channel)
		{
			var request = new GetFeedSubmissionListRequest();
			request.MWSAuthToken = _connection.GetAuthToken(channel);
			request.Merchant = _connection.GetSellerId(channel);
			request.SubmittedFromDate = SubmittedFrom;
			request.SubmittedToDate = SubmittedTo;
			return client.GetFeedSubmissionList(request);
		}

		private GetFeedSubmissionListByNextTokenResponse GetNextSubmissionsResponse(MarketplaceWebServiceClient client, string nextToken, ServiceUrl channel)
		{
			var request = new GetFeedSubmissionListByNextTokenRequest();
			request.Merchant = _connection.GetSellerId(channel);
			request.MWSAuthToken = _connection.GetAuthToken(channel);
			request.NextToken = nextToken;
			return client.GetFeedSubmissionListByNextToken(request);
		}

		#endregion
	}
}
