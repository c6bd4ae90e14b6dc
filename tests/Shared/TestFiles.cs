// Shared by every test project: the input files and file settings that the tests give their tasks.
using System.IO;
using Quaberia.Core.Objects;

namespace Quaberia.Tests.Shared
{
    public static class TestFiles
    {
        /// <summary>A file setting of a task, as the designer stores a chosen file.</summary>
        public static QuaberiaObject FileValue(string path) => new QuaberiaObject(QuaberiaObjectType.FileValue, path);

        /// <summary>Writes the text to the named file of the folder (creating its sub-folders) and gives its path.</summary>
        public static string Write(string folder, string name, string text)
        {
            var path = Path.Combine(folder, name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
            return path;
        }
    }
}
