/*
 * Carries one invoice's payment update, with its number, amount paid and payment date, plus an
 * error message that is serialized only when non-empty.
 */
namespace Quaberia.VelriRen.Objects
{
    using System;

    [Serializable]
    public class UpdateInvoicePayment
    {
        public string InvoiceNumber { get; set; }

        public double PaidAmount { get; set; }

        public DateTime? DatePaid { get; set; }

        public string ErrorMessage { get; set; }


        public virtual bool ShouldSerializeErrorMessage()
        {
            return !String.IsNullOrEmpty(ErrorMessage);
        }
    }
}
