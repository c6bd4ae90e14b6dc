/*
 * Fetches the processing report for one feed submission ID from Amazon MWS and writes it to the
 * task's output file. RunTask builds a single GetFeedSubmissionResultRequest. For each enabled
 * region it fills in that region's seller ID, auth token and a fresh in-memory stream, then sends
 * the request. The responses are serialized together as a list. Any exception is logged and marks
 * the task failed, and an empty file-valued object is returned.
 */
#region Using Directives

using MarketplaceWebService;
using MarketplaceWebService.Model;
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using System.Collections.Generic;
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
	[Task("Export Feed Submission Result", "Workflow")]
	public class GetFeedSubmissionResult : AmazonBase
	{
		#region JobIngredient Properties

		[Category("Feed Settings")]
		[DisplayName("Submission ID")]
		[Description("The id of the submission you'd like to retrieve detailed information for.")]
		[Editor(typeof(QuaberiaObjectTypeEditor), typeof(UITypeEditor))]
		public QuaberiaObject SubmissionId
		{
			get; set;
		}

		#endregion

		#region JobIngredient Runtime

		public GetFeedSubmissionResult() : base("export_feed_submission_result")
		{
			Name = "Export Feed Submission Result";
			// Holds a static value by default; it is cast to a string when the request is built.
			SubmissionId = new QuaberiaObject(QuaberiaObjectType.StaticValue);
		}

		protected override QuaberiaObject RunTask(IProgress progress, ILog log, QuaberiaObject input)
		{
			progress.Update(0);

			var returnFile = new QuaberiaObject(QuaberiaObjectType.FileValue);

			try
			{
				using (Stream outStream = OutputFile.OpenWrite("Output File"))
				{
					var getFeedSubmissionResultResponseList = new List<GetFeedSubmissionResultResponse>();

					var request = new GetFeedSubmissionResultRequest();
					// The submission ID is set once, and the same request object is reused for
					// both regions.
					request.FeedSubmissionId = (string)SubmissionId;

					if (Channels.IsAnyNaChannelEnabled && ShouldProcessRegion(Region.NA))
					{
						var client = CreateMarketplaceWebServiceClient("https://mws.amazonservices.ca", "YOUR_NA_ACCESS_KEY", "YOUR_NA_SECRET_KEY");
						request.Merchant = _connection.GetSellerId(ServiceUrl.CA);
						request.MWSAuthToken = _connection.GetAuthToken(ServiceUrl.CA);
						// A new MemoryStream for each region keeps the two regions' reports out of
						// a shared buffer.
						request.FeedSubmissionResult = new MemoryStream();

						getFeedSubmissionResultResponseList.Add(client.GetFeedSubmissionResult(request));
					}

					if (Channels.IsAnyEuChannelEnabled && ShouldProcessRegion(Region.EU))
					{
						var client = CreateMarketplaceWebServiceClient("https://mws-eu.amazonservices.com", "YOUR_EU_ACCESS_KEY", "YOUR_EU_SECRET_KEY");
						// European credentials are looked up through ServiceUrl.DE, while the
						// North American ones use ServiceUrl.CA.
						request.Merchant = _connection.GetSellerId(ServiceUrl.DE);
						request.MWSAuthToken = _connection.GetAuthToken(ServiceUrl.DE);
						request.FeedSubmissionResult = new MemoryStream();

						getFeedSubmissionResultResponseList.Add(client.GetFeedSubmissionResult(request));
					}

					// Written only after every enabled region has answered. An exception in either
					// call skips it.
					SerializeStreamHelper.Serialize(outStream, getFeedSubmissionResultResponseList);
				}

				returnFile = OutputFile.ToTaskReturnFile();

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

		#endregion
	}
}
