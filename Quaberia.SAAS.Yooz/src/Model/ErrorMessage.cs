/*
 * Plain code-and-message pair, with no serialization attributes of its own.
 */
namespace Quaberia.SAAS.Yooz.Model;

public class ErrorMessage
{
	public string Code { get; set; }
	public string Message { get; set; }
}
