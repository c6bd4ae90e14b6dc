/*
 * Wraps an ErrorResponse in an exception whose message is that response's ToString text. The
 * response itself stays in ApiResponse for callers that inspect its status or details.
 */
using System;
using Quaberia.SAAS.DhlExpress.Model;

namespace Quaberia.SAAS.DhlExpress.Objects
{
    internal class DhlExpressApiException : Exception
    {
        #region Properties
        
        public ErrorResponse ApiResponse { get; private set; }
        
        #endregion

        #region Constructors
        
        public DhlExpressApiException(ErrorResponse response) : base(response.ToString())
        {
            ApiResponse = response;
        }
        
        #endregion
    }
}
