/*
 * Default retry count, timeout in milliseconds (120000 is two minutes) and user-agent string for
 * HTTP requests.
 */
namespace Quaberia.Internet.Http
{
	public static class Consts
	{
		#region Public Fields
		public const int DefaultRetries = 1;
		public const int DefaultTimeout = 120000;
		public const string DefaultUserAgent = "Quaberia Software Ltd/Quaberia";
		#endregion
	}
}
