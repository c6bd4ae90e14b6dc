/*
 * Holds an API error body; ToString returns the message, adding " - " and the hint when a hint is
 * present.
 */
namespace Quaberia.Ecommerce.PlentyMarkets.ApiClient
{
    public class ErrorResponse
    {
        public string error { get; set; }
        public string message { get; set; }
        public string hint { get; set; }

        public override string ToString()
        {
            if (!string.IsNullOrEmpty(hint))
            {
                return $"{message} - {hint}";
            }
            return message;
        }
    }
}
