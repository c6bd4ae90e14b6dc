// Stands in for Amazon's MWS Feeds and Reports client library (MarketplaceWebService, API version
// 2009-01-01), for the calls the connector makes: SubmitFeed (the feed sent as the body with its
// Content-MD5), GetFeedSubmissionList and its NextToken pages, GetFeedSubmissionResult,
// RequestReport, GetReportRequestList, GetReportList and GetReport (the documents written to the
// request's stream after their MD5 is checked). Calls go signed to the service URL's root.
using System;
using System.Collections.Generic;
using System.IO;
using MarketplaceWebService.Model;
using MWSClientCsRuntime;

namespace MarketplaceWebService
{
    public class MarketplaceWebServiceConfig
    {
        public string ServiceURL { get; set; }
        public string ProxyHost { get; set; }
        public int ProxyPort { get; set; }
    }

    /// <summary>An error answer of the Feeds and Reports API.</summary>
    public class MarketplaceWebServiceException : Exception
    {
        public MarketplaceWebServiceException(MwsException error)
            : base(error.Message, error)
        {
            StatusCode = error.StatusCode;
            ErrorCode = error.ErrorCode;
            ErrorType = error.ErrorType;
            RequestId = error.RequestId;
            XML = error.XML;
        }

        public int StatusCode { get; }
        public string ErrorCode { get; }
        public string ErrorType { get; }
        public string RequestId { get; }
        public string XML { get; }
    }

    public class MarketplaceWebServiceClient
    {
        private const string Version = "2009-01-01";
        private readonly MwsConnection _connection;

        public MarketplaceWebServiceClient(string accessKey, string secretKey, string applicationName, string applicationVersion, MarketplaceWebServiceConfig config)
        {
            _connection = new MwsConnection(accessKey, secretKey, applicationName, applicationVersion, config.ServiceURL, config.ProxyHost, config.ProxyPort);
        }

        /// <summary>The base64 MD5 of the stream from its position on; the position is left where it was.</summary>
        public static string CalculateContentMD5(Stream content)
        {
            var start = content.Position;
            using (var copy = new MemoryStream())
            {
                content.CopyTo(copy);
                content.Position = start;
                return MwsConnection.Md5(copy.ToArray());
            }
        }

        public SubmitFeedResponse SubmitFeed(SubmitFeedRequest request)
        {
            var p = Merchant(request.Merchant, request.MWSAuthToken);
            p.SetList("MarketplaceIdList.Id", request.MarketplaceIdList?.Id);
            p.Set("FeedType", request.FeedType);
            return Read<SubmitFeedResponse>(Call("SubmitFeed", p, request.FeedContent, request.ContentMD5));
        }

        public GetFeedSubmissionListResponse GetFeedSubmissionList(GetFeedSubmissionListRequest request)
        {
            var p = Merchant(request.Merchant, request.MWSAuthToken);
            p.SetList("FeedSubmissionIdList.Id", request.FeedSubmissionIdList?.Id);
            p.Set("SubmittedFromDate", request.SubmittedFromDate);
            p.Set("SubmittedToDate", request.SubmittedToDate);
            return Read<GetFeedSubmissionListResponse>(Call("GetFeedSubmissionList", p));
        }

        public GetFeedSubmissionListByNextTokenResponse GetFeedSubmissionListByNextToken(GetFeedSubmissionListByNextTokenRequest request)
        {
            var p = Merchant(request.Merchant, request.MWSAuthToken);
            p.Set("NextToken", request.NextToken);
            return Read<GetFeedSubmissionListByNextTokenResponse>(Call("GetFeedSubmissionListByNextToken", p));
        }

        public GetFeedSubmissionResultResponse GetFeedSubmissionResult(GetFeedSubmissionResultRequest request)
        {
            var p = Merchant(request.Merchant, request.MWSAuthToken);
            p.Set("FeedSubmissionId", request.FeedSubmissionId);
            var answer = Call("GetFeedSubmissionResult", p, saveTo: request.FeedSubmissionResult);
            return new GetFeedSubmissionResultResponse { GetFeedSubmissionResultResult = new GetFeedSubmissionResultResult { ContentMD5 = answer.ContentMD5 } };
        }

        public RequestReportResponse RequestReport(RequestReportRequest request)
        {
            var p = Merchant(request.Merchant, request.MWSAuthToken);
            p.Set("ReportType", request.ReportType);
            p.Set("ReportOptions", request.ReportOptions);
            p.SetList("MarketplaceIdList.Id", request.MarketplaceIdList?.Id);
            p.Set("StartDate", request.StartDate);
            p.Set("EndDate", request.EndDate);
            return Read<RequestReportResponse>(Call("RequestReport", p));
        }

        public GetReportRequestListResponse GetReportRequestList(GetReportRequestListRequest request)
        {
            var p = Merchant(request.Merchant, request.MWSAuthToken);
            p.SetList("ReportRequestIdList.Id", request.ReportRequestIdList?.Id);
            return Read<GetReportRequestListResponse>(Call("GetReportRequestList", p));
        }

        public GetReportListResponse GetReportList(GetReportListRequest request)
        {
            var p = Merchant(request.Merchant, request.MWSAuthToken);
            p.SetList("ReportRequestIdList.Id", request.ReportRequestIdList?.Id);
            return Read<GetReportListResponse>(Call("GetReportList", p));
        }

        public GetReportResponse GetReport(GetReportRequest request)
        {
            var p = Merchant(request.Merchant, request.MWSAuthToken);
            p.Set("ReportId", request.ReportId);
            var answer = Call("GetReport", p, saveTo: request.Report);
            return new GetReportResponse { GetReportResult = new GetReportResult { ContentMD5 = answer.ContentMD5 } };
        }

