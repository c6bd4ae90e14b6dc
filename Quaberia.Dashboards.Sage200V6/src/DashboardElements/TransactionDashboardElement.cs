/*
 * Base class for elements that filter by a sales transaction kind; it holds the chosen kind and
 * maps it to a text name. Query and ProcessResult are left to subclasses.
 */
using Quaberia.Dashboards.Core.Attributes;
using Quaberia.Dashboards.Sage200V6.UI;
using Quaberia.Dashboards.Sage200V6;
using System.Xml.Serialization;

namespace Quaberia.Dashboards.Sage200V6.DashboardElements
{
    /// <summary>
    /// Registers a custom editor type for configuring these elements.
    /// </summary>
    [DashboardElementEditor(typeof(TransactionDashboardElementEditor))]
    public abstract class TransactionDashboardElement : ScalarQueryDashboardElement
    {       
        /// <summary>
        /// Not marked XmlIgnore, so unlike the Query property it takes part in XML serialization.
        /// </summary>
        public TransactionTypeEnum TransactionType { get; set; }

        /// <summary>
        /// For example, SalesReceipt (2) yields "PurchasePaymentSalesReceipt", not its Description
        /// text.
        /// </summary>
        public string GetTransactionType(TransactionTypeEnum transactionType)
        {
            string result = string.Empty;
            switch (transactionType)
            {
                case TransactionTypeEnum.SalesInvoice:
                    result = "Invoice";
                    break;
                case TransactionTypeEnum.SalesCredit:
                    result = "Credit Note";
                    break;
                case TransactionTypeEnum.SalesReceipt:
                    result = "PurchasePaymentSalesReceipt";
                    break;
                case TransactionTypeEnum.SalesPayment:
                    result = "PurchaseReceiptSalesPayment";
                    break;
                // A value outside the four defined members, such as one cast from an integer,
                // returns the empty string.
                default:
                    break;
            }
            return result;
        }
    }
}
