/*
 * Collects the string constants shared by the Amazon S3 connection and tasks: property-grid
 * categories, help page paths, setting labels and descriptions, and the default task names. Most
 * of them are passed as attribute arguments, such as Category, DisplayName, Description and
 * HelpLink, which require compile-time constants. The task names are assigned to Name in each
 * task's constructor. Being internal, they are visible only within this assembly.
 */
namespace Quaberia.SAAS.Amazon
{
    /// <summary>Constants used throughout this solution.</summary>
    internal static class Consts
    {
        /// <summary>Category Names in the Properties.</summary>
        internal static class Categories
        {
            internal const string AmazonSettings = "Amazon Settings";
        }

        /// <summary>Amazon S3 Connection Strings</summary>
        internal const string Connector = "Amazon S3";

        /// <summary>Help Links</summary>
        internal static class HelpLink
        {
            /// <summary>
            /// Paths are relative, made of a topic folder and a page name. The export pages are
            /// named for downloading and the import pages for uploading or creating.
            /// </summary>
            internal const string Connection = "amazon-s3/connection.html";
            internal const string ExportFile = "amazon-s3/download-file.html";
            internal const string ExportFileList = "amazon-s3/download-file-list.html";
            internal const string ImportBucket = "amazon-s3/create-bucket.html";
            internal const string ImportFile = "amazon-s3/upload-file.html";
        }

        /// <summary>Setting properties.</summary>
        internal static class Settings
        {
            internal const string Bucket = "Bucket";
            internal const string BucketDescription = "Enter the name of the Bucket you are accessing e.g. Newcastle-Office";
            internal const string File = "File";
            internal const string FileDescription = "The name of the file you'd like to export.";
        }

        /// <summary>Task names of the Activities.</summary>
        internal static class Tasks
        {
            /// <summary>
            /// CreateBucket's Task attribute repeats "Import Bucket" as a literal instead of using
            /// ImportBucket, so renaming this constant does not change that attribute.
            /// </summary>
            internal const string CheckLogin = "Check Login";
            internal const string ExportFile = "Export File";
            internal const string ExportFileList = "Export File List";
            internal const string ImportBucket = "Import Bucket";
            internal const string ImportFile = "Import File";
        }
    }
}
