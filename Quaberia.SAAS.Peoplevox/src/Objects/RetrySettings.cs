/*
 * Configures re-importing records that failed with connection-style errors, with optional
 * archiving after a set number of days. Validate decides whether the settings are usable, ToString
 * builds a status line from them, and IsRetryError matches an error message against the configured
 * phrases.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using Quaberia.Core.Objects;

namespace Quaberia.SAAS.Peoplevox.Objects
{
    [Serializable]
    public class RetrySettings
    {
        /// <summary>
        /// NotifyParentProperty, DisplayName and Description are component-model metadata used by
        /// editors that display this object's properties.
        /// </summary>
        [NotifyParentProperty(true)]
        [DisplayName("Archive")]
        [Description("Optionally archive records after they have not been imported.")]
        public bool Archive { get; set; }

        [NotifyParentProperty(true)]
        [DisplayName("Archive Days")]
        [Description("If Archive is set to true, archive records that have not been imported after this many days.")]
        public int ArchiveDays { get; set; }
        
        [NotifyParentProperty(true)]
        [DisplayName("Errors")]
        [Description("If Retry is true then attempt to import sales order again that have failed for these errors.")]
        public QuaberiaObject Errors { get; set; }

        [NotifyParentProperty(true)]
        [DisplayName("Folder")]
        [Description("Write retry records to this folder.")]
        public QuaberiaObject Folder { get; set; }

        [NotifyParentProperty(true)]
        [DisplayName("Enabled")]
        [Description("Set this to true to re import records that have failed for certain errors")]
        public bool RetryEnabled { get; set; }

        public RetrySettings()
        {
            Archive = false;
            ArchiveDays = 30;
            // Defaults to four phrases; an error counts as retryable if its message contains any
            // of them.
            Errors = new QuaberiaObject(QuaberiaObjectType.ListValue, new List<string> { "The underlying connection was closed", "There was no endpoint listening", "The request channel timed out", "An error occurred while receiving the HTTP Response" });
            Folder = new QuaberiaObject(QuaberiaObjectType.UriValue, "Retry");
            RetryEnabled = false;
        }

        public override string ToString()
        {
            if (RetryEnabled && Validate())
            {
                var retrySettings = new StringBuilder();
                retrySettings.Append("Retry settings enabled");

                List<string> errors = (List<string>)Errors;
                // Pluralises the count: one phrase reads "for 1 error", and four read "for 4
                // errors".
                retrySettings.Append(string.Format(" for {0} error{1}", errors.Count, (errors.Count != 1 ? "s" : "")));

                string folder = (string)Folder;
                // DirectoryInfo.Name gives only the last path segment, so a folder of
                // C:\data\Retry is shown as 'Retry'.
                retrySettings.Append(string.Format(" in '{0}' folder", new DirectoryInfo(folder).Name));

                if (Archive)
                    retrySettings.Append(string.Format(" archiving every {0} days", ArchiveDays));

                return retrySettings.ToString();
            }
            if (RetryEnabled && !Validate())
            {
                return "Retry settings invalid";
            }
            return "Retry settings disabled";
        }

        /// <summary>
        /// Matches by substring with String.Contains, which is case-sensitive. For example, "The
        /// request channel timed out after 00:01:00" matches the default phrase "The request
        /// channel timed out". The first match returns true, and no match returns false.
        /// </summary>
        public bool IsRetryError(string error) 
        {
            List<string> errors = (List<string>)Errors;
            foreach (string retryError in errors)
            {
                if (error.Contains(retryError))
                    return true;
            }

            return false;
        }

        public bool Validate()
        {
            // Archiving with zero days is rejected first, even when retry is otherwise configured
            // correctly.
            if (Archive && ArchiveDays == 0)
                return false;

            // Also returns false whenever RetryEnabled is false, so disabled settings never
            // validate; this is why ToString checks RetryEnabled to tell disabled settings from
            // invalid ones.
            return RetryEnabled && !string.IsNullOrEmpty((string)Folder) && Errors.Type == QuaberiaObjectType.ListValue && Errors.HasValue;
        }
    }
}
