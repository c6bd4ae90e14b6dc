/*
 * Uploads an Amazon XML feed file to MWS, waits for Amazon to process it, and uses the processing
 * report to split the input messages into a success file and a fail file. RunTask rejects a mix of
 * EU and NA channels, stores the region's merchant and auth token in fields, and calls UploadFeed.
 * UploadFeed submits the feed and polls its status every APICallDelay until it reaches a terminal
 * status or the task is cancelled. It then either downloads the report and passes it to
 * ProcessFeedSubmissionResult, or writes every message as failed. All MWS calls go through a
 * ThrottlingHelper created anew for each run.
 */
#region Using Directives

using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using MarketplaceWebService;
using MarketplaceWebService.Model;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using System.IO;
using System.Threading;
using Quaberia.Ecommerce.Amazon.Helpers;
using Quaberia.Ecommerce.Amazon.Objects;

#endregion

namespace Quaberia.Ecommerce.Amazon
{
	[Serializable]
	[Task("Import Feed", "Workflow")]
	[HelpLink("amazon-marketplace/import-feed.html")]
	public class ImportFeed : AmazonBase
	{
		/// <summary>
		/// Created at the start of RunTask from APICallDelay, and used by all three request
		/// helpers.
		/// </summary>
		private ThrottlingHelper _throttlingHelper;
		/// <summary>
		/// Set by RunTask for the chosen region before UploadFeed, and read by every request
		/// builder below.
		/// </summary>
		private string _merchant;
		private string _authToken;

		#region JobIngredient Properties

		[Category("Feed Settings")]
		[DisplayName("Feed Type")]
		[Description("The type of feed to submit to Amazon.")]
		public FeedType FeedType
		{
			get; set;
		}

		[Category("File Settings")]
		[DisplayName("Input File")]
		[Description("The file containing the records you wish to process.")]
		public QuaberiaObject InputFile
		{
			get; set;
		}

		[Category("File Settings")]
		[DisplayName("Success File")]
		[Description("The file to write successful records to.")]
		public QuaberiaObject SuccessFile
		{
			get; set;
		}

		[Category("File Settings")]
		[DisplayName("Fail File")]
		[Description("The file to write failed records to.")]
		public QuaberiaObject FailFile
		{
			get; set;
		}

		[Browsable(false)]
		public QuaberiaObject OutputFile
		{
			get; set;
		}

		#endregion

		#region JobIngredient Implementation

