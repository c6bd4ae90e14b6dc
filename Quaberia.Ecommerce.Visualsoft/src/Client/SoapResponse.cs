/*
 * Holds a call's HTTP status, raw response text, parsed data and any parse exception together.
 */
using System;
using System.Net;

namespace Quaberia.Ecommerce.Visualsoft.Client
{
    public class SoapResponse<TResponse>
    {
        public HttpStatusCode StatusCode { get; set; }

        public string RawData { get; set; }

        public TResponse Data { get; set; }

        public Exception ParseError { get; set; }
    }
}
