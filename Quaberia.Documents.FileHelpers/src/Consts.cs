/*
 * Names shared by the task attributes: the system name, and for each converter its task display
 * name and help page path.
 */
namespace Quaberia.Documents.FileHelpers
{
    internal static class Consts
    {
        #region Constants
        internal const string SystemName = "File Helpers";
        #endregion

        #region Classes
        internal static class HelpLink
        {
            internal const string BasicConverter = "filehelpers/basic-converter.html";
            internal const string MasterDetailConverter = "filehelpers/master-detail-converter.html";
        }
        internal static class Task
        {
            internal const string BasicConverter = "Basic Converter";
            internal const string MasterDetailConverter = "Master Detail Converter";
        }
        #endregion
    }
}
