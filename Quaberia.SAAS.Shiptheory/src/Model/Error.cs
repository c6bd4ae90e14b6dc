/*
 * Plain holder for an error code and message; no JSON attributes are applied.
 */
namespace Quaberia.SAAS.Shiptheory.Model
{
	public class Error
	{
		public string Code { get; set; }
		public string Message { get; set; }
	}
}
