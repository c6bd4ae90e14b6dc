/*
 * Holds the fixed text and limits shared by the Sage 200 Evolution integration: display names,
 * setting labels and descriptions, file name patterns, data type keys, error text, help paths and
 * task names. CodeMaxLength and CodeMaskWildcard are read by
 * CustomerHelper.GenerateAccountReference when it builds new customer codes.
 */
namespace Quaberia.ERP.SageEvolutionV7
{
    internal static class Consts
    {
        internal const string SystemName = "Sage 200 Evolution";
        internal const string Version = "Version 7";

        internal const string SerialNumber = "YOUR_SERIAL_NUMBER";
        internal const string AuthKey = "YOUR_AUTH_KEY";

        /// <summary>
        /// Caps the total generated code length. While the alphabetic plus numeric count is below
        /// 20, GenerateAccountReference retries with one more digit. At 20 it drops a letter
        /// instead, so 17 letters plus 3 digits becomes 16 letters plus 4 digits.
        /// </summary>
        internal const int CodeMaxLength = 20;
        /// <summary>
        /// Passed as the wildcard argument of FormatWithMask, but only when
        /// GenerateAccountReference is given a non-empty mask.
        /// </summary>
        internal const char CodeMaskWildcard = '?';

        internal class Setting
        {
            internal const string AutoGenerateCodes = "Auto Generate Codes";
            internal const string AutoGenerateCodesDescription = "Settings to control the automatic generation of codes for new records.";
            internal const string BranchContext = "Branch Context";
            internal const string BranchContextDescription = "The branch to connect to Sage 200 Evolution as. Leave blank to use the 'global' branch.";
            internal const string Connection = "Sage 200 Evolution Connection";
            internal const string ConnectionDescription = "The connection details for your Sage 200 Evolution company.";
            internal const string ExportType = "Export New, Modified or All Records";
            internal const string ExportTypeDescription = "Choose whether new, modified or all records should be exported.";
            /// <summary>
            /// Match fields are used only if the Code is still empty after the ExternalId lookup in
            /// CustomerHelper.MatchCustomer.
            /// </summary>
            internal const string MatchFields = "Match Customers On";
            internal const string MatchFieldsDescription = "Select the fields to use to matching existing customers in Sage 200 Evolution. This will be used when a Code is not specified in the XML.";
        }

        internal static class Default
        {
            /// <summary>
            /// Each pattern has one {0} composite format item that must be filled before it becomes
            /// a usable file name.
            /// </summary>
            internal const string OutputFileFormat = "sage_200_evolution_export_{0}.xml";
            internal const string SuccessFileFormat = "sage_200_evolution_import_{0}_success.xml";
            internal const string FailFileFormat = "sage_200_evolution_import_{0}_fail.xml";

            internal const string CustomersDataType = "customers";
            internal const string CustomerTransactionsDataType = "customer_transactions";
            internal const string SalesOrdersDataType = "sales_orders";
        }

        internal static class Error
        {
            internal const string ConnectionInvalid = "The Sage 200 Evolution connection is invalid. Please edit the connection and provide the required information.";
        }

        internal static class HelpLink
        {
            /// <summary>
            /// Each help path below starts with BaseUrl.
            /// </summary>
            internal const string BaseUrl = "sage-200-evolution/";
            internal const string Connection = "sage-200-evolution/connection.html";
            internal const string ImportCustomers = "sage-200-evolution/import-customers.html";
            internal const string ImportCustomerTransactions = "sage-200-evolution/import-customer-transactions.html";
            internal const string ImportSalesOrders = "sage-200-evolution/import-sales-orders.html";
        }

        internal static class Task
        {
            internal const string ImportCustomers = "Import Customers";
            internal const string ImportCustomerTransactions = "Import Customer Transactions";
            internal const string ImportSalesOrders = "Import Sales Orders";
        }
    }
}
