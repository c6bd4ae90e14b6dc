using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Quaberia.SAAS.RoyalMail.Model
{
    public class Error
    {
        [JsonProperty("errorCode")]
        public string ErrorCode { get; set; }

        [JsonProperty("errorDescription")]
        public string ErrorDescription { get; set; }

        [JsonProperty("errorCause")]
        public string ErrorCause { get; set; }

        [JsonProperty("errorResolution")]
        public string ErrorResolution { get; set; }

        public override string ToString()
        {
            var toReturn = string.Empty;

            if (!string.IsNullOrEmpty(ErrorDescription))
            {
                toReturn += ErrorDescription;
            }

            if (!string.IsNullOrEmpty(ErrorCause))
            {
                if (!string.IsNullOrEmpty(toReturn) && !toReturn.TrimEnd().EndsWith("."))
                {
                    toReturn += ". ";
                }

                toReturn += ErrorCause;
            }

            if (!string.IsNullOrEmpty(ErrorResolution))
            {
                if (!string.IsNullOrEmpty(toReturn) && !toReturn.TrimEnd().EndsWith("."))
                {
                    toReturn += ". ";
                }

                toReturn += ErrorResolution;
            }

            if (!string.IsNullOrEmpty(ErrorCode))
            {
                toReturn += $" (Error Code: {ErrorCode})";
            }

            return toReturn;
        }
    }

    public class ErrorResponse
    {
        [JsonProperty("httpCode")]
        public string HttpCode { get; set; }

        [JsonProperty("httpMessage")]
        public string HttpMessage { get; set; }

        [JsonProperty("moreInformation")]
        public string MoreInformation { get; set; }

        [JsonProperty("errors")]
        public List<Error> Errors { get; set; }

        public override string ToString()
        {
            if (Errors != null && Errors.Count > 0)
            {
                return string.Join(Environment.NewLine, Errors);
            }

            if (!string.IsNullOrEmpty(HttpCode) || !string.IsNullOrEmpty(HttpMessage))
            {
                if (!string.IsNullOrEmpty(MoreInformation))
                {
                    return $"{HttpCode} {HttpMessage}: {MoreInformation}";
                }
                return $"{HttpCode} {HttpMessage}";
            }

            return string.Empty;
        }
    }
}
