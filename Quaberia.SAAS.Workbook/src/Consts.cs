/*
 * Holds the fixed strings of the Workbook connector: category labels, default file names, a
 * file-name pattern, setting names paired with their descriptions, and task names. Every member is
 * an internal const, so each value is compiled into the code that uses it inside this assembly and
 * is not visible outside it.
 */
using System;

namespace Quaberia.SAAS.Workbook
{
    internal static class Consts
    {
        /// <summary>
        /// Connector name; the default file names below use its lowercase form as their prefix.
        /// </summary>
        internal const string Connector = "Workbook";

        internal static class Categories
        {
            internal const string ExportSettings = "Export Settings";
            internal const string ImportSettings = "Import Settings";
            internal const string WorkbookSettings = "Workbook Settings";
            internal const string FileSettings = "File Settings";
        }

        /// <summary>
        /// Default file names, each ending in .xml. Import and status-update tasks get a success
        /// file and a fail file as a pair, while each export task gets one output file.
        /// </summary>
        internal static class Default
        {
            internal const string ExportExpensesOutputFile = "workbook_export_expenses.xml";
            internal const string ExportInvoicesOutputFile = "workbook_export_invoices.xml";
            internal const string ImportInvoicesSuccessFile = "workbook_import_invoices_success.xml";
            internal const string ImportInvoicesFailFile = "workbook_import_invoices_fail.xml";
            internal const string ImportFinalisedInvoicesSuccessFile = "workbook_import_finalised_invoices_success.xml";
            internal const string ImportFinalisedInvoicesFailFile = "workbook_import_finalised_invoices_fail.xml";
            internal const string UpdateInvoicePaymentStatusSuccessFile = "workbook_update_invoice_payment_status_success.xml";
            internal const string UpdateInvoicePaymentStatusFailFile = "workbook_update_invoice_payment_status_fail.xml";
            }

        internal static class Files
        {
            /// <summary>
            /// The {0} placeholder needs one argument passed through string.Format; for example,
            /// formatting with expenses gives workbook_export_expenses.xml, which matches
            /// ExportExpensesOutputFile.
            /// </summary>
            internal const string OutputFile = "workbook_export_{0}.xml";
        }

        internal static class Settings
        {
            /// <summary>
            /// Each setting name is followed by a matching Description const, and the two are
            /// paired by naming alone.
            /// </summary>
            internal const string WorkbookConnection = "Workbook Connection";
            internal const string WorkbookConnectionDescription = "Select the workbook connection you'd like to perform this task with.";
            internal const string DownloadBaseOutputFile = "Output File";
            internal const string DownloadBaseOutputFileDescription = "The file to save the downloaded records to.";
            internal const string StatusCode = "Status Code";
            internal const string StatusCodeDescription = "Status to export from Workbook";

            /// <summary>
            /// The constant is named ModifiedDate, but its display text reads Modification Date.
            /// </summary>
            internal const string ModifiedDate = "Modification Date";
            internal const string ModifiedDateDescription = "Rolling date to filter records from Workbook.";

            internal const string InvoiceType = "Invoice Type";
            internal const string InvoiceTypeDescription = "Type of Workbook Invoice to export.";

            internal const string AutoMarkAsPaid = "Auto Mark as Paid";
            internal const string AutoMarkAsPaidDescription = "Automatically mark the invoice as 'Paid' in Workbook";
        }

        internal static class Tasks
        {
            internal const string ExportExpenses = "Export Expenses";
            internal const string ExportInvoices = "Export Invoices";
            internal const string ImportInvoices = "Import Invoices";
            internal const string UpdateInvoicePaymentStatus = "Update Invoice Payment Status";
            internal const string FinaliseInvoices = "Finalise Invoices";
        }

    }
}
