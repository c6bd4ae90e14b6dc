/*
 * Summary data for a transaction: the date kept as a string, a deleted flag, reference, total, the
 * contact involved, and its type as a base object.
 */
using WeltaFen.SageOne.Api.Objects.Contact;

namespace WeltaFen.SageOne.Api.Objects.Transaction
{
    public class Transaction : BaseSageOneFilterableObject
    {
        public string date { get; set; }
        public bool? deleted { get; set; }
        public string reference { get; set; }
        public double? total { get; set; }
        public Contact.Contact contact { get; set; }
        public BaseSageOneObject transaction_type { get; set; }
    }
}
