/*
 * Holds one error message. The parameterless constructor leaves Message null.
 */
namespace Quaberia.Ecommerce.StoreFeeder.Model
{
    public class Error
    {
        public Error()
        {
            // Intentionally left blank
        }

        public Error(string message)
        {
            Message = message;
        }

        public string Message { get; set; }
    }
}
