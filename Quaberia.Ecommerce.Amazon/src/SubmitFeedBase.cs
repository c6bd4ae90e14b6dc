/*
 * Submits one feed file to Amazon Marketplace Web Service once per enabled channel and can save
 * all the responses to a single output file. RunTask opens the input file once. For each enabled
 * channel that ShouldProcessChannel accepts, it builds a client from that channel's connection
 * details and calls GetResponse, which sends a SubmitFeed request through a throttling helper
 * shared across the run. The responses are serialized together after the loop. An exception on any
 * channel therefore skips the remaining channels and the output file, is logged, and sets
 * LastResult to Fail.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using MarketplaceWebService;
using MarketplaceWebService.Model;
using Quaberia.Core.Attributes;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.Amazon.Helpers;
using Quaberia.Ecommerce.Amazon.Objects;
using Quaberia.Core.Extensions;

namespace Quaberia.Ecommerce.Amazon
{
    [Serializable]
    [Task("Submit Feed", "Workflow")]
    [HelpLink("amazon-marketplace/submit-feed.html")]
    public class SubmitFeedBase : AmazonBase
    {
        #region Fields

        /// <summary>
        /// Recreated from APICallDelay at the start of every RunTask and reused by each GetResponse
        /// call in that run.
        /// </summary>
        private ThrottlingHelper _throttlingHelper;

        #endregion

        #region Public Properties

        [Category("Feed Settings")]
        [DisplayName("Feed Type")]
        [Description("The type of feed to submit to Amazon.")]
        public FeedType FeedType { get; set; }

        #region Input/Output

        [Category("Feed Settings")]
        [DisplayName("Input File")]
        [Description("The file containing the records you wish to process.")]
        public QuaberiaObject InputFile { get; set; }

        #endregion

        #endregion

        #region Constructors

        public SubmitFeedBase()
            : base("upload_feed_output")
        {
            Name = "Submit Feed";
            InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
        }

        #endregion

        #region Overrides

        protected override QuaberiaObject RunTask(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            // Stays a plain static value unless the responses are written out, so an empty
            // OutputFile or a failed run returns no file.
            QuaberiaObject retobj = new QuaberiaObject(QuaberiaObjectType.StaticValue);

            _throttlingHelper = new ThrottlingHelper(APICallDelay);

            try
            {
                using (Stream inputStream = InputFile.OpenRead("Input File"))
                {
                    string submittingTo = "Importing feed to {0}";
                    var responses = new List<SubmitFeedResponse>();

                    // Channels that fail ShouldProcessChannel are skipped without logging and add
                    // no entry to the responses list.
                    foreach (var connectionDetails in Channels.GetEnabledChannelConnectionDetails(_connection))
                    {
                        if (!ShouldProcessChannel(connectionDetails.ServiceUrl))
                            continue;

                        log.Info(string.Format(submittingTo, connectionDetails.FriendlyChannelName));

                        var client = CreateMarketplaceWebServiceClient(connectionDetails.Url, connectionDetails.AccessKey, connectionDetails.SecretKey);
                        responses.Add(GetResponse(client, connectionDetails.ServiceUrl, inputStream));
                    }

                    string outputFileName = OutputFile;
                    if (!string.IsNullOrEmpty(outputFileName))
                    {
                        SerializeHelper.Serialize(outputFileName, responses, "Responses");
                        log.Debug(string.Format("Response saved to {0}", outputFileName));
                        retobj = OutputFile.ToTaskReturnFile();
                    }
                }

                LastResult = ResultCode.Success;
            }
            catch (Exception ex)
            {
                log.Error(ex);
                LastResult = ResultCode.Fail;
            }

            // Reached after both success and a caught failure, so progress always completes.
            progress.Complete();
            return retobj;
        }

        #endregion

        #region Helpers

        private SubmitFeedResponse GetResponse(MarketplaceWebServiceClient client, ServiceUrl channel, Stream inputStream)
        {
            // The same open stream is shared by every channel, so it must be rewound before the
            // MD5 calculation and upload. Otherwise the channels after the first would start
            // reading at the end of the stream.
            inputStream.Position = 0;

            SubmitFeedRequest request = new SubmitFeedRequest();

            request.MarketplaceIdList = new IdList { Id = new List<string> { _connection.GetMarketplaceId(channel) } };
            request.Merchant = _connection.GetSellerId(channel);
            request.MWSAuthToken = _connection.GetAuthToken(channel);
            request.FeedContent = inputStream;
            // Sends the enum member name as it stands, for example
            // _POST_INVENTORY_AVAILABILITY_DATA_.
            request.FeedType = FeedType.ToString();
            request.ContentMD5 = MarketplaceWebServiceClient.CalculateContentMD5(request.FeedContent);

            // Request logging goes to Parent.Log, not to the log passed into RunTask.
            return _throttlingHelper.SendRequest(c => client.SubmitFeed(c), request, Parent.Log);
        }

        #endregion
    }
}
