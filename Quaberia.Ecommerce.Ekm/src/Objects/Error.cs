/*
 * Holds an error message, set through the constructor or the property.
 */
namespace Quaberia.Ecommerce.Ekm.Objects
{
	public class Error
	{
		public string Message { get; set; }

		public Error()
		{
		}

		public Error(string message)
		{
			Message = message;
		}
	}
}