		public ImportFeed() : base("output")
		{
			  Name = "Import Feed";
			  InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
			  SuccessFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "amazon_import_feed_success.xml");
			  FailFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "amazon_import_feed_fail.xml");
			  // 20000 ms, or 20 seconds, between status polls. The same value also configures the
			  // throttling helper.
			  APICallDelay = 20000;
		}

		protected override QuaberiaObject RunTask(IProgress progress, ILog log, QuaberiaObject input)
		{

			_throttlingHelper = new ThrottlingHelper(APICallDelay);

			// Both regions would share the single _merchant/_authToken pair. The mix is therefore
			// rejected before any output is written.
			if (Channels.IsAnyEuChannelEnabled && Channels.IsAnyNaChannelEnabled)
			{
				throw new Exception("The Import Feed task does not support using a mixture of EU and North American channels. Please use two separate copies if the task.");
			}

			if (Channels.IsAnyEuChannelEnabled && ShouldProcessRegion(Region.EU))
			{
				var client = CreateMarketplaceWebServiceClient("https://mws-eu.amazonservices.com", "YOUR_EU_ACCESS_KEY", "YOUR_EU_SECRET_KEY");
				_merchant = _connection.GetSellerId(ServiceUrl.UK);
				_authToken = _connection.GetAuthToken(ServiceUrl.UK);
				UploadFeed(client, progress, log);
			}

			if (Channels.IsAnyNaChannelEnabled && ShouldProcessRegion(Region.NA))
			{
				var client = CreateMarketplaceWebServiceClient("https://mws.amazonservices.ca", "YOUR_NA_ACCESS_KEY", "YOUR_NA_SECRET_KEY");
				_merchant = _connection.GetSellerId(ServiceUrl.US);
				_authToken = _connection.GetAuthToken(ServiceUrl.US);
				UploadFeed(client, progress, log);
			}

			progress.Complete();
            
			// Returns the success file whatever the outcome; LastResult records whether the run
			// succeeded.
			return SuccessFile.ToTaskReturnFile();
		}

		private void UploadFeed(MarketplaceWebServiceClient client, IProgress progress, ILog log)
		{
			using (Stream inStream = InputFile.OpenRead("Input File"))
			{
				var inputXml = XDocument.Load(inStream);

				// InCount is the number of Message elements directly under the AmazonEnvelope
				// root.
				InCount = inputXml.XPathSelectElements("/AmazonEnvelope/Message").Count();

				if (InCount == 0)
				{
					log.Debug("There are no Messages in the input file to send to Amazon");
					LastResult = ResultCode.SuccessNoData;

					// With no messages, nothing is sent, and the unchanged input is saved to both
					// the success path and the fail path.
					inputXml.Save((string)SuccessFile);
					inputXml.Save((string)FailFile);
					
					return;
				}

				try
				{
					// XDocument.Load read the stream to its end, so it is rewound before it is
					// submitted as feed content.
					inStream.Position = 0;

					// Submit the feed to Amazon
					MarketplaceWebService.Model.SubmitFeedResponse submitFeedResponse = SubmitFeed(client, inStream);

					progress.Update(20);

					if (submitFeedResponse != null && submitFeedResponse.SubmitFeedResult != null && submitFeedResponse.SubmitFeedResult.FeedSubmissionInfo != null)
					{
						//Start monitoring the feed process
						var waitForCompletion = true;
						// Allows one missing status response in a row. A successful poll resets
						// the flag, so missing, found, missing is tolerated, but two misses in a
						// row write every record as failed.
						var useExternalRequestRepeat = true;
						var feedSubmissionId = submitFeedResponse.SubmitFeedResult.FeedSubmissionInfo.FeedSubmissionId;
						var feedSubmissionStatus = string.Empty;

						log.Debug("The feed was successfully submitted (FeedSubmissionId: " + feedSubmissionId + "). Waiting for Amazon to process the feed.");

						// Wait for the feed to complete
						while (waitForCompletion == true)
						{
							Thread.Sleep(APICallDelay);
							GetFeedSubmissionListResponse getFeedStatusResponse = GetFeedSubmissionList(client, feedSubmissionId);

							if (getFeedStatusResponse != null && getFeedStatusResponse.GetFeedSubmissionListResult != null && getFeedStatusResponse.GetFeedSubmissionListResult.FeedSubmissionInfo != null && getFeedStatusResponse.GetFeedSubmissionListResult.FeedSubmissionInfo.Count > 0)
							{
								feedSubmissionStatus = getFeedStatusResponse.GetFeedSubmissionListResult.FeedSubmissionInfo[0].FeedProcessingStatus;
								log.Debug("The current status of the feed is '" + feedSubmissionStatus + "'");
								useExternalRequestRepeat = true;
							}
							else if (useExternalRequestRepeat == true)
							{
								log.Warning("An unexpected error occurred when retrieving the current status of the feed submission (FeedSubmissionId: " + feedSubmissionId + "). Retrying request.");
								useExternalRequestRepeat = false;
							}
							else
							{
								log.Error("An unexpected error occurred when retrieving the current status of the feed submission (FeedSubmissionId: " + feedSubmissionId + ").");
								WriteFailedRecords(inputXml);
								return;
							}

							// _DONE_, _CANCELLED_ and _IN_SAFETY_NET_ end polling; any other
							// status sleeps and polls again. Cancellation is noticed only after a
							// poll.
							if ((feedSubmissionStatus == "_DONE_") || (feedSubmissionStatus == "_CANCELLED_") || (feedSubmissionStatus == "_IN_SAFETY_NET_") || progress.Cancelled == true)
							{
								waitForCompletion = false;
							}
						}
						progress.Update(80);

						// Only _DONE_ without cancellation fetches the report. Cancelled,
						// safety-net or user-cancelled runs all fall to WriteFailedRecords.
						if (feedSubmissionStatus == "_DONE_" && !progress.Cancelled)
						{
							log.Debug("The feed has been processed by Amazon. Requesting the results.");

							using (var resultStream = new MemoryStream())
							{
								GetFeedSubmissionResult(client, feedSubmissionId, resultStream);

								log.Debug("Processing the result of the feed.");

								// The input stream is passed again because
								// ProcessFeedSubmissionResult rewinds it and reloads the original
								// messages.
								ProcessFeedSubmissionResult(resultStream, inStream);
							}

							LastResult = ResultCode.Success;
						}
						else
						{
							if (!progress.Cancelled)
							{
								log.Error("The feed submission has failed, with status '" + feedSubmissionStatus + "'");
							}

							WriteFailedRecords(inputXml);
						}
					}
					else
					{
						log.Error("An unexpected error occurred when submitting the feed");

						WriteFailedRecords(inputXml);
					}
				}
				catch (Exception ex)
				{
					log.Error(ex);

					WriteFailedRecords(inputXml);
				}
			}
		}

		private SubmitFeedResponse SubmitFeed(MarketplaceWebServiceClient client, Stream inputStream)
		{
			// The enum member's name is sent as the feed type, so member names must equal MWS feed
			// type names such as _POST_PRODUCT_PRICING_DATA_.
			string FeedTypeStr = FeedType.ToString();

			List<string> enabledChannelList = Channels.GetEnabledMarketplaceIdList(_connection);

			var request = new MarketplaceWebService.Model.SubmitFeedRequest()
			{
				MarketplaceIdList = new MarketplaceWebService.Model.IdList() { Id = enabledChannelList },
				Merchant = _merchant,
				MWSAuthToken = _authToken,
				FeedContent = inputStream,
				FeedType = FeedTypeStr
			};
			// The MD5 of the feed content goes in the request so the service can check the
			// uploaded bytes.
			request.ContentMD5 = MarketplaceWebServiceClient.CalculateContentMD5(request.FeedContent);
			return _throttlingHelper.SendRequest(r => client.SubmitFeed(r), request, Parent.Log);
		}


		private GetFeedSubmissionListResponse GetFeedSubmissionList(MarketplaceWebServiceClient client, string feedSubmissionId)
		{
			var request = new GetFeedSubmissionListRequest();
			request.MWSAuthToken = _authToken;
			request.Merchant = _merchant;
			// Filters by this one submission ID, so UploadFeed reads the status from the first
			// entry only.
			request.FeedSubmissionIdList = new MarketplaceWebService.Model.IdList() { Id = new List<string> { feedSubmissionId } };
			return _throttlingHelper.SendRequest(r => client.GetFeedSubmissionList(r), request, Parent.Log);
		}


		private GetFeedSubmissionResultResponse GetFeedSubmissionResult(MarketplaceWebServiceClient client, string feedSubmissionId, Stream resultStream)
		{
			var request = new GetFeedSubmissionResultRequest();
			request.MWSAuthToken = _authToken;
			request.Merchant = _merchant;
			request.FeedSubmissionId = feedSubmissionId;
			request.FeedSubmissionResult = resultStream;
			return _throttlingHelper.SendRequest(r => client.GetFeedSubmissionResult(r), request, Parent.Log);
		}

		private void ProcessFeedSubmissionResult(Stream resultStream, Stream inputStream)
		{
			var ResultXml = XDocument.Load(resultStream);

			using (Stream outSuccess = SuccessFile.OpenWrite("Success File"))
			{
				using (Stream outFail = FailFile.OpenWrite("Fail File"))
				{
					// Process the Success Records.
					inputStream.Position = 0;
					// The input is loaded twice so the success copy and the fail copy can be
					// pruned independently.
					var SuccessXml = XDocument.Load(inputStream);
					inputStream.Position = 0;
					XDocument FailXml = XDocument.Load(inputStream);
					var elements = SuccessXml.XPathSelectElements("/AmazonEnvelope/Message");

					// elements is a lazy XPath query, so Count and ElementAt re-run against the
					// live document. After a Remove, the next message moves into index i, which is
					// why i advances only when a message is kept. Example with messages 1, 2 and 3
					// where 2 has an error: 1 is kept and i becomes 1. Then 2 is removed and i
					// stays 1. Then 3, now at index 1, is kept and i becomes 2, which equals the
					// count of 2.
					for (int i = 0; i < elements.Count();)
					{
						XElement element = elements.ElementAt(i);
						string messageId = element.Element("MessageID").Value;
						var r = ResultXml.XPathSelectElements("/AmazonEnvelope/Message/ProcessingReport/Result[MessageID = " + messageId + "]");

						if (r.Count() > 0)
						{
							// A message counts as failed if any of its Result entries has
							// ResultCode Error. A message with no Result entry counts as a
							// success.
							if (r.FirstOrDefault(x => x.Element("ResultCode").Value == "Error") != null)
							{
								element.Remove();
							}
							else
							{
								// The non-error Result elements are appended to the kept message,
								// so the success file carries its report lines.
								element.Add(r);
								OutCount++;
								i++;
							}
						}
						else
						{
							OutCount++;
							i++;
						}
					}
					SuccessXml.Save(outSuccess);

					// Process the Failed Records.
					var Failelements = FailXml.XPathSelectElements("/AmazonEnvelope/Message");

					// This pass mirrors the success pass: it keeps only messages that have an
					// Error result, appends their results, and counts them in ErrorCount.
					for (int i = 0; i < Failelements.Count();)
					{
						XElement element = Failelements.ElementAt(i);
						string messageId = element.Element("MessageID").Value;
						var r = ResultXml.XPathSelectElements("/AmazonEnvelope/Message/ProcessingReport/Result[MessageID = " + messageId + "]");

						if (r.Count() > 0)
						{
							if (r.FirstOrDefault(x => x.Element("ResultCode").Value == "Error") != null)
							{
								element.Add(r);
								ErrorCount++;
								i++;
							}
							else
							{
								element.Remove();
							}
						}
						else
						{
							element.Remove();
						}
					}
					FailXml.Save(outFail);
				}
			}
		}

		private void WriteFailedRecords(XDocument inputXml)
		{
			using (Stream outSuccess = SuccessFile.OpenWrite("Success File"))
			{
				using (Stream outFail = FailFile.OpenWrite("Fail File"))
				{
					// If we got here it means all the recordds have failed.
					inputXml.Save(outFail);

					// Remove all the records from the success file.
					inputXml.XPathSelectElements("/AmazonEnvelope/Message").Remove();
					// The success file receives the same envelope with every Message element
					// removed.
					inputXml.Save(outSuccess);

					LastResult = ResultCode.Fail;
				}
			}
		}

		#endregion
	}
}
