/*
 * Holds the string and number constants that the Campaign Monitor tasks share: settings-grid
 * labels and descriptions, default file names, log and error messages, help page paths and the
 * page size for subscriber fetches. Nested static classes group them by use. All of them are const
 * so they can serve as attribute arguments, which C# requires to be compile-time constants.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Quaberia.Core;

namespace Quaberia.Email.CampaignMonitor
{
    public class Consts
    {
        internal const string Connector = "Campaign Monitor";
        /// <summary>
        /// Used as the page size for every subscriber request, so a list of 2500 records takes
        /// three calls returning 1000, 1000 and 500.
        /// </summary>
        internal const int Limit = 1000; // Maximum value for page size.

        internal static class Category
        {
            internal const string Client = "Client Settings";
            internal const string Connection = "Connection Settings";
            internal const string List = "List Settings";
        }

        internal static class Error
        {
            /// <summary>
            /// Same text as the messages Connect logs for a missing or invalid connection.
            /// </summary>
            internal const string NoConnection = "There is no Campaign Monitor connection stored in the task.";
            internal const string InvalidConnection = "The connection to Campaign Monitor is not valid.";
            internal const string SuccessfulConnection = "You have successfully connected to Campaign Monitor";
        }

        internal static class File
        {
            /// <summary>
            /// The {0} slot takes a File.Type value; with Subscribers, the default export name
            /// becomes campaign_monitor_export_subscribers.xml.
            /// </summary>
            internal const string DownloadFileFormat = "campaign_monitor_export_{0}.xml";
            internal const string UploadFileFormat = "campaign_monitor_upload_{0}.xml";
            internal const string UploadFileFailFormatV2 = "campaign_monitor_{0}_fail.xml";
            internal const string UploadFileSuccessFormat = "campaign_monitor_{0}_success.xml";
            internal const string UploadFileFailFormat = "campaign_monitor_{0}_response.xml";

            internal static class Type
            {
                internal const string Lists = "lists";
                internal const string Subscribers = "subscribers";
            }
        }

        internal static class HelpLink
        {
            internal const string Connection = "campaign-monitor/connection.html";
            internal const string DownloadLists = "campaign-monitor/export-lists.html";
            internal const string DownloadSubscribers = "campaign-monitor/export-subscribers.html";
            internal const string UploadSubscribers = "campaign-monitor/import-subscribers.html";
        }

        internal static class Info
        {
            /// <summary>
            /// Filled as count, type and file name, so 250 subscribers written to the default file
            /// log as "250 subscribers saved to campaign_monitor_export_subscribers.xml".
            /// </summary>
            internal const string DownloadInfo = "{0} {1} saved to {2}";
        }
        
        internal static class Setting
        {
            internal const string ClientID = "Client ID";
            internal const string ClientIDDescription = "The Client ID of your account.";

            internal const string DownloadBaseConnection = "Connection";
            internal const string DownloadBaseConnectionDescription = "The connection details for Campaign Monitor.";

            internal const string ListApiKey = "List API Key";
            internal const string ListApiKeyDescription = "The API Key of the target list.";

            /// <summary>
            /// Serves as the grid label and is also passed to OpenWrite when the export file is
            /// opened.
            /// </summary>
            internal const string DownloadBaseOutputFile = "Output File";
            internal const string DownloadBaseOutputFileDescription = "The file to save records to.";

            internal const string Resubscribe = "Resubscribe";
            internal const string ResubscribeDescription = "Set to true to resubscribe imported records.";

            internal const string UploadBaseInputFile = "Input File";
            internal const string UploadBaseInputFileDescription = "The file containing records you wish to import.";

            internal const string UploadBaseFailFile = "Fail File";
            internal const string UploadBaseFailFileDescription = "Records that fail to upload will be written to this file.";

            internal const string UploadBaseSuccessFile = "Success File";
            internal const string UploadBaseSuccessFileDescription = "Records that are successfully uploaded will be written to this file.";

            internal const string UploadBaseResponseFile = "Response File";
            internal const string UploadBaseResponseFileDescription = "Records that fail to import will be written to this file.";

            internal const string DownloadSettings = "Export Settings";
            /// <summary>
            /// Shown as the export-type label; DownloadSettings repeats this text as a literal in
            /// its attributes.
            /// </summary>
            internal const string DownloadSettingsExportType = "Export Modified, New or All Records";
            internal const string DownloadSettingsExportTypeDescription = "If modified, new or all records should be exported";
        }

        internal static class Task
        {
            internal const string DownloadLists = "Export Lists";
            internal const string DownloadSubscribers = "Export Subscribers";
            internal const string UploadSubscribers = "Import Subscribers";
        }

        internal static class Types
        {
            /// <summary>
            /// Must equal the full name of createsend_dotnet.SubscriberDetail. The truth lookup in
            /// DownloadSubscribers uses that type name while the change check uses this constant,
            /// so the two calls pass the same type string only while these agree.
            /// </summary>
            internal const string SubscriberDetailType = "createsend_dotnet.SubscriberDetail";
        }
    }
}
