using System;

namespace Quaberia.SAAS.ShipStation.Client
{
    /// <summary>
    /// API Exception
    /// </summary>
    internal class ApiException : Exception
    {
        /// <summary>
        /// The HTTP status, or 0 when no response arrived, or 500 for local serialization and IO
        /// failures.
        /// </summary>
        public int ErrorCode { get; set; }
        /// <summary>
        /// Depending on the branch, holds an ErrorResponse, the raw body string, an HttpStatusCode,
        /// or the transport error message.
        /// </summary>
        public object ErrorContent { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ApiException"/> class.
        /// </summary>
        public ApiException() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ApiException"/> class.
        /// </summary>
        /// <param name="errorCode">HTTP status code.</param>
        /// <param name="message">Error message.</param>
        public ApiException(int errorCode, string message) : base(message)
        {
            // Also chosen for two-argument calls, so ErrorContent stays null.
            this.ErrorCode = errorCode;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ApiException"/> class.
        /// </summary>
        /// <param name="errorCode">HTTP status code.</param>
        /// <param name="message">Error message.</param>
        /// <param name="errorContent">Error content.</param>
        public ApiException(int errorCode, string message, object errorContent = null) : base(message)
        {
            this.ErrorCode = errorCode;
            this.ErrorContent = errorContent;
        }
    }

}
