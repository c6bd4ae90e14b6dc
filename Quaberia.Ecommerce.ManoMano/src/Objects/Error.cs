/*
 * Holds one error message, which import tasks add to a failed record's Errors list.
 */
namespace Quaberia.Ecommerce.ManoMano.Objects
{
    public class Error
    {
        public string Message { get; set; }
    }
}
