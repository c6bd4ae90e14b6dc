/*
 * Holds assembly-internal string constants: a connector name, labels for six export tasks, and
 * file-name patterns with a type segment for each of the same six data sets.
 */
namespace Quaberia.SAAS.Eskimo
{
    static class Consts
    {
        internal const string Connector = "Eskimo";

        internal static class Tasks
        {
            internal const string ExportCustomers = "Export Customers";
            internal const string ExportProducts = "Export Products";
            internal const string ExportSales = "Export Sales";
            internal const string ExportTenderTypes = "Export Tender Types";
            internal const string ExportAccountPayments = "Export Account Payments";
            internal const string ExportInvoicePayments = "Export Invoice Payments";
        }

        internal static class Files
        {
            /// <summary>
            /// Each pattern has a {0} composite-format placeholder for string.Format; export,
            /// import, success and fail files differ only in prefix and suffix.
            /// </summary>
            internal const string OutputFile = "eskimo_export_{0}.xml";
            internal const string FailFile = "eskimo_import_{0}_fail.xml";
            internal const string InputFile = "eskimo_import_{0}.xml";
            internal const string SuccessFile = "eskimo_import_{0}_success.xml";

            internal static class Types
            {
                /// <summary>
                /// Lower-case, underscore-separated names, one for each task above.
                /// </summary>
                internal const string Customers = "customers";
                internal const string Products = "products";
                internal const string Sales = "sales";
                internal const string TenderTypes = "tender_types";
                internal const string AccountPayments = "account_payments";
                internal const string InvoicePayments = "invoice_payments";
            }
        }
    }
}
