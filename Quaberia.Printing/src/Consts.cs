/*
 * Holds the message text that marks an unset default printer.
 */
namespace Quaberia.Printing
{
    public class Consts
    {
        public const string NoDefaultPrinterString = "Default printer is not set.";
    }
}
