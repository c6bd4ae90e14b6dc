/*
 * Request methods; HttpTask sends a body for POST, PUT, DELETE and PATCH and downloads for the
 * rest.
 */
namespace Quaberia.Internet.Http
{
	public enum HttpMethod
	{
		GET,
		POST,
		PUT,
		DELETE,
		PATCH,
		HEAD
	}
}
