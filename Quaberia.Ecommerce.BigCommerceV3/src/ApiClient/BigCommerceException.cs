/*
 * Exception and error-body types for BigCommerce failures: BigCommerceException carries a parsed
 * v3 error whose title becomes its message, and the v2 and v3 classes mirror the JSON error bodies
 * the client tries to read.
 */
using System;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.BigCommerceV3.Objects;

namespace Quaberia.Ecommerce.BigCommerceV3.ApiClient
{
    public class BigCommerceException : Exception
    {
        public ErrorResponseV3 Error { get; private set; }

        public BigCommerceException(ErrorResponseV3 response)
        {
            Error = response;
        }

        public override string Message => Error.title;
    }

    public class ErrorResponseV2
    {
        public int? status { get; set; }
        public string message { get; set; }
    }
    public class ErrorResponseV3
    {
        public int? status { get; set; }
        public string title { get; set; }
        public string type { get; set; }
        public string instance { get; set; }
        public Errors errors { get; set; }
    }

    public class Errors : SerializableDictionary<string, string>
    {
        /// <summary>
        /// When written as XML, each dictionary entry goes under an element named error.
        /// </summary>
        protected override string ItemTagName => "error";
    }
}
