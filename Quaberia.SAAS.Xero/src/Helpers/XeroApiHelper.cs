using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using Quaberia.Core.Interfaces;
using Xero.Api.Common;
using Xero.Api.Infrastructure.Exceptions;
using Xero.Api.Infrastructure.Interfaces;

namespace Quaberia.SAAS.Xero.Helpers
{
    public static class XeroApiHelper
    {
        /// <summary>The records Xero sends in one page.</summary>
        public const int PageSize = 100;

        /// <summary>
        /// Reads every record the filter (Xero's where expression) selects, page by page, each page
        /// from a new endpoint that createEndpoint gives. A throttled page is asked for again after
        /// a minute.
        /// </summary>
        public static IEnumerable<TXero> GetData<IEndpoint, TEndpoint, TXero, TResponse>(IProgress progress, ILog log, Func<IXeroReadEndpoint<TEndpoint, TXero, TResponse>> createEndpoint, string filter)
            where TEndpoint : XeroReadEndpoint<TEndpoint, TXero, TResponse>, IEndpoint
            where TResponse : IXeroResponse<TXero>, new()
            where IEndpoint : IXeroReadEndpoint<TEndpoint, TXero, TResponse>
        {
            return GetData(progress, log, createEndpoint, filter);
        }

        public static IEnumerable<TXero> GetData<TEndpoint, TXero, TResponse>(IProgress progress, ILog log, Func<IXeroReadEndpoint<TEndpoint, TXero, TResponse>> createEndpoint, string filter)
            where TEndpoint : XeroReadEndpoint<TEndpoint, TXero, TResponse>
            where TResponse : IXeroResponse<TXero>, new()
        {
            var records = new List<TXero>();
            var page = 1;
            while (!progress.Cancelled)
            {
                var endpoint = createEndpoint();
                if (!string.IsNullOrEmpty(filter))
                {
                    endpoint.Where(filter);
                }
                endpoint.Page(page);

                List<TXero> found;
                try
                {
                    found = endpoint.Find().ToList();
                }
                catch (XeroApiException ex) when (IsThrottlingError(ex))
                {
                    log.Debug("The request was throttled by the Xero API. Waiting 60 seconds before retrying.");
                    Thread.Sleep(60000);
                    continue;
                }

                records.AddRange(found);
                if (found.Count < PageSize)
                {
                    break;
                }
                page++;
            }
            return records;
        }

        public static bool IsThrottlingError(XeroApiException ex)
        {
            return ex is RateExceededException || (int)ex.Code == 429;
        }

        /// <summary>A date as Xero's where expressions write it, e.g. DateTime(2024, 03, 01).</summary>
        public static string GetDateFilter(DateTime date)
        {
            return $"DateTime({date.Year}, {date.Month:00}, {date.Day:00})";
        }
    }
}
