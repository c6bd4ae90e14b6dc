namespace Quaberia.Initialiser
{
    /// <summary>
    /// Install and data locations are fixed paths.
    /// </summary>
    internal static class Consts
    {
        internal const string ApplicationDirectory = @"C:\Program Files (x86)\Quaberia Software\Quaberia\2.0";
        internal const string WorkingDirectory = @"C:\ProgramData\Quaberia Software\Quaberia\2.0";
        internal const string LogFileName = "initialiser_log.txt";
        internal const string TasksFileName = "tasks.xml";
        internal const string ConnectionTypesName = "connection_types.xml";
    }
}
