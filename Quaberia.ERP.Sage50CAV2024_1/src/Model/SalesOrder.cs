/*
 * Sales order keyed by SalesOrderNumber, adding a job site and payment to the shared sales fields.
 */
namespace Quaberia.ERP.Sage50CAV2024_1.Model
{
    public class SalesOrder : SalesDocument
    {
        public string SalesOrderNumber { get; set; }

        public string JobSite { get; set; }

        public DocumentPayment Payment { get; set; }

        public override string InternalId
        {
            get
            {
                return SalesOrderNumber;
            }
            set
            {
                SalesOrderNumber = value;
            }
        }

        /// <summary>
        /// Uses the order number when present; otherwise it returns the base identifier.
        /// </summary>
        public override string GetFriendlyIdentifier()
        {
            if (!string.IsNullOrEmpty(SalesOrderNumber))
            {
                return "sales order with number '" + SalesOrderNumber + "'";
            }

            return base.GetFriendlyIdentifier();
        }
    }
}
