/*
 * Turns an attachment setting into a list of existing files to attach to an email.
 * ToAttachmentArray takes the setting itself, or the incoming value when the setting is a
 * PreviousValue. Entries containing '*' are expanded by AddFiles into the matching files of the
 * active workflow's working directory, and other entries are kept as given. A last pass drops
 * every entry that has no value or names no existing file, so the list can come back empty.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using Quaberia.Core;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Objects;

namespace Quaberia.Internet.Email
{
    public static class EmailHelper
    {
        [SuppressMessage("ReSharper", "PossibleMultipleEnumeration")]
        public static List<QuaberiaObject> ToAttachmentArray(this QuaberiaObject attachment, QuaberiaObject input)
        {
            QuaberiaObject source = attachment.Type == QuaberiaObjectType.PreviousValue ? input : attachment;

            List<QuaberiaObject> rtnVal = new List<QuaberiaObject>();

           // Each list item is read as a string, so one list can mix wildcard patterns and plain
           // file paths.
           if (source.Type == QuaberiaObjectType.ListValue)
            {
                foreach (QuaberiaObject item in (List<QuaberiaObject>)source)
                {
                    if (ContainsWildcard((string)item)) AddFiles(ref rtnVal, (string)item);
                    else rtnVal.Add(item);
                }
            }
            else if (ContainsWildcard(source))
            {
                AddFiles(ref rtnVal, source);
            }
            else rtnVal.Add(source);

            // ensure rtnVal does not contain any invalid files
            for (int i = 0; i < rtnVal.Count; i++)
            {
                if (!rtnVal[i].HasValue || !File.Exists(rtnVal[i]))
                {
                    rtnVal.RemoveAt(i);
                    // Stepping back after RemoveAt makes the loop check the item that moved into
                    // the freed slot instead of skipping it.
                    i--;
                }
            }

            return rtnVal;
        }

        /// <summary>
        /// Only '*' triggers expansion; a name with '?' is kept as a literal path and then dropped
        /// unless a file with that exact name exists.
        /// </summary>
        private static bool ContainsWildcard(string input)
        {
            if (!string.IsNullOrEmpty(input) && input.Contains("*"))
            {
                return true;
            }

            return false;
        }

        [SuppressMessage("ReSharper", "PossibleMultipleEnumeration")]
        private static void AddFiles(ref List<QuaberiaObject> rtnVal, string searchPattern)
        {
            // Matches come back with the working directory prefixed and are added in the order
            // GetFiles returns them.
            string[] files = Directory.GetFiles(RunTime.ActiveWorkflow.WorkingDirectory, searchPattern);

            if (files != null && files.Any())
            {
                foreach (string file in files)
                {
                    rtnVal.Add(new QuaberiaObject(QuaberiaObjectType.FileValue, file));
                }
            }
        }
    }
}
