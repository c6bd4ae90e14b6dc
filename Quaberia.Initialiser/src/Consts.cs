namespace Quaberia.Initialiser
{
    /// <summary>
    /// The install location is the initialiser's own folder; the data location is the fixed
    /// application data folder that Quaberia.Core reads the catalogues from.
    /// </summary>
    internal static class Consts
    {
        internal static readonly string ApplicationDirectory = System.AppDomain.CurrentDomain.BaseDirectory;
        internal static readonly string WorkingDirectory = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData), "Quaberia Software", "Quaberia", "2.0");
        internal const string LogFileName = "initialiser_log.txt";
        internal const string TasksFileName = "tasks.xml";
        internal const string ConnectionTypesName = "connection_types.xml";
    }
}
