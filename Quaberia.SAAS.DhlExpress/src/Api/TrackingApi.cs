/*
 * Turns optional tracking filters into query parameters and sends a GET to the "tracking"
 * resource, returning the parsed TrackingResponse. Each filter is added only when it is supplied.
 * Lists of tracking numbers become one repeated parameter per number, dates are sent without their
 * time, and the detail level is sent as its lowercase name. Because the call goes through the
 * client's Get, throttling retries and error mapping apply to it.
 */
using RestSharp;
using System;
using System.Collections.Generic;
using System.Linq;
using Quaberia.SAAS.DhlExpress.Model.TrackingResponse;
using Quaberia.SAAS.DhlExpress.Objects;
using Parameter = RestSharp.Parameter;

namespace Quaberia.SAAS.DhlExpress.Api
{
    public class TrackingApi : BaseApi
    {
        public TrackingApi(DhlExpressApiClient apiClient) : base(apiClient)
        {
        }

        /// <summary>
        /// Sends a request to track shipments created using MyDHL API
        /// </summary>
        public TrackingResponse TrackShipments(IEnumerable<string> shipmentTrackingNumbers = null,
            IEnumerable<string> pieceTrackingNumbers = null,
            string shipmentReference = null,
            string shipmentReferenceType = null,
            string shipperAccountNumber = null,
            DateTime? dateRangeFrom = null,
            DateTime? dateRangeTo = null,
            LevelOfDetailEnum? levelOfDetail = null)
        {
            // If every filter is omitted, the list stays empty and Get sends the request without a
            // query string.
            var parameters = new List<Parameter>();
            if (shipmentTrackingNumbers != null && shipmentTrackingNumbers.Count() > 0)
            {
                // Each number becomes its own parameter, so two numbers give
                // shipmentTrackingNumber twice rather than one joined value.
                foreach (var shipmentTrackingNumber in shipmentTrackingNumbers)
                {
                    parameters.Add(new QueryParameter("shipmentTrackingNumber", shipmentTrackingNumber));
                }
            }

            if (pieceTrackingNumbers != null && pieceTrackingNumbers.Count() > 0)
            {
                foreach (var pieceTrackingNumber in pieceTrackingNumbers)
                {
                    parameters.Add(new QueryParameter("pieceTrackingNumber", pieceTrackingNumber));
                }
            }

            // Null and empty strings are both skipped, so an empty value is never sent.
            if (!string.IsNullOrEmpty(shipmentReference))
            {
                parameters.Add(new QueryParameter("shipmentReference", shipmentReference));
            }

            if (!string.IsNullOrEmpty(shipmentReferenceType))
            {
                parameters.Add(new QueryParameter("shipmentReferenceType", shipmentReferenceType));
            }

            if (!string.IsNullOrEmpty(shipperAccountNumber))
            {
                parameters.Add(new QueryParameter("shipperAccountNumber", shipperAccountNumber));
            }

            if (dateRangeFrom != null)
            {
                // Only the date is kept: a value of 14:30 on some day is sent as that day in
                // yyyy-MM-dd form, with the time dropped.
                parameters.Add(new QueryParameter("dateRangeFrom", dateRangeFrom.Value.ToString("yyyy-MM-dd")));
            }

            if (dateRangeTo != null)
            {
                parameters.Add(new QueryParameter("dateRangeTo", dateRangeTo.Value.ToString("yyyy-MM-dd")));
            }

            if (levelOfDetail != null)
            {
                // The enum name is lowercased, so Piece is sent as "piece" and All as "all".
                parameters.Add(new QueryParameter("levelOfDetail", levelOfDetail.Value.ToString().ToLower()));
            }

            return ApiClient.Get<TrackingResponse>("tracking", parameters);
        }
    }
}
