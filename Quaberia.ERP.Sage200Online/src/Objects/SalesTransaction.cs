/*
 * A posted transaction tied to one customer by both id and object.
 */
namespace Quaberia.ERP.Sage200Online.Objects
{
    public class SalesTransaction : BasePostedTransaction
    {
        public int? customer_id { get; set; }
        public Customer customer { get; set; }
    }
}
