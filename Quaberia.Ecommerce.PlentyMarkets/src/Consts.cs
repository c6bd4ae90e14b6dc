/*
 * Central constants for the Plentymarkets connector. They cover the connector name used in
 * messages and file logging, the base path added to the connection URL, resource paths relative to
 * that base, and the names and descriptions of settings and tasks.
 */
using System;
using System.Threading.Tasks;

namespace Quaberia.Ecommerce.PlentyMarkets
{
    internal static class Consts
    {
        internal const string ConnectorName = "Plentymarkets";
        internal const string ApiBaseUrl = "/rest";
        /// <summary>
        /// Default page size, in records.
        /// </summary>
        internal const int DefaultPageSize = 50;

        /// <summary>
        /// Paths are relative to the connection URL plus ApiBaseUrl. The authenticator also
        /// compares requests with Login and TokenRefresh so that those two get no bearer header.
        /// </summary>
        static internal class Resource
        {
            /// <summary>
            /// The {0} placeholder, between the contacts path and addresses, must be filled before
            /// the path is used.
            /// </summary>
            internal const string ContactAddresses = "accounts/contacts/{0}/addresses";
            internal const string ContactTypes = "accounts/contacts/types";
            internal const string Contacts = "accounts/contacts";
            internal const string Login = "login";
            internal const string Orders = "orders";
            internal const string OrderStatuses = "orders/statuses";
            internal const string TokenRefresh = "login/refresh";
        }

        /// <summary>
        /// Each setting is a name followed by its user-facing description.
        /// </summary>
        static internal class Setting
        {
            internal const string Connection = "Plentymarkets Connection";
            internal const string ConnectionDescription = "The connection details for Plentymarkets";

            internal const string ContactType = "Contact Type";
            internal const string ContactTypeDescription = "Select the type of contact to export, or leave blank to export all contact types";

            internal const string ExportAddresses = "Export Addresses";
            internal const string ExportAddressesDescription = "Set to true to export the addresses associated with each contact";

            internal const string ExportSettings = "Export Settings";
            internal const string ExportSettingsDescription = "Used to determine whether new, modified or all records will be exported";

            internal const string OrderStatus = "Order Status";
            internal const string OrderStatusDescription = "Select a status to only export orders at a particular status, or leave blank to export orders with any status";

            internal const string OutputFile = "Output File";
            internal const string OutputFileDescription = "The file to export the records to.";

            internal const string PaymentStatus = "Payment Status";
            internal const string PaymentStatusDescription = "Select a payment status to only export orders with a particular payment status";
        }

        /// <summary>
        /// Display names of the connector's two tasks.
        /// </summary>
        static internal class Task
        {
            internal const string ExportContacts = "Export Contacts";
            internal const string ExportOrders = "Export Orders";
        }
    }
}
