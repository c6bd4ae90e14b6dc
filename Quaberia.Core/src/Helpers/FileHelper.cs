/*
 * Builds a path under a directory that does not yet exist as a file or folder, by appending a
 * space and a counter starting at 1 to the name until the name is free.
 */
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace Quaberia.Core.Helpers
{
    public static class FileHelper
    {
        public static string GetUniqueFilename(string directory, string file, string extension)
        {
            string fileName = string.Format(@"{0}\{1}{2}", directory, file, extension);

            int i = 1;

            while (File.Exists(fileName))
            {
                // Example: if report.txt is taken, this gives report 1.txt, then report 2.txt; the
                // extension is appended as given, so it needs its own dot.
                fileName = string.Format(@"{0}\{1} {2}{3}", directory, file, i, extension);

                i++;
            }

            return fileName;
        }

        public static string GetUniqueFolder(string directory, string name)
        {
            string folder = string.Format(@"{0}\{1}", directory, name);

            int i = 1;

            while (Directory.Exists(folder))
            {
                folder = string.Format(@"{0}\{1} {2}", directory, name, i++);
            }

            return folder;
        }
    }
}
