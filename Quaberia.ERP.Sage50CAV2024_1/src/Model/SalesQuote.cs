/*
 * Sales quote keyed by SalesQuoteNumber, with no fields beyond the shared sales ones.
 */
namespace Quaberia.ERP.Sage50CAV2024_1.Model
{
    public class SalesQuote : SalesDocument
    {
        public string SalesQuoteNumber { get; set; }

        public override string InternalId
        {
            get
            {
                return SalesQuoteNumber;
            }
            set
            {
                SalesQuoteNumber = value;
            }
        }

        /// <summary>
        /// For example, number Q-5 gives "sales quote with number 'Q-5'"; with no number it falls
        /// back to the base identifier.
        /// </summary>
        public override string GetFriendlyIdentifier()
        {
            if (!string.IsNullOrEmpty(SalesQuoteNumber))
            {
                return "sales quote with number '" + SalesQuoteNumber + "'";
            }

            return base.GetFriendlyIdentifier();
        }
    }
}
