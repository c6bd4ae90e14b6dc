/*
 * Acts as the SDK's request validator by adding an OAuth bearer Authorization header to each
 * outgoing web request.
 */
using Intuit.Ipp.Data;
using Intuit.Ipp.DataService;
using Intuit.Ipp.Security;
using System.Net;

namespace Quaberia.SAAS.QuickBooksOnline.Objects
{
	internal class RequestValidator : IRequestValidator
	{
		#region Private Members
		private QuickBooksOnlineConnection _connection;
		#endregion

		#region Constructors
		public RequestValidator(QuickBooksOnlineConnection connection)
		{
			_connection = connection;
		}
		#endregion

		#region Public Methods
        public void Authorize(WebRequest webRequest, string requestBody)
        {
            // The token is fetched from the connection on every call, so each request carries
            // whatever RenewAccessTokenIfRequired returns at that moment.
            string authorizationParams = "Bearer " +_connection.RenewAccessTokenIfRequired();
            webRequest.Headers.Add("Authorization", authorizationParams);
        }
		#endregion
	}
}
