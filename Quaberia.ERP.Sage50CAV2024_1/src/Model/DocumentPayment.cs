/*
 * Payment details for an order or invoice: method, account, cheque number and any deposit applied.
 */
namespace Quaberia.ERP.Sage50CAV2024_1.Model
{
    public class DocumentPayment
    {
        public string Method { get; set; }

        public string Account { get; set; }

        public string ChequeNumber { get; set; }

        public double? DepositApplied { get; set; }
    }
}