        private static MwsParameters Merchant(string merchant, string token)
        {
            var p = new MwsParameters();
            p.Set("Merchant", merchant);
            p.Set("MWSAuthToken", token);
            return p;
        }

        private MwsAnswer Call(string action, MwsParameters parameters, Stream content = null, string contentMd5 = null, Stream saveTo = null)
        {
            try
            {
                return _connection.Call("/", Version, action, parameters, content, contentMd5, saveTo);
            }
            catch (MwsException ex)
            {
                throw new MarketplaceWebServiceException(ex);
            }
        }

        private static T Read<T>(MwsAnswer answer) => MwsXml.Read<T>(answer.Xml);
    }
}

namespace MarketplaceWebService.Model
{
    public class IdList
    {
        public List<string> Id { get; set; }
    }

    public class SubmitFeedRequest
    {
        public string Merchant { get; set; }
        public string MWSAuthToken { get; set; }
        public IdList MarketplaceIdList { get; set; }
        public Stream FeedContent { get; set; }
        public string FeedType { get; set; }
        public string ContentMD5 { get; set; }
    }

    public class SubmitFeedResponse
    {
        public SubmitFeedResult SubmitFeedResult { get; set; }
    }

    public class SubmitFeedResult
    {
        public FeedSubmissionInfo FeedSubmissionInfo { get; set; }
    }

    public class FeedSubmissionInfo
    {
        public string FeedSubmissionId { get; set; }
        public string FeedType { get; set; }
        public DateTime? SubmittedDate { get; set; }
        public string FeedProcessingStatus { get; set; }
        public DateTime? StartedProcessingDate { get; set; }
        public DateTime? CompletedProcessingDate { get; set; }
    }

    public class GetFeedSubmissionListRequest
    {
        public string Merchant { get; set; }
        public string MWSAuthToken { get; set; }
        public IdList FeedSubmissionIdList { get; set; }
        public DateTime? SubmittedFromDate { get; set; }
        public DateTime? SubmittedToDate { get; set; }
    }

    public class GetFeedSubmissionListResponse
    {
        public GetFeedSubmissionListResult GetFeedSubmissionListResult { get; set; }
        public bool IsSetGetFeedSubmissionListResult() => GetFeedSubmissionListResult != null;
    }

    public class GetFeedSubmissionListResult
    {
        public string NextToken { get; set; }
        public bool HasNext { get; set; }
        public List<FeedSubmissionInfo> FeedSubmissionInfo { get; set; } = new List<FeedSubmissionInfo>();
        public bool IsSetFeedSubmissionInfo() => FeedSubmissionInfo.Count > 0;
    }

    public class GetFeedSubmissionListByNextTokenRequest
    {
        public string Merchant { get; set; }
        public string MWSAuthToken { get; set; }
        public string NextToken { get; set; }
    }

    public class GetFeedSubmissionListByNextTokenResponse
    {
        public GetFeedSubmissionListByNextTokenResult GetFeedSubmissionListByNextTokenResult { get; set; }
        public bool IsSetGetFeedSubmissionListByNextTokenResult() => GetFeedSubmissionListByNextTokenResult != null;
    }

    public class GetFeedSubmissionListByNextTokenResult : GetFeedSubmissionListResult
    {
    }

    public class GetFeedSubmissionResultRequest
    {
        public string Merchant { get; set; }
        public string MWSAuthToken { get; set; }
        public string FeedSubmissionId { get; set; }
        public Stream FeedSubmissionResult { get; set; }
    }

    public class GetFeedSubmissionResultResponse
    {
        public GetFeedSubmissionResultResult GetFeedSubmissionResultResult { get; set; }
    }

    public class GetFeedSubmissionResultResult
    {
        public string ContentMD5 { get; set; }
    }

    public class RequestReportRequest
    {
        public string Merchant { get; set; }
        public string MWSAuthToken { get; set; }
        public string ReportType { get; set; }
        public string ReportOptions { get; set; }
        public IdList MarketplaceIdList { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
    }

    public class RequestReportResponse
    {
        public RequestReportResult RequestReportResult { get; set; }
    }

    public class RequestReportResult
    {
        public ReportRequestInfo ReportRequestInfo { get; set; }
    }

    public class ReportRequestInfo
    {
        public string ReportRequestId { get; set; }
        public string ReportType { get; set; }
        public string ReportProcessingStatus { get; set; }
        public string GeneratedReportId { get; set; }
    }

    public class GetReportRequestListRequest
    {
        public string Merchant { get; set; }
        public string MWSAuthToken { get; set; }
        public IdList ReportRequestIdList { get; set; }
    }

    public class GetReportRequestListResponse
    {
        public GetReportRequestListResult GetReportRequestListResult { get; set; }
    }

    public class GetReportRequestListResult
    {
        public List<ReportRequestInfo> ReportRequestInfo { get; set; } = new List<ReportRequestInfo>();
    }

    public class GetReportListRequest : GetReportRequestListRequest
    {
    }

    public class GetReportListResponse
    {
        public GetReportListResult GetReportListResult { get; set; }
    }

    public class GetReportListResult
    {
        public List<ReportInfo> ReportInfo { get; set; } = new List<ReportInfo>();
    }

    public class ReportInfo
    {
        public string ReportId { get; set; }
        public string ReportType { get; set; }
        public string ReportRequestId { get; set; }
    }

    public class GetReportRequest
    {
        public string Merchant { get; set; }
        public string MWSAuthToken { get; set; }
        public string ReportId { get; set; }
        public Stream Report { get; set; }
    }

    public class GetReportResponse
    {
        public GetReportResult GetReportResult { get; set; }
    }

    public class GetReportResult
    {
        public string ContentMD5 { get; set; }
    }
}
