/*
 * Scope of a debug log call; ILog.Debug defaults it to Task.
 */
namespace Quaberia.Core.Objects
{
    using System.Threading.Tasks;

    public enum LogLevelEnum
    {
        Application, 
        Task
    }
}
