/*
 * Holds a urn as a string, unlike the numeric urn fields on other classes.
 */
namespace Quaberia.ERP.Sage200Online.Objects
{
    public class TransactionResponse
    {
        public string urn { get; set; }
    }
}
