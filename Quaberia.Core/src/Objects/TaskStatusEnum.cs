/*
 * Task lifecycle state: unknown, pending, running or complete.
 */
namespace Quaberia.Core.Objects
{
    public enum TaskStatusEnum
    {
        Unknown,
        Pending,
        Running,
        Complete
    }
}
