/*
 * Copies directory trees and tests whether one directory lies inside another. The tests walk
 * Parent links upward from the candidate child and compare each ancestor's full path with the
 * other directory, ignoring case. Only backslash is treated as a separator when building relative
 * paths and trimming.
 */
using System;
using System.IO;

namespace Quaberia.Core.Extensions {
    public static class DirectoryInfoExtensions {
        public static void CopyTo(this DirectoryInfo dir, String destDirName, bool copySubDirs) {
            if (!dir.Exists) {
                throw new DirectoryNotFoundException("Source directory does not exist or could not be found: " + dir.FullName);
            }

            // Subdirectories are listed before the destination is created. This way, a destination
            // inside the source is not picked up and copied into itself.
            DirectoryInfo[] dirs = dir.GetDirectories();
            if (!Directory.Exists(destDirName)) {
                Directory.CreateDirectory(destDirName);
            }

            foreach (FileInfo file in dir.EnumerateFiles()) {
                string temppath = Path.Combine(destDirName, file.Name);
                // Overwrite is false, so an existing file at the target throws IOException and
                // leaves the copy partly done.
                file.CopyTo(temppath, false);
            }

            if (copySubDirs) {
                foreach (DirectoryInfo subdir in dirs) {
                    string temppath = Path.Combine(destDirName, subdir.Name);
                    // The recursion copies each subdirectory into a same-named folder under the
                    // destination, to any depth.
                    CopyTo(subdir, temppath, copySubDirs);
                }
            }
        }

        public static bool IsEqualOrSubDirectory(this DirectoryInfo di1, DirectoryInfo di2) {
            //Remove trailing slash if it exists, except on a root
            di1 = new DirectoryInfo(di1.Parent == null ? di1.FullName : di1.FullName.TrimEnd('\\'));
            di2 = new DirectoryInfo(di2.Parent == null ? di2.FullName : di2.FullName.TrimEnd('\\'));

            // Equal paths return true here, unlike IsSubDirectory, which needs a strict ancestor.
            if (String.Equals(di1.FullName, di2.FullName, StringComparison.OrdinalIgnoreCase)) {
                return true;
            }
            var childIsSubDirectory = false;
            // This walks up di2's ancestors. With di1 C:\a and di2 C:\a\b\c, C:\a\b does not
            // match, then di2 becomes C:\a\b, whose parent C:\a matches and gives true.
            while (di2.Parent != null) {
                if (String.Equals(di2.Parent.FullName, di1.FullName, StringComparison.OrdinalIgnoreCase)) {
                    childIsSubDirectory = true;
                    break;
                }
                di2 = di2.Parent;
            }
            return childIsSubDirectory;
        }

        public static bool IsSubDirectory(this DirectoryInfo subDirectory, String parentDirectory) {
            // The relative path is discarded; only the yes/no answer is returned.
            String dummy;
            return IsSubDirectory(subDirectory, new DirectoryInfo(parentDirectory), out dummy);
        }

        public static bool IsSubDirectory(this DirectoryInfo subDirectory, String parentDirectory, out String relativePath) {
            return IsSubDirectory(subDirectory, new DirectoryInfo(parentDirectory), out relativePath);
        }

        public static bool IsSubDirectory(this DirectoryInfo subDirectory, DirectoryInfo parentDirectory, out String relativePath) {
            // relativePath collects names from the child up to, but not including, the parent.
            // With sub C:\a\b\c and parent C:\a it goes "c", then "b\c", and then the match
            // returns true with "b\c".
            relativePath = subDirectory.Name;
            while (subDirectory.Parent != null) {
                if (String.Equals(subDirectory.Parent.FullName, parentDirectory.FullName, StringComparison.OrdinalIgnoreCase)) {
                    return true;
                }
                subDirectory = subDirectory.Parent;
                relativePath = subDirectory.Name + "\\" + relativePath;
            }
            // When no match is found, the path is reset to empty. A directory equal to the parent
            // ends here and returns false.
            relativePath = String.Empty;
            return false;
        }
    }
}
