/*
 * Wraps an error response from the API in an exception. ApiError exposes the inner error and
 * Message uses the response's own text, and both are null when no response was given.
 */
using Quaberia.Microsoft.Dynamics365BusinessCentral.Model;
using System;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.ApiClient
{
    public class ApiException : Exception
    {
        private ErrorResponse _errorResponse;
        public Error ApiError { get { return _errorResponse?.Error; } }

        public ApiException(ErrorResponse errorResponse) 
        {
            _errorResponse = errorResponse;
        }

        public override string Message => _errorResponse?.ToString();
    }
}
